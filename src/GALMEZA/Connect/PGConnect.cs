/*
 * Describes one server request through fluent setters and holds two payloads: flat form fields in
 * pgWWWForm and a nested JSON input. FinalizePGInput later adds the JSON input as one form field,
 * either as JSON or as an encrypted string. The class also carries the URL, timeout, retry limit,
 * session key, debug flag and the success, error and time-out callbacks that the connection
 * handler reads. The request counter and the checksum are linked: IncreaseRequestCount writes the
 * new count and rebuilds the checksum, because the count is part of the checked string. Subclasses
 * can override BuildChecksum and AddBasicRequirements to change what is sent.
 */
using UnityEngine;
using NLog;

namespace GALMEZA.Connect
{
	public class PGConnect
	{
		static readonly NLog.Logger _logger = LoggerFactory.GetLogger("PGConnect", LogLevel.Unassigned);

		public string url {get; private set;}

		/// <summary>
		/// Form key under which FinalizePGInput stores the JSON input.
		/// </summary>
		public static readonly string kPGINPUT = "pginputdata";

		protected JSONObject _jsonPGInput = new JSONObject();
		public string contentPGInput 
		{
			get 
			{
				// Pretty-printed view of the JSON input.
				return _jsonPGInput.Print (true);
			}
		}
		public PGWWWForm pgWWWForm {get; private set;}

		public System.Action<Result.IResult> callbackSuccess {get; private set;}
		public System.Action<Result.IResult> callbackError {get; private set;}
		public System.Action callbackTimeOut {get; private set;}

		public int requestCount {get; private set;}

		readonly int kMAX_RETRY = 2;	//MAX TRY COUNT
		public int maxRetry {get; private set;}

		readonly float kCONNECTION_TIME_OUT = 10f; //SECONDS
		public float timeout {get; private set;}

		/// <summary>
		/// With the default limit of 2, the first time-out raises the count to 1 and a retry
		/// follows. The second raises it to 2 and ends the request, so maxRetry is the total number
		/// of attempts.
		/// </summary>
		public bool isMaxRetry {
			get {
				return requestCount >= maxRetry;
			}
		}

		public bool isDebug {get; private set;}
		public string sessionKey {get; protected set;} 

		public PGConnect()
		{
			isDebug = false;
			pgWWWForm = new PGWWWForm ();
			requestCount = 0;
			maxRetry = kMAX_RETRY;
			timeout = kCONNECTION_TIME_OUT;
			sessionKey = string.Empty;
		}

		public void IncreaseRequestCount()
		{
			requestCount += 1;
			// Keeps the sent reqcount field in step with the counter before the checksum, which
			// also reads the counter, is recomputed.
			pgWWWForm.AddField ("reqcount", requestCount);
			BuildChecksum ();
		}
			
		// FLUENT SETTER
		public PGConnect SetRetryCount(int t)
		{
			maxRetry = t;
			return this;
		}

		public PGConnect SetTimeout(float t)
		{
			timeout = t;
			return this;
		}

		public PGConnect AddInfo(string key, string v)
		{
			pgWWWForm.AddField (key, v);
			return this;
		}

		public PGConnect AddInfo(string key, int v)
		{
			pgWWWForm.AddField (key, v);
			return this;
		}

		public PGConnect AddInfo(string key, float v)
		{
			pgWWWForm.AddField (key, v);
			return this;
		}

		/// <summary>
		/// Writes the field only when refKey is already present, so this call must come after the
		/// one that adds refKey.
		/// </summary>
		public PGConnect AddPGInput_IfOtherFieldExist(string refKey, string key, string v)
		{
			if (_jsonPGInput.HasField (refKey) == true) {
				_jsonPGInput.SetField (key, v);
			}
			return this;
		}

		public PGConnect AddPGInput_IfOtherFieldExist(string refKey, string key, int  v)
		{
			if (_jsonPGInput.HasField (refKey) == true) {
				_jsonPGInput.SetField (key, v);
			}
			return this;
		}

		public PGConnect AddPGInput_IfNotNullOrEmpty(string key, string v)
		{
			if (v.IsNOTNullOrEmpty () == true) {
				_jsonPGInput.SetField (key, v);
			}
			return this;
		}

		public PGConnect AddPGInput(string key, JSONObject j)
		{
			_jsonPGInput.SetField (key, j);
			return this;
		}

		public PGConnect AddPGInput(string key, string v)
		{
			_jsonPGInput.SetField (key, v);
			return this;
		}

		public PGConnect AddPGInput(string key, int v)
		{
			_jsonPGInput.SetField (key, v);
			return this;
		}

		public PGConnect AddPGInput(string key, double v)
		{
			_jsonPGInput.SetField (key, v);
			return this;
		}

		public PGConnect AddPGInput(string key, float v)
		{
			_jsonPGInput.SetField (key, v);
			return this;
		}

		/// <summary>
		/// Replaces the whole JSON input object and drops any fields added earlier with AddPGInput,
		/// so call it before those.
		/// </summary>
		public PGConnect SetPGInput(JSONObject json)
		{
			_jsonPGInput = json;
			return this;
		}

		public PGConnect SetUrl(string url)
		{
			this.url = url;
			return this;
		}

		public PGConnect SetDebugFlag(bool b)
		{
			// The flag is also read later by AddBasicRequirements and BuildChecksum.
			AddInfo ("debug", b.ToString ());
			isDebug = b;
			return this;
		}

		public PGConnect SetSessionKey(string key)
		{
			// The key goes both into the form and into the checksum string.
			AddInfo ("session_key", key);
			sessionKey = key;
			return this;
		}

		public PGConnect SetSuccessCallback(System.Action<Result.IResult> callback)
		{
			callbackSuccess = callback;
			return this;
		}

		public PGConnect SetFailedCallback(System.Action<Result.IResult> callback)
		{
			callbackError = callback;
			return this;
		}

		public PGConnect SetTimeOutCallback(System.Action callback)
		{
			callbackTimeOut = callback;
			return this;
		}

		#region POST DATA

		//Basic post data on every connect
		public virtual PGConnect AddBasicRequirements()
		{
			// The debug and reqcount fields hold their values at the time of this call;
			// IncreaseRequestCount rewrites reqcount later.
			pgWWWForm.AddField ("app_ver", Application.version);
			pgWWWForm.AddField ("os_ver", SystemInfo.operatingSystem);
			pgWWWForm.AddField ("lang", Application.systemLanguage.ToString ());
			pgWWWForm.AddField ("m_device", SystemInfo.deviceModel);
			pgWWWForm.AddField ("m_token", SystemInfo.deviceUniqueIdentifier);
			pgWWWForm.AddField ("debug", isDebug.ToString ());
			pgWWWForm.AddField ("reqcount", requestCount.ToString ());
			return this;
		}

		//It's your property who's gonna build a checksum
		//Here's example of the usage
		public virtual void BuildChecksum()
		{
			// Joins the values with no separators; the bool and the enum render as their names,
			// e.g. True and English. The handler calls this at connect time, after all fluent
			// setters have run.
			string sNeedToCheckString = Application.version 
				+ SystemInfo.deviceModel 
				+ SystemInfo.operatingSystem 
				+ Application.systemLanguage 
				+ sessionKey 
				+ isDebug 
				+ requestCount;

			pgWWWForm.AddField ("checksum", Md5.Create(sNeedToCheckString));
		}

		public void FinalizePGInput(Encryption.IEncryption encrypter)
		{
			// With no encrypter, or when encoding fails, the form gets no pginputdata field and
			// the request goes out without it.
			if (encrypter == null) {
				_logger.Error ("FinalizePGInput() encrypter is null. PGInput won't assigned");
				return;
			}

			string encryptedResult = string.Empty;

			// Only the exact NoEncryption type sends the JSON object itself, which PGWWWForm later
			// prints compactly. Any other encrypter, including a subclass of NoEncryption,
			// receives the JSON text to encode.
			if (encrypter.GetType () == typeof(Encryption.NoEncryption))
			{
				pgWWWForm.AddField (kPGINPUT, _jsonPGInput);
			}
			else
			{
				if (encrypter.Encode (_jsonPGInput.ToString (), out encryptedResult)) {
					pgWWWForm.AddField (kPGINPUT, encryptedResult);
				} else {
					_logger.Fatal ("FinalizePGInput() encryption failed. PGInput won't assigned");
				}
			}
		}
		#endregion
	}	
}
