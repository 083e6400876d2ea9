/*
 * One row in the received-gifts list. SetInfo binds a gift record (JSON) to the row's labels, and
 * the claim and gift-back buttons send that record's ids through SeverConnect. Each request pushes
 * a PleaseWaitCtrl screen blocker, and each success or failure callback pops it, so pushes and
 * pops stay paired. A successful claim marks the record claimed, stores the server's coin total on
 * the user and queues OnSetMoney. Completion is reported through EventComplete, which
 * ClaimGiftEntryManager uses to recycle the row.
 */
using UnityEngine;
using UnityEngine.UI;

[NLog.NLogFilter(false)]
public class ClaimGiftEntry : MonoBehaviour
{
	
	public delegate void DelegateComplete(ClaimGiftEntry entry);
	/// <summary>
	/// Starts with an empty handler, so raising the event needs no null check even before anyone
	/// subscribes.
	/// </summary>
	public event DelegateComplete EventComplete = delegate(ClaimGiftEntry a) {return;};
	
	[SerializeField] GameObject		imgProfile;
	[SerializeField] Text			txPlayerName;
	[SerializeField] Text			txSubTitle;

	private JSONObject 				_refInfo;
	public JSONObject refInfo{get{ return _refInfo; }}
	
	const bool FLAG_DEBUG = false;
	
	void Awake()
	{
		// The serialized references are reassigned here by child path, so the hierarchy must keep
		// these child names; a missing child makes Find return null and this line throw.
		imgProfile 		= base.transform.Find("profile").Find("img_fbProfile").gameObject;
		
		txPlayerName 	= base.transform.Find("TextNameplayer").GetComponent<Text>();
		txSubTitle 		= base.transform.Find("Textinfo").GetComponent<Text>();
		
		// nullJO marks the row as empty, and the manager tests refInfo.IsNull to find rows it can
		// refill.
		_refInfo 		= JSONObject.nullJO;
	}
		
	void Start ()
	{
		
	}
	
	void Update ()
	{
	
	}
	
	#region OnClicked Callback : Claim Gift from other players
	void OnClicked_ClaimGift()
	{
		PleaseWaitCtrl.instance.PushScreenBlocker();
		GameObject.FindObjectOfType<SeverConnect>().ClaimGift(
		                                       _refInfo["transactiongift_id"].str,
		                                       OnSuccessClaimGift_callback,
		                                       OnFailedClaimGift_callback
		                                       );
	}
	
	void OnSuccessClaimGift_callback(string msg)
	{
		PleaseWaitCtrl.instance.PopScreenBlocker();
		
		JSONObject json = new JSONObject(msg);
		float serverCode = json["code"].n;
		// Code 200 is the claimed case; codes 498 and 442 lead to the log-out dialog about the
		// account being linked on another device.
		if(!json.IsNull && serverCode == 200)
		{
			_refInfo.SetField("is_claimed", true);
			if(!IsValid())
			{
				EventComplete(this);
			}

			// The field's text goes through Psss.removeQuotes before double.Parse, which throws on
			// non-numeric text.
			double totalCoin = double.Parse(Psss.removeQuotes(json["totalcoin"].ToString()));
			Singleton<SlotUserManager>.Instance._userData.coin = totalCoin;
			EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
		}
        else if(serverCode == 498 || serverCode == 442)
        {
            // Hides the row by scaling it to zero while the dialog is shown; the dialog's OK
            // button calls OnClickOKLogOutFB on this object.
            this.transform.localScale = Vector3.zero;
            DialogCtrl.instance.PushDialogOK("You're linked facebook with other device.\nPlease use different account.", "OK", gameObject, "OnClickOKLogOutFB");
        }
	}
	
	void OnFailedClaimGift_callback(string msg)
	{
		PleaseWaitCtrl.instance.PopScreenBlocker();
	}

    void OnClickOKLogOutFB()
    {
        // Logs out of both managers before reloading PreScene.
        Singleton<FBManager>.Instance.LogOut();
        Singleton<SlotUserManager>.Instance.LogOutActive();
		Application.LoadLevel("PreScene");
    }
	#endregion
	
	#region OnClicked Callback : Gift back
	void OnClicked_GiftBack()
	{
		PleaseWaitCtrl.instance.PushScreenBlocker();
		JSONObject json = new JSONObject(JSONObject.Type.ARRAY);
		
		// SentGift takes an array of recipient ids; here it holds only the sender of this gift.
		json.Add(_refInfo["from_fbid"].str);
		GameObject.FindObjectOfType<SeverConnect>().SentGift(
		                                          json, 
		                                          OnSuccessGiftBack_callback, 
		                                          OnFailedGiftBack_callback
		                                          );
	}
	
	void OnSuccessGiftBack_callback(string msg)
	{
		PleaseWaitCtrl.instance.PopScreenBlocker();
		_refInfo.SetField("is_gift_back", true);
		if(!IsValid())
		{
			EventComplete(this);
		}
	}
	
	void OnFailedGiftBack_callback(string msg)
	{
		PleaseWaitCtrl.instance.PopScreenBlocker();
	}
	#endregion
	
	#region Load FB profile image by image_url
	void LoadFBImage(string fb_id)
	{
	}
	
	void OnFacebookImgLoadComplete(Texture texture)
	{
		imgProfile.GetComponent<Renderer>().material.mainTexture = texture;
	}
	#endregion
	
	#region controll btn state
	void EnableBtn()
	{
		
	}
	
	void DisableBtn()
	{

	}
	#endregion
	
	/// <summary>
	/// With this returning true, the !IsValid() checks in the success callbacks leave EventComplete
	/// unraised.
	/// </summary>
	public bool IsValid()
	{
		return true;
	}
	
	/// <summary>
	/// Resets the row to empty so that the manager's refInfo.IsNull test treats it as free again.
	/// </summary>
	public void Clear()
	{
       
		_refInfo = JSONObject.nullJO;
	}
	
	public void SetInfo(JSONObject entryInfo)
	{
        

		// SetInfo activates the row itself; the manager only ever deactivates rows.
		this.gameObject.SetActive(true);
		_refInfo = entryInfo;
		

        //Set entry info
        Debug.LogError("SetInfo :: " + entryInfo.ToString());
		// gifttype_id is numeric, and n.ToString() turns 3 into "3". Types 2 and 3 show the friend
		// label, 1 shows Server, and any other value shows [UNKNOW].
		string refSentType = entryInfo["gifttype_id"].n.ToString();

		if(refSentType == "3")
		{
			txPlayerName.text  = "Your \u0020" + "friend";
		}
		else if(refSentType == "2")
		{
			txPlayerName.text  = "Your \u0020" + "friend";
		}
		else if(refSentType == "1")
		{
			txPlayerName.text  = "Server";
		}
		else
		{
			txPlayerName.text  = "[UNKNOW]";
		}

		double coin = double.Parse(Psss.removeQuotes(entryInfo["coin"].ToString()));
		
		txSubTitle.text    = "Sent \u0020" + "you \u0020" + coin + "\u0020 " + "Coins";
        LoadFBImage(entryInfo["from_fbid"].str);
	}
}
