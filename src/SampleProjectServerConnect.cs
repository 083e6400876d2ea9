/*
 * Shows two ways to send requests through PGConnectFactory using a PGConnect subclass whose
 * checksum adds fixed strings and the compact JSON input to the base fields. Test relies on the
 * factory defaults for validation and encryption. GetInfoFromServer adds a session key, debug
 * flag, longer timeout, three attempts, a time-out callback, ExampleValidation and BasicAES. Both
 * pass a small JSON object as internal values, which comes back on each result.
 */
using UnityEngine;
using GALMEZA.Connect;
using GALMEZA.Connect.Result;
using GALMEZA.Connect.Validation;
using GALMEZA.Connect.Encryption;

public class SampleProjectServerConnect
{
	class SampleProjectPGConnect : PGConnect
	{
		public SampleProjectPGConnect()
			: base() {}

		/// <summary>
		/// Connect calls FinalizePGInput before BuildChecksum, so the JSON input printed here is
		/// already complete when the hash is taken.
		/// </summary>
		public override void BuildChecksum()
		{
			string sNeedToCheckString = "fsafffaaa" 
				+ Application.version 
				+ SystemInfo.deviceModel 
				+ SystemInfo.operatingSystem 
				+ "1122345" 
				+ Application.systemLanguage 
				+ sessionKey 
				+ isDebug 
				+ requestCount
				+ _jsonPGInput.Print (false);

			pgWWWForm.AddField ("checksum", Md5.Create(sNeedToCheckString));
		}
	}

	public static void Test(string username, JSONObject pgInput, System.Action<IResult> callbackSuccess = null, System.Action<IResult> callbackFailed = null)
	{
		string sURL = "https://sync.sample-server.example/mobile-service/";
		string sSync = sURL + "syncgameplay";

		// The null validator and encrypter arguments make the factory use its defaults.
		Singleton<PGConnectFactory>.Instance.Post(new SampleProjectPGConnect()
			.AddBasicRequirements()
			.SetUrl (sSync)
			.AddInfo ("username", username)
			.SetPGInput (pgInput)
			.SetSuccessCallback(callbackSuccess)
			.SetFailedCallback(callbackFailed)
			, JSONObjectExtensions.Create("callback_string","may be im gonna use this value when callback finish") 
			, null
			, null
		);
	}

	public static void GetInfoFromServer(string username, string sessionKey, System.Action<IResult> callbackSuccess, System.Action<IResult> callbackFailed)
	{
		string sURL = "https://info.sample-server.example/mobile-service/";
		string sUserInfo = sURL + "getmobileuserinfo";

		// Allows up to three attempts of 20 seconds each. Because a time-out callback is set,
		// running out of attempts logs Timeout instead of calling callbackFailed.
		Singleton<PGConnectFactory>.Instance.Post(new SampleProjectPGConnect()
			.AddBasicRequirements()
			.SetUrl (sUserInfo)
			.SetSessionKey (sessionKey)
			.SetDebugFlag (true)
			.SetTimeout(20f)
			.SetRetryCount(3)
			.AddInfo ("username", username)
			.AddInfo ("time", "10:00PM")
			.AddInfo ("mtoken", "aassss")
			.AddPGInput ("unlock_key", "1112AACCFSS")
			.AddPGInput ("some_data", "bra bar braaaaa")
			.SetSuccessCallback(callbackSuccess)
			.SetFailedCallback(callbackFailed)
			.SetTimeOutCallback(()=>{
				Debug.Log("Timeout");
			})
			, JSONObjectExtensions.Create("callback_string","may be im gonna use this value when callback finish") 
			, new ExampleValidation()
			, new BasicAES()
		);

	}
}
