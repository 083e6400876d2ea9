/*
 * Parses the response text as JSON and sorts it by its "code" field. Text that yields a null JSON
 * value gives INVALID_JSON with serverCode -1. Otherwise code 200 gives SUCCESS, and any other
 * value gives ERROR, including a missing code that falls back to -1.
 */
using UnityEngine;
using NLog;

namespace GALMEZA.Connect.Result
{
	public class Result : IResult
	{
		private static readonly NLog.Logger _logger = LoggerFactory.GetLogger (typeof(Result).Name, LogLevel.Unassigned);
		public ConnectResult connectResult {get; private set;}
		public string rawResult {get; private set;}
		public JSONObject jsonResult {get; private set;}
		public int serverCode {get; private set;}
		public JSONObject jsonInternalValues {get; private set;}

		public Result(string content, JSONObject jsonInternalValues)
		{
			rawResult = content;
			jsonResult = new JSONObject(content);
			this.jsonInternalValues = jsonInternalValues;
			connectResult = ConnectResult.UNASSIGNED;

			if (jsonResult.IsNull) 
			{
				_logger.Warn ("Check(): INVALID JSON , raw_content=" + content);
				serverCode = -1;
				connectResult = ConnectResult.INVALID_JSON;
			}
			else 
			{
				serverCode = jsonResult.SafeInt ("code", -1,true);

				if (serverCode == 200) {
					connectResult = ConnectResult.SUCCESS;
				} else {
					connectResult = ConnectResult.ERROR;
				}
			}
		}
	}
}
