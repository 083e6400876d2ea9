using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	// Sign-up / log-in: PreSceneCtrl with its log-in layer (Facebook, Later, Play) and loading cover; the request
	// managers of the start-up chain; the dialogs and objects that stay for the rest of the game.
	static void PreScene()
	{
		var ctrl = Make("PreSceneCtrl").AddComponent<PreSceneCtrl>();
		var layer = Make("layerConnectFacebook", ctrl.gameObject);
		Set(ctrl, "layerConnectFacebook", layer);
		Set(ctrl, "_facebookBtn", Make("btn_facebook", layer));
		Set(ctrl, "_laterBtn", Make("btn_later", layer));
		var play = Make("btn_play", layer);
		Set(ctrl, "_playBtn", play);
		play.SetActive(false);
		layer.SetActive(false);
		Fill(ctrl);

		Add<SignUpManager>("SignUpManager");
		Add<Authenticateuser>("Authenticateuser");
		Add<BindFaceBookManager>("BindFaceBookManager");
		Add<GameBalanceManager>("GameBalanceManager");
		Add<DailyBonusManager>("DailyBonusManager");
		Add<LogInBonus>("LogInBonus");
		Add<LoadOptionCtrl>("LoadOptionCtrl");

		// Kept across scenes by their own code.
		var net = Make("NetworkConnReqCtrl").AddComponent<NetworkConnReqCtrl>();
		Set(net, "prefabUnableToConnectDialog", Prefab<UnableToConnectDialog>("UnableToConnectDialog").gameObject);
		var wait = Make("PleaseWaitCtrl").AddComponent<PleaseWaitCtrl>();
		Set(wait, "prefebBlocker", Engine.Prefab("ScreenBlocker"));
		var dialogs = Make("DialogCtrl").AddComponent<DialogCtrl>();
		Set(dialogs, "prefebDialogOK", DialogPrefab("DialogOK", "TextMesh0", "btn_ok/TextMesh0"));
		Set(dialogs, "prefebDialogYESNO", DialogPrefab("DialogYESNO", "TextMeshHead", "TextMeshBody", "btn_yes/TextMeshYes", "btn_no/TextMeshNo"));
		Add<NormalModeScript>("NORMAL MODE");
		var slot = Add<SlotMachine>("SlotMachineInstance");
		Add<SlotProductManager>("script--ProductManager", slot.gameObject);
		Shop();
	}

	/// <summary>A prefab holding a Text at each path ("a/b": Text b under child a); a "btn_" child is a Button.</summary>
	static GameObject DialogPrefab(string name, params string[] texts)
	{
		var p = Engine.Prefab(name);
		foreach (var path in texts)
		{
			var at = p;
			foreach (var part in path.Split('/')) at = at.transform.Find(part)?.gameObject ?? Make(part, at);
			if (at.transform.parent.name.StartsWith("btn_")) at.transform.parent.gameObject.AddComponent<Button>();
			at.AddComponent<Text>();
		}
		return p;
	}
}
