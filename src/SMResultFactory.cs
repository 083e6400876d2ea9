using GALMEZA.Connect;
using GALMEZA.Connect.Result;

/// <summary>
/// Produces an SMResult for each response, so every reply is classified by SMResult's rules.
/// </summary>
public class SMResultFactory : IResultFactory, IPGConnect {


	public IResult CreateResult (string content, JSONObject jsonInternalValues)
	{
		return  new SMResult (content, jsonInternalValues);
	}

}
