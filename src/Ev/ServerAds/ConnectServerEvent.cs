/*
 * Defines connect, success and failure events with the same shapes as the Ev.Server ones. They are
 * distinct types, so code must name the namespace to pick the right set.
 */
namespace Ev.ServerAds
{
	public class ConnectServerEvent : GameEvent
	{
		public readonly string message;
        public readonly int adID;
        public readonly int transactionID;
		public ConnectServerEvent(string s, int tID)
		{
			message = s;
            adID = tID;
			transactionID = tID;
		}
	}

	public class SucessfulEvent : GameEvent
	{
		public JSONObject _result;

		public readonly string message;
		public SucessfulEvent(string s, JSONObject result)
		{
			message = s;
			_result = result;
		}
	}

	public class FailedEvent : GameEvent
	{
		public readonly string message;
		public FailedEvent(string s)
		{
			message = s;
		}
	}


}
