/*
 * Inbox list controller. Open stores the user id and requests that user's messages from
 * ServerConnect; on success, one MessageEntry is built into the PageCtrl for each item of
 * message_list. Clicking an entry hides the list, clears it and opens MessageView with
 * LoadMessages as the close callback. Closing the message therefore reloads the whole list from
 * the server.
 */
using System.Reflection;
using UnityEngine;

using GALMEZA.Connect;
using GALMEZA.Connect.Result;
using GALMEZA.Page;
using NLog;

[NLog.NLogFilter(true)]
public class MessageInBoxCtrl: MonoBehaviour
{
	private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger(typeof(MessageInBoxCtrl).Name);
	
	[SerializeField] MessageEntry _prefebMessageEntry;
	[SerializeField] MessageView _messageView;
	[SerializeField] GALMEZA.Page.PageCtrl _pageCtrl;
	[SerializeField] GameObject _rootOfMSG;

	#region :::: METHODs ::::
	/// <summary>
	/// Kept so that LoadMessages can run again from MessageView's close callback, which takes no
	/// arguments.
	/// </summary>
	private string _userID;
	
	public void RemoveAllMessages()
	{
		_pageCtrl.RemoveAllItems();
	}
	
	public void Open(string tuserID)
	{
		_logger.Trace(" ---> OPEN");
		_userID = tuserID;
		LoadMessages();
	}
	
	private void LoadMessages()
	{
		// The list root is shown before the request returns, so it stays empty until the success
		// callback fills it.
		_rootOfMSG.SetActive(true);
		ServerConnect.ReceiveMessage(
			_userID,
			Callback_ReceiveMessage_Success,
			Callback_ReceiveMessage_Failed
			);
	}
	
	private void InitMessageEntries(JSONObject json)
	{
		// Instantiate is given no parent here; placing the entry is left to PageCtrl.AddItem.
		foreach (JSONObject j in json.list)
		{
			MessageEntry e = Instantiate(_prefebMessageEntry);
			e.Init(j, OnMessageClicked);
			_pageCtrl.AddItem(e);
		}
	}
	
	private void OnMessageClicked(MessageEntry e)
	{
		_rootOfMSG.SetActive(false);
		// Entries are cleared here because LoadMessages rebuilds all of them when the view closes;
		// without this, each reopen would add duplicates.
		RemoveAllMessages();
		_messageView.Open(e.json, LoadMessages);
	}
	#endregion :::: METHODs ::::
	
	#region :::: CALLBACKs() ::::
	#region OnSuccess
	void Callback_ReceiveMessage_Log(MethodBase method, IResult result)
	{
	   string methodName = NLog.Logger.MethodName(method);
	    
		_logger.Trace("{0} checkResult={1} serverCode=({2}){3}", methodName, result.connectResult.ToString(), result.serverCode, result.serverCode.ToString() );
		_logger.Debug("{0} jsonRespond=\n{1}", NLog.MsgColor.cyan ,methodName, result.jsonResult.Print(true) );		
	}
	
	private void Callback_ReceiveMessage_Success(IResult result)
	{
		_logger.Trace("ReceiveMessage Success ---> " + result.rawResult);
		Callback_ReceiveMessage_Log(System.Reflection.MethodBase.GetCurrentMethod(), result);
		
		// Only SUCCESS builds entries; INVALID_JSON and ERROR leave the list empty.
		if (result.connectResult == ConnectResult.SUCCESS)
		{
			InitMessageEntries(result.jsonResult["message_list"]);
		}
		else if (result.connectResult == ConnectResult.INVALID_JSON)
		{
		}
		else if (result.connectResult == ConnectResult.ERROR)
		{
		}
	}
	#endregion
	
	#region OnFailed
	private void Callback_ReceiveMessage_Failed(IResult result)
	{
		_logger.Trace("ReceiveMessage Failed ---> " + result.rawResult);
	}
	#endregion
	#endregion :::: CALLBACKs() ::::
}
