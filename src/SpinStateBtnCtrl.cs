/*
 * Turns pointer presses on the spin button into spin requests, gated by _isEnable. Two event pairs
 * set that flag in the same way. A press plays the spin sound and starts the "spin" button
 * animation once per press. A release queues OnClickSpinEvent, returns the animation to idle, and
 * disables the button until an enable event arrives.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SpinStateBtnCtrl : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler
{
	private bool _pressed;
	private bool _isEnable = true;
	
	void OnEnable()
	{
		EventManager.AddListener<SlotEvent.OnDisableInteracableLowerBar>(OnDeactivePointerForInteracable);
		EventManager.AddListener<SlotEvent.OnEnableInteracableLowerBar>(OnActivePointerForInteracable);
		EventManager.AddListener<SlotEvent.OnActiveLowerBarEvent>(OnActivePointer);
		EventManager.AddListener<SlotEvent.OnDeactiveLowerBarEvent>(OnDeactivePointer);
	}
	void OnDisable()
	{
		EventManager.RemoveListener<SlotEvent.OnDisableInteracableLowerBar>(OnDeactivePointerForInteracable);
		EventManager.RemoveListener<SlotEvent.OnEnableInteracableLowerBar>(OnActivePointerForInteracable);
		EventManager.RemoveListener<SlotEvent.OnActiveLowerBarEvent>(OnActivePointer);
		EventManager.RemoveListener<SlotEvent.OnDeactiveLowerBarEvent>(OnDeactivePointer);
	}
	
	private void OnActivePointer(SlotEvent.OnActiveLowerBarEvent tEvent)
	{
		_isEnable = true;
	}
	
	private void OnDeactivePointer(SlotEvent.OnDeactiveLowerBarEvent tEvent)
	{
		_isEnable = false;
	}
	
	private void OnActivePointerForInteracable(SlotEvent.OnEnableInteracableLowerBar tEvent)
	{
		_isEnable = true;
	}
	
	private void OnDeactivePointerForInteracable(SlotEvent.OnDisableInteracableLowerBar tEvent)
	{
		_isEnable = false;
	}
	
	public void OnPointerDown (PointerEventData eventData)
	{
 	   if(!_isEnable)
		{
			return;
		}
		
		// _pressed stops repeated down events from replaying the sound before the matching up
		// event.
		if(!_pressed) 
		{
			Debug.Log("On Press Button");
			GALMEZA.Audio.AudioManager.Instance.PlaySound ("Sound/spin", "SFX", Singleton<OptionData>.Instance._data.sfxVol, false);
			EventManager.QueueEvent(new SlotBarEvent.OnAnimateAutoSpinButton("spin"));
			
		}
		
		_pressed = true;
	}
	
	public void OnPointerUp (PointerEventData eventData)
	{
		if(!_isEnable)
		{
			// A press taken before the bar was disabled still ends here, back to idle.
			if(_pressed) EventManager.QueueEvent(new SlotBarEvent.OnAnimateAutoSpinButton("idle"));
			_pressed = false;
			return;
		}
		if(!_pressed)
		{
		   return;
		}
		_pressed = false;
		// Stays disabled until OnActiveLowerBarEvent or OnEnableInteracableLowerBar;
		// ResetSlotSetting queues the former when no spins remain.
		_isEnable = false;
		

		
		Debug.LogError("OnPointerUp :: AutoSpin Count -- "+Singleton<SlotMachine>.Instance.slotAutoSpinCount);
		EventManager.QueueEvent(new SlotEvent.OnClickSpinEvent());
		EventManager.QueueEvent(new SlotBarEvent.OnAnimateAutoSpinButton("idle"));
	}
	
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
