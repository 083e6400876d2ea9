// Stand-in for the Unity engine: uGUI components (Graphic, Text, Image, Selectable, Button, GridLayoutGroup)
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string _text = string.Empty;
		public virtual string text { get => _text; set => _text = value ?? string.Empty; }
	}

	public class Image : MaskableGraphic
	{
		float _fillAmount = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp01(value); }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public virtual bool IsInteractable() => interactable;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		/// <summary>A left click on an active, interactable button invokes onClick.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
		}
	}

	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; } = Vector2.zero;
	}
}
