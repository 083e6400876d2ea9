/*
 * OnGetGameBalance requests a balance with a user name and session key. OnSuccessfulGetGameBalance
 * returns a message, a success flag and a version string, so a false flag can still arrive inside
 * the success event.
 */
namespace SlotGameBalanceEvent
{
	public class OnGetGameBalance : GameEvent {
		public OnGetGameBalance(string tuserName, string sessionKey)
		{
            this._username = tuserName;
			this._sessionKey = sessionKey;
		}
		public string _username;
		public string _sessionKey;
	 }

	public class OnSuccessfulGetGameBalance : GameEvent 
    {
        public OnSuccessfulGetGameBalance(string tMsg, bool tIsSuccess, string tVersion)
        {
            this._message = tMsg;
            this._isSuccess = tIsSuccess;
            this._version = tVersion;
        }
        public string _message;
        public bool _isSuccess;
        public string _version;
	}
}
