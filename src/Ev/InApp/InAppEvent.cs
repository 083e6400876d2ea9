/*
 * Three event classes for in-app purchase cancel, success and failure; only failure carries a
 * message, set once in its constructor.
 */
namespace Ev.InApp
{
    public class OnInAppCancel: GameEvent
    {
    }
    public class OnInAppSuccess : GameEvent { }
    public class OnInAppFailed : GameEvent {
        public string serverMsg { get; private set;}
        public OnInAppFailed(string serverMsg)
        {
            this.serverMsg = serverMsg;
        }
    }
}
