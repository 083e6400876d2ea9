/*
 * Persistent singleton that prompts the user to restore connectivity. CheckInternetReachability
 * reports whether the device has any network at all. When it has none, it shows an
 * UnableToConnectDialog and stores the callback to run once the connection is back. Exiting the
 * dialog calls OnClicked_ConnectToInternet, which checks again: if still offline, another dialog
 * opens by the same path; if online, the stored callback runs.
 */
#region Namespace
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion

public class NetworkConnReqCtrl : MonoBehaviour
{
	public delegate void NetworkConnReqSuccessCallback();
	private NetworkConnReqSuccessCallback _onSuccessCallback;

    [SerializeField]
    private GameObject prefabUnableToConnectDialog;
	public static NetworkConnReqCtrl instance{ get; private set;}

	#region GC
	void Awake()
	{
		// A second instance destroys only this component, leaving its GameObject in the scene.
		if(instance != null)
		{
			Destroy(this);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);

	}

	void Start ()
	{
	}
	
	void Update ()
	{
	}
	#endregion GC
	
	#region Method : Check connection
	/// <summary>
	/// Coroutine that reports true when a request to a fixed external address completes without
	/// error, and false otherwise.
	/// </summary>
	IEnumerator CheckConnection(System.Action<bool> action)
	{
		WWW _www = new WWW("www.google.com");
		yield return _www;
		
		if (_www.error != null)
		{
			// no internet
			action(false);
		}
		else
		{
			// internet is connected
			action(true);
		}
	}
	#endregion Method : Check connection
	
	#region Method : Screen Blocker
	public void PushScreenBlocker( NetworkConnReqSuccessCallback callback = null )
	{
		// Replaces any earlier stored callback, so only the most recent one is run.
		_onSuccessCallback = callback ;
		ShowDialogUnableToConnectInternet ( OnClicked_ConnectToInternet );
	}
	
	private void PopScreenBlocker()
	{

	}

	
	#region Button Callback
    void OnClicked_ConnectToInternet()
    {
        Debug.Log("NetworkConnReqCtrl:: Connected internet");
		// Passing the stored callback back in means that, if the device is still offline, the new
		// dialog carries the same callback.
		if(!CheckInternetReachability(_onSuccessCallback))
			Debug.Log("Can't reach internet");
		else
		{
			if(_onSuccessCallback != null)
			{
				_onSuccessCallback();
                Debug.Log("NetworkConnReqCtrl:: Connected internet !!!!");
            }
			Debug.Log("Reach internet");
		}
    }
	#endregion Button Callback
	
	public bool CheckInternetReachability(NetworkConnReqSuccessCallback callback = null)
	{
		bool isHasInternet = true;
		// NotReachable only means the device has no network route; it does not show whether any
		// server answers.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			PushScreenBlocker(callback);
			isHasInternet = false;
		}
		return isHasInternet;
	}
	#endregion Method : Screen Blocker
	
	#region Method : Creat unavailable internet dialog
	public UnableToConnectDialog ShowDialogUnableToConnectInternet( UnableToConnectDialog.OnDailogEvent funcCallBack)
	{
		GameObject newDialog = GameObject.Instantiate(prefabUnableToConnectDialog);
		UnableToConnectDialog dlg = newDialog.GetComponent<UnableToConnectDialog>();
		dlg.OnExitDialog += funcCallBack;
		dlg.DisplayDailogWithNoAnimate();
		return dlg;
	}
	#endregion Method : Creat unavailable internet dialog
}
