/*
 * An event that carries one read-only message string for a dialog.
 */
namespace Ev.Animation
{
	public class DialogEvent : GameEvent
	{
		public readonly string message;
		public DialogEvent(string s)
		{
			message = s;
		}
	}
}
