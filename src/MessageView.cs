/*
 * Shows one inbox message. Open fills the title and body, and shows as many reward icons with
 * quantities as there are image slots. The claim button stays enabled only while is_claim_item is
 * not 1. A message without an is_read field is reported to ServerConnect as read, with the current
 * Unix time. Claiming sends the message id; on success it sets the coin balance from the returned
 * item list, queues OnSetMoney and closes. Closing runs the one-shot close callback, which
 * MessageInBoxCtrl uses to reload its list.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

using GALMEZA.Connect;
using GALMEZA.Connect.Result;

[NLog.NLogFilter(true)]
public class MessageView : MonoBehaviour {
	
	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger(typeof(MessageView).Name);
	
		
		[SerializeField] GameObject _root;
		[SerializeField] Text _labelTitle;
		[SerializeField] Text _labelContent;
	
	[Header("Rewards Entry")]
		[SerializeField] GameObject _rootRewardEntry;
		[SerializeField] Image[] _listImgRewards;
		[SerializeField] Button _btnClaimed;
		
		
		void Awake()
		{
			// Starts hidden; only Open shows the panel.
			_root.SetActive(false);
		}
		
		private System.Action _callbackOnClose;
		private JSONObject _json;
		
		public void Open(JSONObject content, System.Action callbackOnClose)
		{
			_callbackOnClose = callbackOnClose;
			
			// Every reward icon is hidden first, so slots used by an earlier message with more
			// items do not stay visible.
			foreach (var item in _listImgRewards)
			{
				item.gameObject.SetActive(false);
			}
			
			_root.SetActive(true);
			_json = content;
			
			_labelTitle.text = content.SafeString("title");
			_labelContent.text = content.SafeString("message");
			

			if(content.HasField("item_list") == true)
			{
				_rootRewardEntry.SetActive(true);
				if(content.SafeInt("is_claim_item") == 1)
				{
					_btnClaimed.interactable = false;
				}
				else
				{
					_btnClaimed.interactable = true;
				}

				for (int i = 0; i < content["item_list"].Count; i++)
				{
					// Rewards beyond the number of icon slots are not shown.
					if(i >= _listImgRewards.Length)
						break;
						
					JSONObject json = content["item_list"][i];
					
					_listImgRewards[i].gameObject.SetActive(true);
						// The quantity label is the first Text among the icon's children; quantity
						// 10 shows as "x10".
						_listImgRewards[i].gameObject.GetComponentInChildren<Text>().text = "x" + json.SafeInt("quantity");
				}
			}
			else
			{
				_rootRewardEntry.SetActive(false);
			}
			

			// This checks whether the field exists, not its value, so a message that has is_read 0
			// is not reported again here.
			if (!content.HasField("is_read"))
			{			
				// The success lambda only logs and no failure callback is given, so the local JSON
				// is left unchanged; the list shows the new read state only after it reloads on
				// close.
				ServerConnect.ReadMessage(
					Singleton<SlotUserManager>.Instance._userData.usernameCode, 
					content.SafeString("id"), 
					UTCHelper.ConvertToUnixTimestamp(System.DateTime.Now).ToString(),
					(IResult result) => {
						_logger.Trace("ServerConnect.ReadMessage():" + result.jsonResult.Print());
					},
					null
					);
			}
		}

		public void OnClicked_ClaimRewards()
		{
			ServerConnect.ClaimMessage(
									Singleton<SlotUserManager>.Instance._userData.usernameCode,
									_json.SafeString("id"),
									UTCHelper.ConvertToUnixTimestamp(System.DateTime.Now).ToString(),
									Callback_ClaimMessage_Success,
									Callback_ClaimMessage_Failed
			);	
		}

		public void OnClicked_Close()
		{
			_json = null;
			_root.SetActive(false);
			if (_callbackOnClose != null)
			{
				// Clearing the callback after it runs keeps a second close from reloading the list
				// again.
				_callbackOnClose();
				_callbackOnClose = null;
			}
		}
		
		#region OnSuccess
		void Callback_ClaimMessage_Log(MethodBase method, IResult result)
		{
		   string methodName = NLog.Logger.MethodName(method);
		    
			_logger.Trace("{0} checkResult={1} serverCode=({2}){3}", methodName, result.connectResult.ToString(), result.serverCode, result.serverCode.ToString() );
			_logger.Debug("{0} jsonRespond=\n{1}", NLog.MsgColor.cyan ,methodName, result.jsonResult.Print(true) );		
		}
		
		private void Callback_ClaimMessage_Success(IResult result)
		{
			Callback_ClaimMessage_Log(System.Reflection.MethodBase.GetCurrentMethod(), result);
			
			if (result.connectResult == ConnectResult.SUCCESS)
			{
				// An item with item_id 1 is treated as the coin balance, and the user's coin is
				// set to its quantity rather than added to.
				foreach (JSONObject item in result.jsonResult["mobile_user_info"]["item_list"].list)
					if (item["item_id"].n == 1) Singleton<SlotUserManager>.Instance._userData.coin = item["quantity"].n;
				EventManager.QueueEvent(new SlotInfoEvent.OnSetMoney());
				OnClicked_Close();
			}
			else if (result.connectResult == ConnectResult.INVALID_JSON)
			{
			}
			else if (result.connectResult == ConnectResult.ERROR)
			{
			}

			// Close runs again after the result checks, so the view closes on every result. After
			// SUCCESS, this second call finds the callback already cleared.
			OnClicked_Close();
		}
		#endregion
		
		#region OnFailed
		private void Callback_ClaimMessage_Failed(IResult result)
		{
		}
		#endregion

}
