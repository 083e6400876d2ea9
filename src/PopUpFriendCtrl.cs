/*
 * Shows and hides the invite-friend panel. Opening the tab activates the panel and loads the
 * current user's friend bonuses; Close clears the entries before hiding it.
 */
using UnityEngine;

public class PopUpFriendCtrl : MonoBehaviour
{
    [SerializeField]
    [Header("PopUpFriendCtrl")] FBFriendInviteCtrl _inviteFriendCtrl = null;
    [SerializeField] GameObject panelInviteFriend;

    // Use this for initialization
    void Start()
    {
        panelInviteFriend.SetActive(false);
    }

    // -- Event handler

    public void OnClicked_TabInviteFriend()
    {
        Debug.Log("OnClicked_TabInviteFriend");
        panelInviteFriend.SetActive(true);
        _inviteFriendCtrl.Open(Singleton<SlotUserManager>.Instance._userData);
    }
    public void Close()
    {
        _inviteFriendCtrl.RemoveAllEntries();
        panelInviteFriend.SetActive(false);
    }
}
