/*
 * The request events for getting and for claiming the daily bonus each carry a user name and
 * session key. Each request has its own success event holding a JSONObject result, and a single
 * failure event carries nothing.
 */
namespace SlotDailyBonusEvent
{
    public class OnGetDailyBonus : GameEvent
    {
        public OnGetDailyBonus(string tuserName, string sessionKey)
        {
            this._username = tuserName;
            this._sessionKey = sessionKey;
        }
        public string _username;
        public string _sessionKey;
    }

    public class OnClaimDailyBonus : GameEvent
    {
        public OnClaimDailyBonus(string tuserName, string sessionKey)
        {
            this._username = tuserName;
            this._sessionKey = sessionKey;
        }
        public string _username;
        public string _sessionKey;
    }

    public class OnSucessfullDailyBonus : GameEvent
    {
        public OnSucessfullDailyBonus(JSONObject tResult)
        {
            this.result = tResult;
        }
        public JSONObject result;
    }

	public class OnSucessfullCalimDailyBonus : GameEvent
	{
		public OnSucessfullCalimDailyBonus(JSONObject tResult)
		{
			this.result = tResult;
		}
		public JSONObject result;
	}

    /// <summary>
    /// Both requests share this one failure type, so a handler cannot tell from the event which
    /// request failed.
    /// </summary>
    public class OnFailDailyBonus : GameEvent
    {
        public OnFailDailyBonus()
        {
        }
    }

}
