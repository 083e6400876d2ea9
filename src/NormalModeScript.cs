/*
 * Keeps this GameObject alive across scene loads; Start and Update do nothing.
 */
using UnityEngine;

public class NormalModeScript : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
	}
	
	void Start () {
	}

	void Update () {
	}
}
