/*
 * Opens and closes the pay table panel through events. The panel is hidden at start,
 * OnOpenPayTable shows it and disables the upper and lower bars, and the back button hides it and
 * re-enables them.
 */
using UnityEngine;

public class SlotMachinePayTable : MonoBehaviour
{
    private int maxPage = 0;

    [SerializeField]
    GameObject _paytableObj;

    private int _currentPage = 0;
    private System.Collections.Generic.Dictionary<int, GameObject> _paytableObjList;
    void Start()
    {

        // Hidden in Start, so the panel begins closed even if it is active in the scene.
        _paytableObj.SetActive(false);

    }
    void OnEnable()
    {
        EventManager.AddListener<SlotBarEvent.OnOpenPayTable>(OnPayTableActive);
    }

    void OnDisable()
    {
        EventManager.RemoveListener<SlotBarEvent.OnOpenPayTable>(OnPayTableActive);
    }

    public void OnPaytableButtonBackToGameActive()
    {
        _paytableObj.SetActive(false);
        
        EventManager.QueueEvent(new SlotEvent.OnActiveUpperBarEvent());
        EventManager.QueueEvent(new SlotEvent.OnEnableInteracableLowerBar());
    }
    
    void Update()
    {

    }

    public void OnPayTableActive(SlotBarEvent.OnOpenPayTable tEvent)
    {
        _paytableObj.SetActive(true);
        EventManager.QueueEvent(new SlotEvent.OnDeactiveUpperBarEvent(true));
        EventManager.QueueEvent(new SlotEvent.OnDisableInteracableLowerBar());
    }

}
