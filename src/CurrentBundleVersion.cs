/// <summary>
/// The app version sent with every request (app_ver) and used in the request checksum.
/// </summary>
public static class CurrentBundleVersion
{
	public static readonly string version = "1.0";
}
