/*
 * Buy button handler: queues events disabling the lower bar and deactivating the upper bar, then
 * shows buyObj.
 */
using UnityEngine;

public class UpperBarForBuyCtrl : MonoBehaviour {
	
	[SerializeField]
	private GameObject buyObj;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void OnClickBuyBtn(){
		EventManager.QueueEvent ( new SlotEvent.OnDisableInteracableLowerBar() );

		EventManager.QueueEvent ( new SlotEvent.OnDeactiveUpperBarEvent(true) );

		buyObj.SetActive(true);
	}
}
