namespace GALMEZA.Connect.Validation
{
	/// <summary>
	/// Checks a decoded reply before it reaches the success callback.
	/// </summary>
	public interface IValidation
	{
		bool Validate(string text);
	}
}
