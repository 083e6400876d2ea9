using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	// The splash: LogoSceneCtrl fades its logo in from transparent, then loads PreScene.
	static void Logo()
	{
		var ctrl = Add<LogoSceneCtrl>("LogoSceneCtrl");
		Get<Image>(ctrl, "logoObj").color = new Color(1, 1, 1, 0);
		Logging();
	}
}
