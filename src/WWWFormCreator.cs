/*
 * Builds a request body twice in step: every AddField call writes the same key and value into both
 * a Unity WWWForm and a JSONObject. AddBasicRequirements adds app, device, session and user
 * fields. AddChecksum hashes those same values in a fixed order, so both calls must get the same
 * isDebug and reqCount for the checksum to match the sent fields.
 */
using UnityEngine;

using UnityEngine.UI;

public class WWWFormCreator {

	public UnityEngine.WWWForm form { get; private set;}
	public JSONObject json { get; private set;}

	public WWWFormCreator()
	{
		form = new WWWForm ();
		json = new JSONObject ();
	}

	public void AddField(string key, string str)
	{
		form.AddField (key, str);
		json.AddField (key, str);
	}

	public void AddField(string key, int value)
	{
		form.AddField (key, value);
		json.AddField (key, value);
	}

	/// <summary>
	/// Joins app version, device ID, cut model and OS, system language, session key, isDebug,
	/// reqCount, username and subfix in that exact order, then adds their MD5 as "checksum".
	/// Reordering or changing any part changes the hash. A null session key adds nothing, since
	/// string concatenation treats null as empty.
	/// </summary>
	public void AddChecksum(int isDebug, int reqCount, string subfix = "")
	{
		string _username = string.Empty;
		if (!string.IsNullOrEmpty (Singleton<SlotUserManager>.Instance._userData.usernameCode)) {
			_username = Singleton<SlotUserManager>.Instance._userData.usernameCode;
		}

		string _device = UnityEngine.SystemInfo.deviceModel;
		string _os = Psss.deviceOSVersionWithOSName();


		string _b_device = _device;
		string _b_os = _os;

		// Cut to 100 characters exactly as in AddBasicRequirements, so the hashed model and OS
		// equal the ones sent.
		if (_device.Length > 100) {
			_b_device = _device.Substring(0, 100);
		}
		
		if (_os.Length > 100) {
			_b_os = _os.Substring(0, 100);
		}

		string _checksum = CurrentBundleVersion.version +
							UnityEngine.SystemInfo.deviceUniqueIdentifier + 
							_b_device +
							_b_os +
							UnityEngine.Application.systemLanguage.ToString () +
							Singleton<SlotUserManager>.Instance._userData.sessionKey +
							isDebug.ToString () +
							reqCount.ToString () +
							_username +
							subfix;

		AddField ("checksum", Psss.Md5Sum(_checksum));
	}

	/// <summary>
	/// isDebug and reqCount go through the string overload as text. A null or empty usernameCode is
	/// sent as an empty username, matching the empty value AddChecksum hashes.
	/// </summary>
	public void AddBasicRequirements(int isDebug, int reqCount)
	{
		string _device = UnityEngine.SystemInfo.deviceModel;
		string _os = Psss.deviceOSVersionWithOSName();

		string _b_device = _device;
		string _b_os = _os;
		
		if (_device.Length > 100) {
			_b_device = _device.Substring(0, 100);
		}
		
		if (_os.Length > 100) {
			_b_os = _os.Substring(0, 100);
		}
		
		AddField("app_ver", CurrentBundleVersion.version);
		AddField ("m_device", _b_device);
		AddField ("os_ver", _b_os);
		AddField ("lang", UnityEngine.Application.systemLanguage.ToString ());
		AddField ("m_token", UnityEngine.SystemInfo.deviceUniqueIdentifier);
		AddField ("session_key", Singleton<SlotUserManager>.Instance._userData.sessionKey);
		AddField ("debug", isDebug.ToString ());
		AddField ("reqcount", reqCount.ToString ());
		
		if (string.IsNullOrEmpty (Singleton<SlotUserManager>.Instance._userData.usernameCode)) {
			AddField ("username", string.Empty);
		}
		else {
			AddField ("username", Singleton<SlotUserManager>.Instance._userData.usernameCode);
		}
	}
}
