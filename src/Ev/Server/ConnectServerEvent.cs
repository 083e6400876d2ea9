/*
 * Carries a read-only message and transaction ID, both fixed at construction, for a server
 * connection.
 */
namespace Ev.Server
{
	public class ConnectServerEvent : GameEvent
	{
		public readonly string message;
		public readonly int transactionID;
		public ConnectServerEvent(string s, int tID)
		{
			message = s;
			transactionID = tID;
		}
	}
}
