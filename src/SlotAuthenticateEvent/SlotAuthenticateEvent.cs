/*
 * One event carries a user name, Facebook ID and session key for authentication. The other signals
 * success and carries no data.
 */
namespace SlotAuthenticateEvent
{
	public class OnAuthenticateUser : GameEvent
    {
		public OnAuthenticateUser(string tuserName, string fbID, string sessionKey)
        {
            this._username = tuserName;
			this._fbID = fbID;
			this._sessionKey = sessionKey;

            this._username = tuserName;
        }
		public string _username;
		public string _fbID;
		public string _sessionKey;
	}

    public class OnSuccessfulAuthenticateUser : GameEvent
    {
        public OnSuccessfulAuthenticateUser()
        {
            
        }
    }
}
