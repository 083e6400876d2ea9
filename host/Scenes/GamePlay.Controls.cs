using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	// The slot scenes' paytable and the upper bar's hint popup. The paytable screen starts hidden (its own Start) with
	// a back button inside; the stop button ends auto spin. The popup is the upper bar's infoStop: UpperBarPopUpInfo
	// writes its message and hides it when the popup's close animation queues "info_stop_upper_bar_close".
	static void GamePlayControls()
	{
		var lower = Object.FindObjectOfType<LowwerBarCtrl>();
		Get<GameObject[]>(Object.FindObjectOfType<StopButtonCtrl>(), "buttonList")[0].GetComponent<Button>().onClick.AddListener(lower.OnClickStop);

		var table = Make("SlotMachinePayTable").AddComponent<SlotMachinePayTable>();
		var page = Make("PayTable", table.gameObject);
		Set(table, "_paytableObj", page);
		Add<Button>("btn_back", page).onClick.AddListener(table.OnPaytableButtonBackToGameActive);

		var info = Get<GameObject>(Object.FindObjectOfType<SlotMachineUpperBarButtonController>(), "infoStop");
		var popUp = Make("UpperBarPopUpInfo").AddComponent<UpperBarPopUpInfo>();
		Set(popUp, "popUp", info);
		Set(popUp, "msgPopUp", Add<Text>("msgPopUp", info));
		var stop = Make("stopText", info);
		stop.SetActive(false);
		Set(popUp, "stopText", stop);
		info.AddComponent<DialogAnimationEvent>().closeMessage = "info_stop_upper_bar_close";
	}
}
