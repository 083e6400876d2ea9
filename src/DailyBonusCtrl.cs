/*
 * Runs a timed daily bonus. A countdown saved in ObscuredPrefs decides when the claim button
 * appears, and a server reply drives a prize wheel spin and a coin award. Init runs from Start and
 * again on resume; it reads the stored remaining seconds and start stamp, then either shows the
 * button or calls ResetClock. ResetClock starts the per-second clock text and a delayed button
 * reveal. OnSucessFullyGetDailyBonus restarts the timer, credits coins, labels the wheel with
 * InitBonusValue and calls Spin, which ends in OnSpinRotateComplete_2 and DelayedCloseSpinLayer.
 * Other replies open DialogCtrl dialogs whose buttons call back here by method name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class DailyBonusCtrl : MonoBehaviour
{

        [SerializeField]
        private GameObject objClickForBonus;
        [SerializeField]
        private Text tmMoneyGain;
        [SerializeField]
        private GameObject spiner;
        [SerializeField]
        private GameObject layerDailyBonus;
        [SerializeField]
        private GameObject btn;

        [SerializeField]
        private Text tmCountDown;
        [SerializeField]
        private Animator arrowAnimation;
        [SerializeField]
        private Transform rootRuletSlots;

        /// <summary>
        /// Built when a prize is granted but shown only when the spin completes, so it must be set
        /// before Spin is called.
        /// </summary>
        private string congratText;
        private string transaction;

        /// <summary>
        /// Seconds left on the countdown. It is static, so every instance reads and ticks the same
        /// value, and UpdateClockText takes one off per tick.
        /// </summary>
        private static float _timeSinceInit;

        private bool _breakUpdateClock;

        /// <summary>
        /// Counts UpdateClockText coroutines that have started but not yet passed their wait; it
        /// lets only one chain keep ticking.
        /// </summary>
        private int _updateClockCount;

        /// <summary>Number of MakeDailyBonusBtnReady waits started; only the latest shows the button.</summary>
        private int _btnReadyCount;

        // Use this for initialization
        void Start()
        {
                Init();
        }

        /// <summary>
        /// Starts a fresh countdown of 4 * 60 * 60 = 14400 seconds. It stores 14400 as the
        /// remaining time, stamps now as the start and clears the reset flag, so the next Init
        /// subtracts time elapsed since this stamp.
        /// </summary>
        private void PrepareNewTimer()
        {
                ResetClock(4 * 60 * 60);
                SetNewInitTime(4 * 60 * 60);

                ObscuredPrefs.SetLong("daily_bonus_Date", DateTime.Now.Ticks);
                ObscuredPrefs.Save();
                ObscuredPrefs.SetBool("daily_bonus_reset", false);
                ObscuredPrefs.Save();
        }

        /// <summary>
        /// Uses the remaining time given by the server, measured from now ("daily_bonus_Date").
        /// </summary>
        private void PrepareNewTimer(long secondRemain)
        {
                // Unlike the parameterless overload, this one leaves daily_bonus_reset unchanged.
                ResetClock(secondRemain);
                SetNewInitTime(secondRemain);
                ObscuredPrefs.SetLong("daily_bonus_Date", DateTime.Now.Ticks);
                ObscuredPrefs.Save();
        }

        private void OnSucessFullyGetDailyBonus(string message)
        {
                // Pops the wait blocker pushed by OnClicked_RequestDailyBonus before any branch,
                // so the screen is unblocked whatever code comes back.
                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);
                Debug.Log("OnSucessFullyGetDailyBonus:" + message);
                var jobj = new JSONObject(message);
                if (jobj == null)
                {
                        return;
                }

                // Codes 200 and 271 both take the award path. Code 273 restarts the timer from the
                // server's remaining time, and any other code opens a dialog.
                if (jobj["code"].n == 200 ||
                    jobj["code"].n == 271)
                {
                        // Restarting the timer first hides the claim button through ResetClock, so
                        // it is not shown again during the spin.
                        PrepareNewTimer();

                        layerDailyBonus.SetActive(true);

                        int gotID = (int)jobj["got_id"].n;

                        float coin_gain = 0;
                        float candidateID = 0;

                        // Looks for the candidate whose id equals got_id. If none matches,
                        // coin_gain stays 0 and nothing is added, but the spin still runs.
                        for (int i = 0; i < jobj["candidate_bonus"].Count; i++)
                        {
                                var jitem = jobj["candidate_bonus"][i];
                                candidateID = float.Parse(Psss.removeQuotes(jitem["id"].ToString()));
                                if (candidateID == gotID)
                                {
                                        coin_gain = float.Parse(jitem["candidate_coin"].str);
                                        break;
                                }
                        }

                        // Credits locally at once; OnSuccessClaimDailyBonus later overwrites coin
                        // with the server's total.
                        Singleton<SlotUserManager>.Instance._userData.coin += coin_gain;

                        congratText = "CONGRATUATION\nYou've got " + coin_gain + "  bonus coin !!!!!";

                        InitBonusValue(jobj["candidate_bonus"]);

                        // The wheel offset is the prize id minus the first candidate's id. It
                        // lines up with the slots InitBonusValue labels only when ids run
                        // consecutively in list order; for example, first id 5 and got_id 8 give
                        // diff 3.
                        int diff = (int)(jobj["got_id"].n - jobj["candidate_bonus"][0]["id"].n);

                        Spin(diff);

                        transaction = Psss.removeQuotes(jobj["transactionbonus_id"].ToString()); // For send success claim daily bonus.

                }
                else if (jobj["code"].n == 273)
                {
                        DialogCtrl.instance.PushDialogOK("You had claimed daily bonus.Wait for a while.", "OK", gameObject, "OnClick_OkDailyBonusClaimed");

                        // The server's remaining seconds become the new countdown, measured from
                        // now.
                        long secondRemain = (long)jobj["timeremain"].n;
                        PrepareNewTimer(secondRemain);
                }
                else if (jobj["code"].n == 498 ||
                         jobj["code"].n == 442) // In the case user change device while playing with facebook.
                {
                        DialogCtrl.instance.PushDialogOK("You're linked facebook with other device.\nPlease use different account.", "OK", gameObject, "OnClickOKLogOutFB");
                }
                else
                {
                        // The RETRY button routes to OnClick_OkDailyBonusClaimed, which only
                        // closes the dialog.
                        DialogCtrl.instance.PushDialogOK("Cannot get daily bonus with error :: " + jobj["code"].n + ".\nPlease try again.", "RETRY", gameObject, "OnClick_OkDailyBonusClaimed");

                }
        }


        /// <summary>
        /// Signs out of Facebook and the local user, then loads PreScene. The dialog pushed on
        /// codes 498 and 442 reaches it by name.
        /// </summary>
        private void OnClickOKLogOutFB()
        {
                Singleton<FBManager>.Instance.LogOut();

                Singleton<SlotUserManager>.Instance.LogOutActive();

                Application.LoadLevel("PreScene");

        }

        /// <summary>
        /// Dialog callback that closes the current dialog and nothing more; no request is sent
        /// again.
        /// </summary>
        private void OnClick_OkDailyBonusClaimed()
        {
                DialogCtrl.instance.PopScreenBlocker(string.Empty);
        }

        private void OnClick_RetryClaimDailyBonus()
        {
        }

        /// <summary>
        /// Failure path for the bonus request: unblocks the screen and shows an OK dialog routed to
        /// OnClick_RetryClaimDailyBonus.
        /// </summary>
        private void OnFailedGetDailyBonus(string message)
        {

                PleaseWaitCtrl.instance.PopScreenBlocker(string.Empty);

                DialogCtrl.instance.PushDialogOK("Cannot claimed daily bonus.\nPlease try again.", "OK", gameObject, "OnClick_RetryClaimDailyBonus");
        }

        /// <summary>
        /// Applies the server's confirmed total, truncated to int, in place of the locally credited
        /// value. Any reply other than code 200 is ignored.
        /// </summary>
        void OnSuccessClaimDailyBonus(string message)
        {
                var jobj = new JSONObject(message);
                if (jobj == null || jobj["code"].n != 200)
                {
                        return;
                }

                Singleton<SlotUserManager>.Instance._userData.coin = (int)jobj["totalcoin"].n;
        }

        void OnFailedClaimDailyBonus(string message)
        {

                DialogCtrl.instance.PushDialogOK("Cannot claimed daily bonus.\nPlease try again.", "RETRY", gameObject, "OnClick_RetryDailyBonus");
        }


        /// <summary>
        /// Zero under daily_bonus means no countdown is stored, so the button is shown at once.
        /// Otherwise IsDailyBonusReady decides between showing the button and resuming the clock.
        /// </summary>
        private void Init()
        {
                var initTime = ObscuredPrefs.GetLong("daily_bonus", 0);

                if (initTime == 0) // Never claimed daily bonus.
                {
                        // Set Interactable true- btn_dailyBonus

                        Debug.LogError("1");

                        SetNewInitTime(0);

                        StartCoroutine(MakeDailyBonusBtnReady(0));
                }
                else
                {
                        // Set time remain.

                        double secondRemain = 0;
                        bool isDailyReady = false;
                        // Example: 14400 stored with a start stamp 3600 s ago gives secondRemain
                        // 10800, so ResetClock(10800) resumes a 3-hour countdown.
                        isDailyReady = IsDailyBonusReady(ref secondRemain);
                        Debug.Log("IsDailyBonusReady :: secondRemain" + secondRemain);

                        if (isDailyReady)
                        {
                                // Set Interactable true - btn_dailyBonus

                                Debug.LogError("2");

                                StartCoroutine(MakeDailyBonusBtnReady(0));
                        }
                        else
                        {
                                Debug.LogError("Time Remain Second :: " + secondRemain);

                                ResetClock(secondRemain);
                        }
                }
        }

        private void SetNewInitTime()
        {
                var currTime = DateTime.Now.Ticks;
                ObscuredPrefs.SetLong("daily_bonus", currTime);
                ObscuredPrefs.Save();
                Debug.LogError("Set Time Daily Bonus :: " + ObscuredPrefs.GetLong("daily_bonus"));
        }

        /// <summary>
        /// Stores a remaining duration in seconds under daily_bonus; IsDailyBonusReady later
        /// subtracts elapsed seconds from it.
        /// </summary>
        private void SetNewInitTime(long secondRemain)
        {
                ObscuredPrefs.SetLong("daily_bonus", secondRemain);
                ObscuredPrefs.Save();
                Debug.LogError("Set Time Daily Bonus :: " + ObscuredPrefs.GetLong("daily_bonus"));
        }

        /// <summary>
        /// Remaining seconds are the stored duration minus the seconds elapsed since
        /// daily_bonus_Date; the reset flag and start stamp are copied into SlotMachine on the way.
        /// When the reset flag is set, nothing is subtracted: the stamp moves to now and the flag
        /// is cleared, so the full stored duration counts from this call. Returns true with
        /// secondRemain 0 once the result is 0 or below.
        /// </summary>
        private bool IsDailyBonusReady(ref double secondRemain)
        {
                var initTime = ObscuredPrefs.GetLong("daily_bonus", 0);

                Singleton<SlotMachine>.Instance.slotIsResetTime = ObscuredPrefs.GetBool("daily_bonus_reset");
                Debug.Log("Reset Time :: " + Singleton<SlotMachine>.Instance.slotIsResetTime);

                double pastHr;

                if (Singleton<SlotMachine>.Instance.slotIsResetTime)
                {
                        ObscuredPrefs.SetLong("daily_bonus_Date", DateTime.Now.Ticks);
                        ObscuredPrefs.Save();

                        ObscuredPrefs.SetBool("daily_bonus_reset", false);
                        ObscuredPrefs.Save();
                }
                else
                {
                        Singleton<SlotMachine>.Instance.slotDateTime = ObscuredPrefs.GetLong("daily_bonus_Date");
                        // pastHr holds seconds (TotalSeconds), the same unit that daily_bonus
                        // stores.
                        pastHr = (DateTime.Now.Subtract(new DateTime(Singleton<SlotMachine>.Instance.slotDateTime))).TotalSeconds;

                        Debug.Log("InitTime :: " + initTime + " PastHR :: " + pastHr);

                        initTime -= (long)pastHr;
                }


                if (initTime <= 0)
                {
                        secondRemain = 0;
                        Debug.Log("1. Second Remain :: 0");
                        return true;
                }
                else
                {
                        secondRemain = initTime;
                        Debug.Log("2. Second Remain :: " + initTime);
                        return false;
                }
        }

        /// <summary>
        /// Hides the claim button and starts two coroutines: the clock text counting down from
        /// time, and a wait of the same length that shows the button again.
        /// </summary>
        void ResetClock(double time)
        {
                objClickForBonus.SetActive(false);

                // UpdateClockText decrements this shared field.
                _timeSinceInit = (float)time;
                StartCoroutine(UpdateClockText(0.05f));

                StartCoroutine(MakeDailyBonusBtnReady(_timeSinceInit));
        }


        /// <summary>
        /// Each call takes a new generation number, and after the wait only the call holding the
        /// latest number acts. A wait left over from an earlier ResetClock or Init therefore cannot
        /// show the button at its own, older time.
        /// </summary>
        private IEnumerator MakeDailyBonusBtnReady(float wait)
        {
                int count = ++_btnReadyCount;
                yield return new WaitForSeconds(wait);
                if (count != _btnReadyCount)
                {
                        yield break;
                }
                // Clears the countdown text, because UpdateClockText stops at zero without writing
                // a final value.
                tmCountDown.text = string.Empty;
                objClickForBonus.SetActive(true);

        }

        /// <summary>
        /// Ticks the countdown: waits timeDelay, takes one off _timeSinceInit, formats it as
        /// hh:mm:ss, then chains itself with a 1 s delay until the value reaches 0.
        /// </summary>
        private IEnumerator UpdateClockText(float timeDelay)
        {
                // If another chain started while this one waited, the count is above 1 when this
                // one wakes, so it leaves. Of two chains the first to wake leaves; the survivor
                // reads the shared field and so shows the latest time.
                _updateClockCount++;

                yield return new WaitForSeconds(timeDelay);

                if (_updateClockCount > 1)
                {
                        _updateClockCount--;
                        yield break;
                }

                _updateClockCount--;

                // The decrement comes before formatting, so the first text after ResetClock(10800)
                // already reads one second less.
                _timeSinceInit--;

                if (_timeSinceInit <= 0)
                {
                        Debug.Log("_timeSinceInit = 0 , break");

                        yield break;
                }

                // Example for 10799: seconds 10799 % 60 = 59, minutes (10799 / 60) % 60 = 179 % 60
                // = 59, hours 179 / 60 = 2, giving 02:59:59. Hours are taken modulo 12.
                int sec = (int)_timeSinceInit % 60;

                string s = sec.ToString();

                int min = ((int)_timeSinceInit / 60) % 60;

                string m = min.ToString();

                string h = (((int)_timeSinceInit / 60) / 60 % 12).ToString();

                if (s.Length == 1)
                {
                        s = "0" + s;
                }

                if (m.Length == 1)
                {
                        m = "0" + m;
                }

                if (h.Length == 1)
                {
                        h = "0" + h;
                }

                tmCountDown.text = h + ":" + m + ":" + s;

                // Recurses instead of looping. The counter was already brought back down, so the
                // nested call starts again at 1.
                yield return StartCoroutine(UpdateClockText(1));
        }

        /// <summary>
        /// On resume, Init recomputes the remaining time from the saved start stamp, so time spent
        /// in the background counts. The generation and chain counters stop the older coroutines
        /// from acting as well.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
                Debug.Log("OnApplicationPause:" + pause);

                if (!pause)
                {
                        Init();
                }
        }


        /// <summary>
        /// Labels each child of rootRuletSlots, in child order, with the candidate at the same
        /// index. Each name is split so every character sits on its own line; "ABC" becomes
        /// "A\nB\nC" once the trailing newline is cut.
        /// </summary>
        void InitBonusValue(JSONObject values)
        {
                int index = 0;

                foreach (Transform slots in rootRuletSlots)
                {
                        var jitem = values[index];

                        string result = string.Empty;
                        string candidateName = jitem["candidate_name"].str;

                        for (int i = 0; i < candidateName.Length; i++)
                        {
                                result = result + string.Empty + candidateName[i] + "\n";
                        }
                        result = result.Substring(0, result.Length - 1);

                        slots.Find("TextMesh").GetComponent<Text>().text = result;
                        index++;

                }
        }


        /// <summary>
        /// Sets the wheel to targetIndex * 22.5 degrees on z (diff 3 gives 67.5). iTween's RotateBy
        /// then turns it 10 full revolutions over 5 s, so it stops at that same angle, and
        /// OnSpinRotateComplete_2 is called by name at the end.
        /// </summary>
        void Spin(int targetIndex)
        {
                Vector3 InitRotation = new Vector3(0f, 0f, targetIndex * 22.5f);

                spiner.transform.rotation = Quaternion.Euler(InitRotation);

                Hashtable ht = iTween.Hash("amount", new Vector3(0, 0, 10),
                                           "time", 5f,
                                           "oncompletetarget", gameObject,
                                           "oncomplete", "OnSpinRotateComplete_2",
                                           "oncompleteparams", InitRotation,
                                           "easetype", iTween.EaseType.easeInOutSine);

                iTween.RotateBy(spiner, ht);

                StartCoroutine(UpdateArrowAnimation());
        }

        /// <summary>
        /// The trigger timing, 3.5 s plus 1.5 s, matches the 5 s spin, so the arrow stops when the
        /// wheel does.
        /// </summary>
        IEnumerator UpdateArrowAnimation()
        {
                arrowAnimation.SetTrigger("t_start");
                yield return new WaitForSeconds(3.5f);
                arrowAnimation.SetTrigger("t_slow");
                yield return new WaitForSeconds(1.5f);
                arrowAnimation.SetTrigger("t_stop");
        }

        /// <summary>
        /// Shows the text prepared in congratText, then closes the wheel layer 3 s later through
        /// DelayedCloseSpinLayer.
        /// </summary>
        private void OnSpinRotateComplete_2(Vector3 initRotation)
        {
                tmMoneyGain.text = congratText;
                tmMoneyGain.gameObject.SetActive(true);

                StartCoroutine(DelayedCloseSpinLayer());
        }

        IEnumerator DelayedCloseSpinLayer()
        {
                yield return new WaitForSeconds(3f);
                layerDailyBonus.SetActive(false);
        }



        /// <summary>
        /// Sets the prompt text and blocks the screen; OnSucessFullyGetDailyBonus or
        /// OnFailedGetDailyBonus pops the blocker.
        /// </summary>
        void OnClicked_RequestDailyBonus()
        {
                tmMoneyGain.text = "!!!    LET'S   SPIN   DAILY   BONUS   !!!!";
                PleaseWaitCtrl.instance.PushScreenBlocker();
        }

        /// <summary>
        /// Starts the clock from 3600 with no delay, so it first shows 00:59:59. The button-reveal
        /// coroutine is not started here.
        /// </summary>
        void DEBUG_TestClock()
        {
                _timeSinceInit = 3600;
                StartCoroutine(UpdateClockText(0));
        }




}
