/*
 * Loads the PreScene scene when LoadPreScene is invoked.
 */
using UnityEngine;

public class TitleSceneCtrl : MonoBehaviour {

	private void LoadPreScene(){
		Application.LoadLevel ("PreScene");
	}
}
