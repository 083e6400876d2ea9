/*
 * Handles the return from a bonus mini-game, using flags and totals kept on the SlotMachine
 * singleton. When the return flag is set, it updates the coin display, waits 0.7 s, and shows a
 * big-win dialog first if the bonus win is at least five times the total bet, then the bonus
 * dialog. Closing the bonus dialog turns the bars back on and resumes free spins or auto spin;
 * otherwise it clears the flags and the auto-spin count.
 */
using UnityEngine;
using System.Collections;
using NLog;

public class SlotReelBonusGameController : MonoBehaviour {

    private static readonly NLog.Logger _logger = NLog.LoggerFactory.GetLogger("SlotReelBonusGameController", NLog.LogLevel.Unassigned);

    /// <summary>
    /// Looked up on first use from "SlotMachineGameController".
    /// </summary>
    SlotReelCoinCtrl _slotCoin;
    /// <summary>
    /// Bet per line and line count from the last check, multiplied to get the total bet for the win
    /// ratio.
    /// </summary>
    private double _bet;
    private int _line;

    // Use this for initialization
    void Start() {
    }

    public void CheckAfterCombackBonusGame(double amountOfBet, int amountOfLine) {
        Debug.Log("CheckAfterCombackBonusGame");
        _line = amountOfLine;
        _bet = amountOfBet;
        if (Singleton<SlotMachine>.Instance.IsBackFromMinigame) {
            StartCoroutine(UpdateWin());
        } else {
            // Not returning from a mini-game, so both flags are cleared and auto spin is reset to
            // 0.
            Singleton<SlotMachine>.Instance.IsBackFromMinigame = false;
            Singleton<SlotMachine>.Instance.IsBackFromMinigameForEngine = false;
            Singleton<SlotMachine>.Instance.slotAutoSpinCount = 0;
        }
    }

    IEnumerator UpdateWin() {
        if (_slotCoin == null) {
            _slotCoin = GameObject.Find("SlotMachineGameController").GetComponent<SlotReelCoinCtrl>();
        }

        _slotCoin.UpdateMoneyBonusGame();
        yield return new WaitForSeconds(0.7f);
        OnActiveBonusDialog();
    }

    private void OnActiveBonusDialog() {
        EventManager.QueueEvent(new SlotEvent.OnDeactiveLowerBarEvent());
        EventManager.QueueEvent(new SlotEvent.OnDeactiveUpperBarEvent(false));
        if (Singleton<SlotMachine>.Instance.slotWinBN > 0) {
            // For example, a win of 500 with a bet of 10 on 10 lines gives 500 / 100 = 5, which
            // qualifies as a big win; a zero total bet makes the double ratio infinite, which also
            // qualifies.
            double _ratio = Singleton<SlotMachine>.Instance.slotWinBN / (_bet*_line);
            if (_ratio >= 5) {
                Debug.LogError("ShowBigWinDialog");
                SlotDialog.ShowBigWinDialog(Singleton<SlotMachine>.Instance.slotWinBN,
                    Singleton<SlotUserManager>.Instance._userData.canBoostBigWin, OnBigwinDialogBonusGameComplete);
            } else {
                Debug.LogError("ShowBigWinDialog");
                SlotDialog.ShowBonusDialog(Singleton<SlotMachine>.Instance.currSceneName, OnFinishShowBonusDialog);
                // In this path the flags are cleared at once; after a big win they are cleared in
                // OnBigwinDialogBonusGameComplete instead.
                Singleton<SlotMachine>.Instance.IsBackFromMinigame = false;
                Singleton<SlotMachine>.Instance.IsBackFromMinigameForEngine = false;
            }
        } else {
            Debug.LogError("IsBackFromMinigame");
            SlotDialog.ShowBonusDialog(Singleton<SlotMachine>.Instance.currSceneName, OnFinishShowBonusDialog);
            Singleton<SlotMachine>.Instance.IsBackFromMinigame = false;
            Singleton<SlotMachine>.Instance.IsBackFromMinigameForEngine = false;
        }
    }

    /// <summary>
    /// Clears the bonus win and sets both flags, so the next CheckAfterCombackBonusGame takes the
    /// return path.
    /// </summary>
    private void OnGoToBonusGame() {
        Singleton<SlotMachine>.Instance.slotWinBN = 0;
        Singleton<SlotMachine>.Instance.IsBackFromMinigame = true;
        Singleton<SlotMachine>.Instance.IsBackFromMinigameForEngine = true;
    }

    private void OnDialogBeginFinish() {
    }

    private void OnBigwinDialogBonusGameComplete() {
        SlotDialog.ShowBonusDialog(Singleton<SlotMachine>.Instance.currSceneName, OnFinishShowBonusDialog);
        Singleton<SlotMachine>.Instance.IsBackFromMinigame = false;
        Singleton<SlotMachine>.Instance.IsBackFromMinigameForEngine = false;
    }

    private void OnFinishShowBonusDialog() {
        Debug.Log("OnFinishShowBonusDialog :: " + Singleton<SlotMachine>.Instance.slotAutoSpinCount);
        EventManager.QueueEvent(new SlotEvent.OnActiveLowerBarEvent());
        EventManager.QueueEvent(new SlotEvent.OnActiveUpperBarEvent());
        // Free spins take priority over auto spin; when neither has a count above zero, no spin is
        // queued.
        if (Singleton<SlotMachine>.Instance.freeSpin > 0) {
            EventManager.QueueEvent(new SlotFreeSpinEvent.OnFreeSpinInitEvent());
        } else if (Singleton<SlotMachine>.Instance.slotAutoSpinCount > 0) {
            _logger.Trace("Active OnSpinReelActiveEvent", NLog.MsgColor.blue);
            EventManager.QueueEvent(new SlotEvent.OnSpinReelByAutoSpinEvent());
        }
    }
}
