/*
 * Shows the friend-bonus list for one player. Open stores the player and asks the server for that
 * player's friend bonus list. On a SUCCESS reply, each element of the reply's "friend_bonus_list"
 * array becomes an FBFriendRewardEntry added to the page control. The stored player is the only
 * shared state, and it must be set before the request because the request reads its usernameCode.
 * Other replies only produce the log lines.
 */
using GALMEZA.Connect;
using GALMEZA.Connect.Result;
using GALMEZA.Log;
using GALMEZA.Page;
using System.Reflection;
using UnityEngine;
using Logger = GALMEZA.Log.Logger;

public class FBFriendInviteCtrl : MonoBehaviour
{
    // -- Static

    private static readonly Logger _logger = LoggerFactory.GetLogger(typeof(FBFriendInviteCtrl).Name);

    // -- Editor

    [SerializeField] private FBFriendRewardEntry _prefebFBFriendRewardEntry   = null;
    [SerializeField] private PageCtrl            _pageCtrl                    = null;
    [SerializeField] private GameObject          _rootOfFriend                = null;

    // -- private 

    private SlotUserData _playerInfo = null;

    // -- Methods

    public void RemoveAllEntries()
    {
        _pageCtrl.RemoveAllItems();
    }

    /// <summary>
    /// The player must be set before LoadFriendBonusList, which reads its usernameCode.
    /// </summary>
    public void Open(SlotUserData playerInfo)
    {
        _rootOfFriend.SetActive(true);
        _playerInfo = playerInfo;

        LoadFriendBonusList();
    }

    private void LoadFriendBonusList()
    {
        ServerConnect.GetFriendBonusList(_playerInfo.usernameCode, Callback_GetFriendBonusList_Success, Callback_GetFriendBonusList_Failed);
    }

    private void InitBonusEntries(JSONObject json)
    {
        // Clearing first means a second reply replaces the shown list instead of appending to it.
        _pageCtrl.RemoveAllItems();

        foreach (var item in json.list)
        {
            FBFriendRewardEntry aRewardEntry;

            aRewardEntry = Instantiate(_prefebFBFriendRewardEntry);
            aRewardEntry.Init(item);

            _pageCtrl.AddItem(aRewardEntry);
        }

        // Called once after all entries are added, and also when the list is empty.
        _pageCtrl.Finalized();
    }

    #region Connect server

    private void Callback_GetFriendBonusList_Log (MethodBase method, IResult result)
    {
        string aClassMethodName = Logger.MethodName(method);
        
        _logger.Trace("{0} checkResult={1} serverCode=({2}){3}", 
            aClassMethodName, 
            result.connectResult.ToString(),
            result.serverCode, 
            result.serverCode.ToString());
        
        _logger.Debug("{0} jsonRespond=\n{1}", 
            MsgColor.cyan,
            aClassMethodName,
            result.jsonResult.Print(true)
            );
    }

    private void Callback_GetFriendBonusList_Success(IResult result)
    {
        Callback_GetFriendBonusList_Log(MethodBase.GetCurrentMethod(), result);

        switch(result.connectResult)
        {
            case ConnectResult.SUCCESS:
                // Only SUCCESS builds entries; the other connect results leave the page as it was,
                // with only the log lines above.
                InitBonusEntries(result.jsonResult["friend_bonus_list"]);
                break;

            case ConnectResult.INVALID_JSON:
            case ConnectResult.ERROR:
            case ConnectResult.FAIL:
                break;
        }
    }

    private void Callback_GetFriendBonusList_Failed(IResult result)
    {
    }

    #endregion
}
