/*
 * Open shows the root and fires the intro trigger. When the intro finishes, a two-second wait
 * precedes the outtro trigger. When the outtro finishes, the root is hidden and
 * OnAnimationCompleted is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotRewardAniBridge : MonoBehaviour
{
    static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private GameObject _root;

    public System.Action OnAnimationCompleted;

    void Start()
    {
        // Hides the root until Open. If Open runs before Start, this call hides the root again.
        _root.SetActive(false);
    }

    public void Open()
    {
        _root.SetActive(true);
        _animator.SetTrigger("intro");
    }

    public void OnAnimationIntroFinished()
    {
        _logger.Trace("OnAnimationIntroFinished()");
        StartCoroutine(PrepareOuttro());
    }

    IEnumerator PrepareOuttro()
    {
        yield return new WaitForSeconds(2f);

        _animator.SetTrigger("outtro");
    }

    public void OnAnimationOuttroFinished()
    {
        _logger.Trace("OnAnimationOuttroFinished()");
        _root.SetActive(false);
        // A listener must be attached before the outtro finishes, because Invoke on a null
        // delegate throws.
        OnAnimationCompleted.Invoke();
    }
}
