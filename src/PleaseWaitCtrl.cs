/*
 * Keeps one scene-persistent instance that can show a full-screen blocker built from a prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using DevionGames.UIWidgets;
using UnityEngine.SceneManagement;
using NLog;

public class PleaseWaitCtrl: MonoBehaviour
{
	[SerializeField] GameObject prefebBlocker;
	GameObject _blocker;
	public static PleaseWaitCtrl instance{get;private set;}

	void Awake()
	{
		if (instance != null) 
		{
			// Destroys only this component on a duplicate, not its GameObject.
			Destroy (this);
		} else 
		{
			instance = this;
			DontDestroyOnLoad (gameObject);
		}


	}

	void Start()
	{
		
	}

	void Update()
	{

	}


	public void PushScreenBlocker()
	{
		// Pushing again while a blocker exists reuses it instead of stacking another.
		if (_blocker == null)
		{
			_blocker = Instantiate (prefebBlocker);
		}

		_blocker.SetActive (true);
	}

	public void PopScreenBlocker(string debugMsg = "")
	{
		if (_blocker) 
		{
			// Popping destroys the blocker, so the next push instantiates a new one; popping with
			// none only logs a warning that includes debugMsg.
			Destroy (_blocker);
			_blocker = null;
		} else 
		{
			Debug.LogWarning ("try popScreenBlocker but no _blocker instance found," + debugMsg);
		}

	}


}
