/*
 * Opens and closes the inbox panel. The inbox tab shows the panel and opens MessageInBoxCtrl for
 * the current user's username code. Close clears the loaded entries before hiding the panel, so
 * the next open starts from an empty list.
 */
using UnityEngine;

[NLog.NLogFilter(true)]
public class PopUpMessagesCtrl: MonoBehaviour {
	
		[Header("PopUpMessagesCtrl")]
		[SerializeField] MessageInBoxCtrl _messageInBoxCtrl;
		#region :: Whitecolor panel
		[SerializeField] GameObject panelMessage;
		#endregion Whitecolor panel

		void Start()
		{
			panelMessage.SetActive(false);
		}
	#region :::: UNITY ::::
		public void OnClicked_TabInbox()
		{
			Helper.SFX.ClickSound();
			panelMessage.SetActive(true);
			_messageInBoxCtrl.Open(Singleton<SlotUserManager>.Instance._userData.usernameCode);
		}
		
		public void Close()
		{
			Helper.SFX.ClickSound();
			_messageInBoxCtrl.RemoveAllMessages();
			panelMessage.SetActive(false);
		}	
	#endregion :::: UNITY ::::
}
