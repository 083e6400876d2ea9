namespace GALMEZA.Connect.Result
{
	/// <summary>
	/// Turns a reply text (or an error text) into the IResult handed to the callbacks.
	/// </summary>
	public interface IResultFactory
	{
		IResult CreateResult(string content, JSONObject jsonInternalValues);
	}
}
