/*
 * OnBindFacebookUser carries a user name, Facebook ID and session key. OnSuccessful returns only a
 * user name and session key, without the Facebook ID.
 */
namespace SlotBindFacebookEvent
{
	public class OnBindFacebookUser : GameEvent
	{
		public OnBindFacebookUser(string tuserName, string fbID, string sessionKey)
		{
            this._username = tuserName;
			this._fbID = fbID;
			this._sessionKey = sessionKey;

		}
		public string _username;
		public string _fbID;
		public string _sessionKey;
	}

	public class OnSuccessful : GameEvent {

		public OnSuccessful(string tuserName, string sessionKey)
		{
            this._username = tuserName;
			this._sessionKey = sessionKey;

		}
		public string _username;
		public string _sessionKey;
    }
}
