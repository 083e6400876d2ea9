/*
 * Gives the player a way out when coins run out. Both buttons hide the panel, fire OnExitDialog
 * and destroy the dialog. The shop button also queues OnOpenShop, which BuyDialogCtrl answers by
 * opening the coin shop.
 */
using UnityEngine;
using Ev.Animation;

public class OutOfCoinDialog : MonoBehaviour
{

    public delegate void OnDailogEvent();
	public event OnDailogEvent OnExitDialog = delegate { };
    [SerializeField] private GameObject DailogObj;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        
    }
    void OnDisable()
    {

    }

    // Update is called once per frame
    void Update () {
	
	}

    public void OnClickShopButton() {
		Helper.SFX.ClickSound();
        Debug.Log("OnClickShopButton");
        UnDisplayDailogWithNoAnimate();
        // The caller's exit callback runs before the shop request is queued.
        OnExitDialog();

        EventManager.QueueEvent(new SlotBarEvent.OnOpenShop());
        Destroy(gameObject);
    }

	public void OnActiveBackButton() {
		Helper.SFX.ClickSound();
		UnDisplayDailogWithNoAnimate();
		OnExitDialog();

		Destroy(gameObject);
	}

    public void DisplayDailogWithNoAnimate()
    {
        DailogObj.SetActive(true);
    }

    public void UnDisplayDailogWithNoAnimate()
    {
        DailogObj.SetActive(false);
    }
}
