/*
 * One inbox row in MessageInBoxCtrl's pager. Init stores the message JSON and the click callback,
 * shows the title, and shows the collect button only for messages that have an item_list not yet
 * claimed. A message is set as read only when is_read is 1 and, if it carries items, those items
 * are also claimed. OnClicked passes the row back through the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

using GALMEZA.Page;

public class MessageEntry : MonoBehaviour, GALMEZA.Page.IPageItem
{
	#region :::: MEMBERs ::::
	[SerializeField] Text _labelTitle;
	[SerializeField] GameObject collectButton;
	
	/// <summary>
	/// Returns this row's own transform to satisfy IPageItem.
	/// </summary>
	public Transform rootTransform
	{
		get { return transform; }
	}
	
	public JSONObject json
	{
		get;
		private set;
	}
	
	private System.Action<MessageEntry> _callbackOnClicked;
	private NLog.Logger _logger = NLog.LoggerFactory.GetLogger("MessageEntry");
	#endregion :::: MEMBERs ::::

	// ---- Methods ----
	public void Init(JSONObject json, System.Action<MessageEntry> callbackOnClicked)
	{		
		this.json = json;
		this._callbackOnClicked = callbackOnClicked;
		
		_labelTitle.text = json.SafeString("title");	
		#region reward item claim
			if(json.HasField("item_list") == true)
			{
				if(json.SafeInt("is_claim_item") == 1)
				{
					collectButton.SetActive(false);
				}
				else 
				{
					collectButton.SetActive(true);
				}
			}
			else
			{
				collectButton.SetActive(false);
			}

		#endregion

		// A read message whose items are still unclaimed stays marked unread until the items are
		// collected.
		if (json.SafeInt("is_read", 0, false) == 1)
		{
			if(json.HasField("item_list") == true)
			{
				if(json.SafeInt("is_claim_item", 0, false) == 1)
				{
					SetAsRead();
				}
				else
				{
					SetAsUnread();
				}
			}
			else
			{
				SetAsRead();
			}
		}
		else
		{
			SetAsUnread();
		}		
	}
	
	private void SetAsRead()
	{
	}
	
	private void SetAsUnread()
	{
	}
	#region UNITY : BUTTON HANDLES

	public void OnClicked()
	{
		Helper.SFX.ClickSound();
		// The callback is optional, and a null callback is skipped.
		if (_callbackOnClicked != null)
		{
			_callbackOnClicked(this);
		}		
	}
	#endregion UNITY : BUTTON HANDLES
}
