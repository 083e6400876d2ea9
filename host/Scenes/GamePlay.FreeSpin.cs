using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	// Free spins and the bonus game in the slot scenes. The free-spin sign (freespinObj, the count inside) starts hidden.
	// The free-spin begin, free-spin total and bonus begin dialogs close on their animation's event: each prefab gets a
	// DialogAnimationEvent queuing the message it waits for (send <Prefab>(Clone) OnAnimation_OnClose).
	static void GamePlayFreeSpin(SlotDialog dialogs)
	{
		var free = Object.FindObjectOfType<SlotReelFreespinController>();
		var sign = Get<GameObject>(free, "freespinObj");
		Get<Text>(free, "freespinTextMesh").transform.SetParent(sign.transform, false);
		sign.SetActive(false);

		CloseOn(Get<GameObject>(dialogs, "prefabFreeSpinBeginDialog"), "begin_freespin_close", "freespinText");
		CloseOn(Get<GameObject>(dialogs, "prefabFreeSpinDialog"), "congrat_freespin_close", "_amountOfFreeSpin", "_amountOfWin");
		CloseOn(Get<GameObject>(dialogs, "prefabBonusBeginDialog"), "begin_bonus_close");
	}

	// The dialog's texts go inside its DailogObj, which starts hidden until the dialog shows it.
	static void CloseOn(GameObject prefab, string message, params string[] texts)
	{
		prefab.AddComponent<DialogAnimationEvent>().closeMessage = message;
		var dialog = prefab.GetComponents<MonoBehaviour>()[0];
		var box = Get<GameObject>(dialog, "DailogObj");
		foreach (var t in texts) Get<Text>(dialog, t).transform.SetParent(box.transform, false);
		box.SetActive(false);
	}
}
