/*
 * Classifies one raw server response into a ConnectResult and a numeric server code. A body
 * containing "500 Internal Server Error" is not parsed: it gets code 500, a null jsonResult, and
 * UNASSIGNED. Other bodies are parsed as JSON. An unparseable body gives code -1 and INVALID_JSON;
 * otherwise the "code" field decides the result. Callers then branch on connectResult and
 * sometimes on serverCode.
 */
using System;
using NLog;
using GALMEZA.Connect;
using GALMEZA.Connect.Result;

public class SMResult : IResult
{
	/// <summary>
	/// JSON key names shared with other code that reads or builds server messages.
	/// </summary>
	public static class Key
	{
		public static readonly string MESSAGE_CONTENT = "msg_content";
		public static readonly string USERNAME = "username";
		public static readonly string MOBILE_USER_INFO = "mobile_user_info";
	}
	
	/// <summary>
	/// Server status codes: 2xxx values count as success and 4xxx values as errors in the
	/// constructor's ranges. LogInBonus compares serverCode against ALREADY_GOT_LOGIN_BONUS.
	/// </summary>
	public enum Code
	{
		UNASSIGNED = -1,
		SUCCESS = 2000,
		AUTH_WITH_UID = 2101,
		AUTH_WITH_MTOKEN = 2102,
		AUTH_WITH_EMAIL = 2103,
		AUTH_WITH_FB = 2104,
		ERR_UNKNOW = 4000,
		ERR_SQL = 4008,
		ERR_AUTH_FAILED = 4103,
		ERR_REQUIREMENT_MISMATCH = 4105,
		ERR_PGINPUT_INCOMPLETE = 4106,
		ERR_EMAIL_INPUT_NOT_FOUND = 4107,
		ERR_EMAIL_NOT_VALIDATE = 4108,
		ERR_UNABLE_TO_SAVE_MOBILE_USER = 4121,
		ERR_UNABLE_TO_SAVE_AUTH_DATA = 4122,
		ERR_GAME_CAMPAIGN_ID_OR_MACHINCE_ID_NOT_MATCH = 4201,
		ERR_GAME_CAMPAIGN_ID_NOT_FOUND = 4202,
		ERR_MACHINE_ID_NOT_FOUND = 4203,
		ERR_MAX_PLAYER_REACHED = 4204,
		ERR_GAME_PLAY_BALANCE_NOT_FOUND = 4205,
		ERR_GAME_PLAY_ROUND_ID_NOT_FOUND = 4207,
		ERR_GAME_PLAY_ROUND_NOT_FOUND_OR_UNMATCH = 4208,
		ERR_GAME_PLAY_ROUND_DATA_NOT_FOUND = 4210,
		ERR_ITEM_NOT_FOUND = 4211,
		ERR_GAME_ENV_PLAY_NOT_FOUN = 4221,
		ERR_DROP_GET_ITEM_DATA_NOT_FOUND = 4222,
		ERR_TOTAL_DROP_GET_DATA_NOT_FOUND = 4223,
		ERR_UNLOCK_ITEM_ID_NOT_FOUND = 4225,
		ERR_UNLOCK_ITEM_QUANTIRY_NOT_FOUND = 4226,
		ERR_UNLOCK_ITEM_QUANTIRY_NOT_ENOUGH = 4227,
		UNLOCK_FOR_CONTINUE = 4231,
		ERR_MOBILEUSER_ITEM_NOT_ENOUGH = 4243,
		ERR_UNLOCK_GAME_CAMPAIGN_EXPIRE_OR_NOT_FOUND = 4268,
		ERR_AVARTAR_ID_OR_FB_PROFILE_NOT_FOUND = 4702,
		ERR_MOBILE_USER_NOT_FOUND = 4700,
		ERR_FB_ID_NOT_FOUND = 4703,
		ERR_MOBILE_USER_IS_EXIST_FB_ID = 4704,
		ALREADY_GOT_LOGIN_BONUS = 4802,
	}
	
	static Logger _logger = LoggerFactory.GetLogger ( typeof(SMResult).Name );
	public ConnectResult connectResult { get; private set; }
	public string rawResult { get; private set; }
	public JSONObject jsonResult { get; private set; }
	public int serverCode { get; private set; }
	public JSONObject jsonInternalValues{ get; private set; }
	
	public SMResult (string content, JSONObject jsonInternalValues)
	{
		rawResult = content;
		this.jsonInternalValues = jsonInternalValues;
		// This check runs before JSON parsing, because an HTML error page would otherwise be
		// treated as invalid JSON.
		if (content.Contains ("500 Internal Server Error")) {
			jsonResult = null;
			this.jsonInternalValues=jsonInternalValues;
			serverCode = 500;
			connectResult = ConnectResult.UNASSIGNED;
			return;
		}
		jsonResult = new JSONObject (content);
		connectResult = ConnectResult.UNASSIGNED;
		// Content that is not JSON parses to a NULL JSONObject, which counts as INVALID_JSON.
		if (jsonResult.IsNull) {
			_logger.Warn ("Check(): INVALID JSON , raw_content=" + content);
			serverCode = -1;
			connectResult = ConnectResult.INVALID_JSON;
		} else {
			serverCode = jsonResult.SafeInt ("code");
			// Ranges are half-open: 2000 and 2999 give SUCCESS, 4802 gives ERROR, and a code such
			// as 3000 or 5000 leaves UNASSIGNED.
			if (serverCode >= 2000 && serverCode < 3000) {
				connectResult = ConnectResult.SUCCESS;
			} else if (serverCode >= 4000 && serverCode < 5000) {
				connectResult = ConnectResult.ERROR;
			}
		}
	}
}
