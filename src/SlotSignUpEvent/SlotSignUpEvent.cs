/*
 * The sign-up request carries a user name, Facebook ID and session key, like the bind and
 * authenticate requests. Success carries nothing.
 */
namespace SlotSignUpEvent
{
	public class OnSignUpUser : GameEvent {
		public OnSignUpUser(string tuserName, string fbID, string sessionKey)
		{
            this._username = tuserName;
			this._fbID = fbID;
			this._sessionKey = sessionKey;

		}
		public string _username;
		public string _fbID;
		public string _sessionKey;
	}

	public class OnSuccessful : GameEvent{

		public OnSuccessful()
		{
		}
	}
}
