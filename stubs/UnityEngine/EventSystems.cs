// Stand-in for the Unity engine: UI event system types (UIBehaviour, pointer events and handlers)
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public InputButton button { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}
