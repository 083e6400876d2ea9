/*
 * Reports a server failure with one read-only message string.
 */
namespace Ev.Server
{
    public class FailedEvent : GameEvent
    {
        public readonly string message;
        public FailedEvent(string s)
        {
            message = s;
        }
    }

}
