/*
 * Drives a gift panel. OpenLayer hides the panel, blocks the screen and asks the scene's
 * SeverConnect for the gift list. Both list callbacks pop the blocker and show the panel. On code
 * 200 each gift gets is_claimed and is_gift_back set to false before the list goes to
 * ClaimGiftEntryManager in the collect layer. The other callbacks, for Facebook login, sending
 * gifts and friend suggestions, restore the panel. The nested FriendGiftManager keeps sent-gift
 * records in ObscuredPrefs under friend_list, each expiring three minutes after it was sent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

using CodeStage.AntiCheat.ObscuredTypes;

public class GiftCtrl : MonoBehaviour
{
        [SerializeField]
        private GameObject layerRoot;

        [SerializeField]
        private GameObject layerFBNotConnected;
        [SerializeField]
        private GameObject layerFBConnected;
        [SerializeField]
        private GameObject layerSentGift;
        [SerializeField]
        private GameObject layerCollectGift;
        [SerializeField]
        private GameObject layerInviteFriend;

        [SerializeField]
        private GameObject btnHeadCollect;
        [SerializeField]
        private GameObject btnHeadSend;

        /// <summary>
        /// The last parsed gift list; nullJO after a failed request or a code other than 200.
        /// </summary>
        private JSONObject _claimableItems = JSONObject.nullJO;

        void Start()
        {
                layerRoot.SetActive(false);
        }

        public void OpenLayer()
        {
                Debug.LogError("OpenLayer :: Get Gift List");
                GetGiftlist();
        }

        /// <summary>
        /// Shows the root and hides the collect, invite, not-connected and sent layers;
        /// layerFBConnected is left as it is.
        /// </summary>
        void ResetLayers()
        {
                layerRoot.SetActive(true);

                layerCollectGift.SetActive(false);
                layerInviteFriend.SetActive(false);
                layerFBNotConnected.SetActive(false);
                layerSentGift.SetActive(false);
        }

        void OnClicked_CloseLayer()
        {
                layerRoot.SetActive(false);
        }

        void OnClick_OpenLayerClaimCoin()
        {
        }

        void OnClick_OpenLayerSendCoin()
        {
        }

        /// <summary>
        /// FindObjectOfType returns the first SeverConnect in the scene; one must exist or the call
        /// fails.
        /// </summary>
        void GetGiftlist()
        {
                layerRoot.SetActive(false);

                PleaseWaitCtrl.instance.PushScreenBlocker();
                FindObjectOfType<SeverConnect>().GetGiftList(OnSuccess_GetItemList, OnFailed_GetItemList);
        }

        private void OnFailed_GetItemList(string message)
        {
                Debug.Log("GetItemList:" + message.ToString());

                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);

                layerRoot.SetActive(true);

                // On failure the list is cleared and only the root opens; no sub-layer is shown.
                _claimableItems = JSONObject.nullJO;

                ResetLayers();
        }

        private void OnSuccess_GetItemList(string message)
        {
                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);

                layerRoot.SetActive(true);

                var jobj = new JSONObject(message);

                Debug.LogError("GetItemList:" + jobj.ToString());

                // If the reply does not parse, _claimableItems keeps its previous value and that
                // older list is shown.
                if (jobj.IsNull == false)
                {
                        Debug.Log("GetItemList:" + jobj.ToString());

                        if (jobj["code"].n == 200) // SUCCESS 
                        {
                                _claimableItems = jobj["gift_list"];

                                for (int i = 0; i < _claimableItems.Count; i++)
                                {
                                        var item = _claimableItems[i];
                                        // The per-item flags start false and reach the collect
                                        // layer with the list.
                                        item.AddField("is_claimed", false);
                                        item.AddField("is_gift_back", false);
                                }
                        }
                        else
                        {
                                _claimableItems = JSONObject.nullJO;
                                Debug.LogWarning("GetGiftList:" + jobj["result"].str);
                        }
                }

                ResetLayers();
                layerCollectGift.SetActive(true);
                // Init receives nullJO when the code was not 200.
                layerCollectGift.GetComponentInChildren<ClaimGiftEntryManager>().Init(_claimableItems);
        }




        void OnClicked_ConnectFB()
        {
                Application.LoadLevel("PreScene");
        }

        void FBLoginCallback()
        {
                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
                ResetLayers();
        }

        void FBLoginFailCallback()
        {
                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
                ResetLayers();
        }

        void SentGiftSuccess_callback(string message)
        {
                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);


                var jobj = new JSONObject(message);

                // Only code 200 and codes 442 or 498 get a response; any other code just logs the
                // message and leaves the panel as it is.
                float code = jobj["code"].n;

                if (code == 200)
                {
                        layerRoot.SetActive(true);
                }
                else if (code == 442 ||
                         code == 498)
                {
                        DialogCtrl.instance.PushDialogOK("You're linked facebook with other device.\nPlease use different account.", "OK", gameObject, "OnClickOKLogOutFB");
                }

                Debug.Log("SentGiftSuccess_callback:" + message);
        }

        void SentGiftFailed_callback(string message)
        {
                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
                layerRoot.SetActive(true);
                Debug.Log("SentGiftFailed_callback:" + message);
        }

        void SuggestFriendSuccess_callback(string message)
        {
                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
                layerRoot.SetActive(true);
                Debug.Log("SuggestFriendSuccess_callback:" + message);
        }

        void SuggestFriendFailed_callback(string message)
        {
                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
                layerRoot.SetActive(true);
                Debug.Log("SuggestFriendFailed_callback:" + message);
        }

        /// <summary>
        /// Records which gift went to which friend and when, so a repeat send can be checked.
        /// Records sit in a JSON object with one array field, list.
        /// </summary>
        class FriendGiftManager
        {
                private JSONObject activeList { get; set; }

                public FriendGiftManager()
                {
                        activeList = JSONObject.nullJO;
                }

                /// <summary>
                /// Drops expired records first, then returns an array as long as the whole list,
                /// holding friend_id where gift_id matches and null elsewhere. For example, records
                /// [a:g1, b:g2] and gift g1 give [a, null].
                /// </summary>
                public string[] GetAllFriendIDs(string gift_id)
                {
                        ClearExpireEntries();

                        string[] ret = new string[activeList["list"].Count];
                        for (int i = 0; i < activeList["list"].Count; i++)
                        {
                                if (activeList["list"][i]["gift_id"].str == gift_id)
                                {
                                        ret[i] = activeList["list"][i]["friend_id"].str;
                                }
                        }

                        return ret;
                }

                public void Init()
                {
                        // Loads only once, since a non-null list means Init already ran. If
                        // nothing is stored or the stored text does not parse, it starts from an
                        // object whose list is an empty array.
                        if (activeList.IsNull == false) { return; }

                        if (ObscuredPrefs.HasKey("friend_list"))
                        {
                                activeList = new JSONObject(ObscuredPrefs.GetString("friend_list"));
                        }
                        if (activeList.IsNull == true)
                        {
                                activeList = new JSONObject();
                                var jaentry = new JSONObject(JSONObject.Type.ARRAY);
                                activeList.AddField("list", jaentry);
                        }
                }

                public void Save()
                {
                        ObscuredPrefs.SetString("friend_list", activeList.ToString());
                        ObscuredPrefs.Save();
                }

                /// <summary>
                /// sent_time holds DateTime ticks as a string. 0.05 hours is 3 minutes, so a record
                /// sent 4 minutes ago counts as expired.
                /// </summary>
                bool IsEntryExpired(JSONObject entry)
                {
                        long st = long.Parse(entry["sent_time"].str);
                        double pastHr = (DateTime.Now.Subtract(new DateTime(st))).TotalHours;
                        if (pastHr >= 0.05)
                        {
                                return true;
                        }

                        return false;
                }

                /// <summary>
                /// Rebuilds the list without expired records and saves it. Iterating from the end
                /// puts the kept records in reverse order.
                /// </summary>
                public void ClearExpireEntries()
                {
                        if (activeList.IsNull == true)
                        {
                                return;
                        }

                        var keptList = new JSONObject();
                        var keptEntries = new JSONObject(JSONObject.Type.ARRAY);
                        keptList.AddField("list", keptEntries);

                        for (var i = activeList["list"].Count - 1; i >= 0; i--)
                        {
                                if (IsEntryExpired(activeList["list"][i]) == true) { continue; }

                                keptEntries.Add(activeList["list"][i]);
                        }

                        activeList = keptList;

                        Save();
                }

                /// <summary>
                /// Scans from the end and the first record matching both ids decides; an expired
                /// match counts as absent.
                /// </summary>
                public bool IsEntryExist(string friend_id, string gift_id)
                {
                        Debug.Log("IsEntryExit:" + friend_id + "," + gift_id);

                        for (var i = activeList["list"].Count - 1; i >= 0; i--)
                        {
                                var entry = activeList["list"][i];
                                if (entry["friend_id"].str == friend_id && entry["gift_id"].str == gift_id)
                                {
                                        if (IsEntryExpired(entry) == true) { return false; }
                                        return true;
                                }
                        }

                        return false;
                }

                /// <summary>
                /// Appends without saving; Save or ClearExpireEntries persists the entry. Init must
                /// have run first so the list field exists.
                /// </summary>
                public void AddNewEntry(string friend_id, string gift_id)
                {
                        var newEntry = new JSONObject();
                        newEntry.AddField("friend_id", friend_id);
                        newEntry.AddField("gift_id", gift_id);
                        newEntry.AddField("sent_time", DateTime.Now.Ticks.ToString());

                        activeList["list"].Add(newEntry);
                }

        }
}
