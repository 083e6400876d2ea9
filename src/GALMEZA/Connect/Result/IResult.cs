namespace GALMEZA.Connect.Result
{
	/// <summary>
	/// A server reply as the callbacks read it.
	/// </summary>
	public interface IResult
	{
		ConnectResult connectResult {get;}
		string rawResult {get;}
		JSONObject jsonResult {get;}
		int serverCode {get;}
	}
}
