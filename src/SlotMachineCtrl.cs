/*
 * Plays queued slot results. For the result at the head of the queue, the columns are rebuilt with
 * random filler icons around the result icons, shown, and tweened downward. The first three
 * results are then compared, and after a fixed delay the head is removed and either the next
 * result plays or the UI closes. Only the first AddQueue call starts this chain;
 * OnRewardDisplayFinished advances it, so _slotQueue[0] is always the result on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SlotMachineCtrl : MonoBehaviour
{
    static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();


    [SerializeField]
    [Header("Setting")]
    float _speedPerEntry = 0.18f;

    [SerializeField]
    [Header("DEBUG")]
    bool _debugStart;

    [SerializeField]
    [Range(3, 10)]
    int _minEntry = 10;

    [SerializeField]
    [Range(11, 20)]
    int _maxEntry = 18;

    [Header("Referances")]
    [SerializeField]
    private GameObject _rootUI;

    [SerializeField]
    private SlotEntry _prefebSlotEntry;

    [SerializeField]
    private UnityEngine.UI.GridLayoutGroup[] _rootSlotEntry;

    [SerializeField]
    private SlotEntryIconContainer _iconContainer;

    /// <summary>
    /// Column positions taken in Awake, before any spin moves them. Each rebuild restores them, so
    /// the one-cell shift and the tween do not add up over spins.
    /// </summary>
    Vector3[] _originalSlotPos;

    List<SlotResult> _slotQueue = new List<SlotResult>();

    private GALMEZA.Audio.Sound _soundSlotRoll;

    class SlotResult
    {
        public SlotResult(int[] results_)
        {
            this.results = results_;

        }

        public int[] results { get; private set; }
    }

    private enum ItemIndex
    {
        UNASSIGNED = -1,

        Wall = 0,
        Wave,
        Speed,
        BigBucket,
        Hook,
        Cannon,
        Kraken,
        CoinShower,
    }

    void Awake()
    {
        _originalSlotPos = _rootSlotEntry.Select(e => e.transform.localPosition).ToArray();
        Close();
    }

    void Start()
    {
        StartCoroutine(InitIconContainer());
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
        if (_soundSlotRoll != null)
            _soundSlotRoll.Finish();
    }

    IEnumerator InitIconContainer()
    {
        yield return new WaitForSeconds(1f);
    }

    void AddQueue(SlotResult result)
    {
        _slotQueue.Add(result);
        _logger.Trace("AddQueue() , _slotQueue.Count=={0}", _slotQueue.Count);

        // A count above 1 means a spin is already running, so this result waits for
        // OnRewardDisplayFinished to start it.
        if (_slotQueue.Count == 1)
            StartCoroutine(_ActiveSlot(result));
    }

    public void Close()
    {
        _rootUI.SetActive(false);
    }

    IEnumerator _ActiveSlot(SlotResult listResult)
    {
        _rootUI.SetActive(false);

        yield return StartCoroutine(_GenerateSlotEntries(listResult));
        _rootUI.SetActive(true);
        StartCoroutine(_PlaySlotAnimation());
    }


    IEnumerator _PlaySlotAnimation()
    {
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));

        int index = 0;
        float maxWaitTime = 0;

        foreach (var g in _rootSlotEntry)
        {

            // The distance is (n - 2) cells and spacings plus half a cell. With cellSize.y 100,
            // spacing 10 and 12 entries: 1000 + 100 + 50 = 1150, so the target is y = -1150.
            float dist = (g.cellSize.y * (g.transform.childCount - 1 - 1) + g.spacing.y * (g.transform.childCount - 1 - 1) + g.cellSize.y * 0.5f);
            // The first tween overshoots by 0.1 to 1.5 cell heights. The second tween bounces back
            // to the exact target in 0.6 s.
            float effectOffset = (g.cellSize.y * UnityEngine.Random.Range(0.1f, 1.5f));
            // Longer columns spin longer: 12 entries × 0.18 gives 2.16 s. The longest time is kept
            // so the wait below covers every column.
            float time = (g.transform.childCount * _speedPerEntry);
            if (time > maxWaitTime)
                maxWaitTime = time;

            dist *= -1f;

            var rt = g.transform as RectTransform;
            // SetUpdate(true) on the sequence (a nested tween's own setting is ignored) runs these
            // tweens on unscaled time, so they keep moving when Time.timeScale is 0, matching the
            // real-time waits.
            DG.Tweening.DOTween.Sequence().SetUpdate(true)
                .Append(rt.DOLocalMoveY(dist - effectOffset, time, true).SetEase(DG.Tweening.Ease.OutSine).SetUpdate(true))
                .Append(rt.DOLocalMoveY(dist, 0.6f, true).SetEase(DG.Tweening.Ease.OutBounce).SetUpdate(true));
            index++;
        }

        // The extra second covers the 0.6 s bounce after the longest spin.
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(maxWaitTime + 1f));

        int[] result = _slotQueue[0].results;
        // At least three results are required. A match means all three are equal, as in {2,2,2};
        // {2,2,5} is not a match.
        if (result[0] == result[1] && result[1] == result[2])
        {
            _logger.Debug("Rewarded");
        }
        else
        {
            _logger.Debug("NOT Rewarded");

        }
        StartCoroutine(_debugDelyedRewardFinished());
    }

    IEnumerator _debugDelyedRewardFinished()
    {
        _logger.Debug("Fake delay for reward display");
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(4f));

        OnRewardDisplayFinished();
    }

    void OnRewardDisplayFinished()
    {
        // An empty queue is logged and ignored, so RemoveAt(0) is never called on an empty list.
        if (_slotQueue.Count == 0)
        {
            _logger.Error("OnRewardDisplayFinished() , Queue is already empty. rejected , but need to fix ASAP");
            return;
        }

        SlotResult listResult = _slotQueue[0];

        int[] result = listResult.results;
        if (result[0] == result[1] && result[1] == result[2])
        {

        }

        // The head is removed only after its display ends. If results remain, the next spin reads
        // the new head.
        _slotQueue.RemoveAt(0);
        if (_slotQueue.Count == 0)
        {
            _logger.Trace("OnRewardDisplayFinished() , Queue.count=0. fire event");
            Close();
        }
        else
        {
            _logger.Trace("OnRewardDisplayFinished() , Queue.count=={0}. play next queue", _slotQueue.Count);
            StartCoroutine(_ActiveSlot(_slotQueue[0]));
        }
    }
    IEnumerator _GenerateSlotEntries(SlotResult slotResult)
    {
        _logger.Trace("_GenerateSlotEntries()");
        int index = 0;
        foreach (var g in _rootSlotEntry)
        {
            // Children are destroyed from last to first. Destroy takes effect after the current
            // frame, so until the wait below they still count in childCount.
            for (int i = g.transform.childCount - 1; i >= 0; i--)
                Destroy((g.transform.GetChild(i)).gameObject);

            g.transform.localPosition = _originalSlotPos[index];
            index++;
        }

        index = 0;
        foreach (var g in _rootSlotEntry)
        {
            // The int Random.Range excludes its upper bound, so a column gets _minEntry to
            // _maxEntry - 1 entries: 10 to 17 with the defaults.
            int maxEntry = UnityEngine.Random.Range(_minEntry, _maxEntry);
            for (int i = 0; i < maxEntry; i++)
            {
                var e = Instantiate(_prefebSlotEntry);
                e.transform.SetParent(g.transform);
                e.transform.localScale = Vector3.one;
                e.transform.localRotation = Quaternion.identity;

                // Child 1 shows the column's result icon, looked up by column index. All other
                // children are random fillers.
                if (i == 1)
                    e.SetImage(_iconContainer.GetIcon(slotResult.results[index]));
                else
                    e.SetImage(_iconContainer.GetRandomIcon());
            }

            // After this wait the deferred destroys have finished, so child 0 below is one of the
            // new entries.
            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.1f));
            float entryH = (g.transform.GetChild(0) as RectTransform).sizeDelta.y;
            var rt = g.transform as RectTransform;
            // The column height fits every entry: with entryH 100, spacing 10 and 12 entries, 1200
            // + 110 = 1310.
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, (entryH * maxEntry) + g.spacing.y * (maxEntry - 1));
            rt.transform.localPosition += new Vector3(0, g.cellSize.y * -1);

            index++;
        }
    }
}
