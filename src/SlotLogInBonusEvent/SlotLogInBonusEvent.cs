/*
 * Login-bonus events: success carries a JSONObject result, while failure and connect carry
 * nothing.
 */
namespace SlotLogInBonusEvent
{
    public class OnSucessLogInBonus : GameEvent
    {
        public OnSucessLogInBonus(JSONObject result)
        {
            this._result = result;
        }
        public JSONObject _result;
    }

    public class OnFailLogInBonus : GameEvent
    {
        public OnFailLogInBonus()
        {
        }
    }

    public class OnConnectLogInBonus : GameEvent
    {
        public OnConnectLogInBonus()
        {
        }
    }

}
