/*
 * Reads a server reply body as JSON and sorts it into a Code. Check parses the text. When the
 * result is a null JSON value, it logs a warning and reports INVALID_JSON. Otherwise it reads the
 * "code" field through GetServerRespondCode and reports SUCCESS only for 200.
 */
using UnityEngine;
using NLog;

public static class PGServerRespond
{
    /// <summary>
    /// connect result code
    /// </summary>
    public enum Code
    {
        UNASSIGN,

        INVALID_JSON,

        SUCCESS,

        VALID_WITH_NON_SUCCESS_CODE,//ex. return 404
    }

    static readonly NLog.Logger _logger = LoggerFactory.GetLogger("PGServerRespond");

    public static int GetServerRespondCode(JSONObject json)
    {
        // Passes -1 as the fallback value for a missing or unreadable "code" field.
        return json.SafeInt("code", -1);
    }

    public static Code Check(string wwwText, out int serverCode, out JSONObject jsonResult)
    {
        // The out parameters are assigned on both paths, so callers always receive the parsed
        // object and a server code.
        jsonResult = new JSONObject(wwwText, -2, false, false);

        if (jsonResult.IsNull)
        {
            _logger.Warn("Check(): INVALID JSON , raw_content=" + wwwText);
            serverCode = -1;
            return Code.INVALID_JSON;
        }

        _logger.Debug("Check(): json_content=" + jsonResult.Print(true));

        //connect success
        serverCode = GetServerRespondCode(jsonResult);
        // Any other value, such as 404 or the -1 fallback, yields VALID_WITH_NON_SUCCESS_CODE.
        if (serverCode == 200) return Code.SUCCESS;

        return Code.VALID_WITH_NON_SUCCESS_CODE;
    }
}
