// Stand-in for the Unity engine: uGUI components (Graphic, Text, Image, Selectable, Button, GridLayoutGroup)
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		string _text = string.Empty;
		public virtual string text { get => _text; set => _text = value ?? string.Empty; }
	}

	public class Image : Graphic
	{
		float _fillAmount = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp01(value); }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		public virtual bool IsInteractable() => interactable;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		/// <summary>A click on an active, interactable button invokes onClick.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// The pointer button in eventData is ignored, so any button counts as a click; Unity's
			// Button reacts only to the left button.
			if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
		}
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; } = Vector2.zero;
	}
}
