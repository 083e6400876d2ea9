/// <summary>
/// Base of every event sent through EventManager. Listeners are registered per event class.
/// </summary>
public class GameEvent
{
}
