// Stand-in for the Unity engine: UI event system types (pointer events and handlers)
namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
