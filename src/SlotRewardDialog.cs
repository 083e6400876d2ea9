using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SlotRewardDialog : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer _imgItem;

    [SerializeField]
    SpriteRenderer _imgItemShadow;

    [SerializeField]
    SpriteRenderer _imgItemName;

    [SerializeField]
    SpriteRenderer _imgItemNameShadow;

    [SerializeField]
    Animator _animator;

    [SerializeField]
    SlotRewardAniBridge _animatorBridge;

    public System.Action OnRewardAnimationCompleted;

    List<Sprite> _queueImage = new List<Sprite>();

    // Use this for initialization
    void Awake()
    {
        // Subscribed once for this component's lifetime. Every completion of the bridge is
        // forwarded to OnRewardAnimationCompleted.
        _animatorBridge.OnAnimationCompleted += OnAnimationCompleted;
    }



    void Start()
    {

    }

    public void Open(Sprite image)
    {
        _queueImage.Add(image);
        
        // Playback starts only when the list was empty before this call.
        if(_queueImage.Count == 1)
        {
            PlayNextQueue();
        }
    }

    void OnAnimationCompleted()
    {
        _queueImage.RemoveAt(0);
        OnRewardAnimationCompleted.Invoke();
        PlayNextQueue();
    }

    void PlayNextQueue()
    {
        if (_queueImage.Count == 0)
            return;

        // The sprite stays first in the list until its animation completes. Only the item and shadow
        // images change; the name images keep their sprites.
        var s = _queueImage[0];

        _imgItem.sprite = s;
        _imgItemShadow.sprite = s;
        _animatorBridge.Open();
    }

}
