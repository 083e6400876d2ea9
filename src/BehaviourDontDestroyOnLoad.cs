using UnityEngine;

/// <summary>
/// Keeps this GameObject alive across scene loads, so it survives every LoadScene call.
/// </summary>
public class BehaviourDontDestroyOnLoad : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        DontDestroyOnLoad(gameObject);
	}
}
