/*
 * Reports server success with a read-only message and a JSONObject result that stays publicly
 * writable.
 */
namespace Ev.Server
{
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
}
