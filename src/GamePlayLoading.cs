using UnityEngine;

/// <summary>
/// Empty loading behaviour with no logic.
/// </summary>
public class GamePlayLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
