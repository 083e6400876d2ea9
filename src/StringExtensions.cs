using System.IO;

public static class StringExtensions
{
	public static bool IsNOTNullOrEmpty(this string s)
	{
		return !string.IsNullOrEmpty(s);
	}

	/// <summary>
	/// Writes the text to the file at path, making its folder when missing.
	/// </summary>
	public static void SaveTo(this string text, string path)
	{
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
			Directory.CreateDirectory(folder);
		File.WriteAllText(path, text);
	}

	public static string removeQuotes(this string str)
	{
		return Psss.removeQuotes(str);
	}
}
