/*
 * Result kind held by IResult.connectResult; UNASSIGNED, listed first, is the enum's default
 * value.
 */
namespace GALMEZA.Connect.Result
{
	public enum ConnectResult
	{
		UNASSIGNED,
		SUCCESS,
		ERROR,
		INVALID_JSON,
		FAIL
	}
}
