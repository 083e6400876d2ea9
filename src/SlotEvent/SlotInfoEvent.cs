/*
 * Events that drive one spin round and its bars: enabling or disabling the upper and lower bars,
 * starting and stopping the reels, finishing line displays and returning from a minigame. Most
 * carry no data. The few that do hold payout flags, a bar flag, a line count with a bet, or a line
 * number.
 */
namespace SlotEvent
{
	public class OnEnableInteracableLowerBar : GameEvent{
		public OnEnableInteracableLowerBar()
		{
		}
	}
	public class OnDisableInteracableLowerBar : GameEvent{
		public OnDisableInteracableLowerBar()
		{
		}
	}
	public class OnSpinReelActiveEvent : GameEvent{
		public OnSpinReelActiveEvent()
		{
		}
	}
    public class OnClickSpinEvent : GameEvent
    {
        public OnClickSpinEvent()
        {
        }
    }
	public class OnStopSpinReelEvent : GameEvent{

		public OnStopSpinReelEvent(SlotCheckAnswer.SlotPayoutType payoutInfo)
		{
			this._payoutInfo = payoutInfo;
		}
		/// <summary>
		/// Settable only in the constructor, so listeners see the flags as they were when the event
		/// was made.
		/// </summary>
		public SlotCheckAnswer.SlotPayoutType _payoutInfo { get; private set; }
	}

	public class OnDeactiveUpperBarEvent : GameEvent{

		public bool _isFunc;
		/// <summary>
		/// The parameter is named isInteracable but is stored in _isFunc.
		/// </summary>
		public OnDeactiveUpperBarEvent(bool isInteracable)
		{
			this._isFunc = isInteracable;
		}
	}

	public class OnActiveUpperBarEvent : GameEvent{
		public OnActiveUpperBarEvent()
		{

		}
	}

	public class OnDeactiveLowerBarEvent : GameEvent{
		public OnDeactiveLowerBarEvent()
		{

		}
	}
	public class OnActiveLowerBarEvent : GameEvent{
		public OnActiveLowerBarEvent()
		{

		}
	}


	public class OnFinishReelSpinAnsEvent : GameEvent{
		public OnFinishReelSpinAnsEvent()
		{
		}
	}
    public class OnSetBetValueFromLevelUpEvent : GameEvent
    {
        public OnSetBetValueFromLevelUpEvent()
        {

        }
    }
    public class OnCompleteShowFastLineEvent : GameEvent
    {
        public OnCompleteShowFastLineEvent()
        {
            
        }
    }
    public class OnCompleteShowLineBonusEvent : GameEvent
    {
        public OnCompleteShowLineBonusEvent()
        {
            
        }
    }

	public class OnBackFromMinigameEvent : GameEvent
	{
		public OnBackFromMinigameEvent(int amountLine, double amountBet)
		{
			this._amountOfline = amountLine;
			this._amountOfBet = amountBet;
		}

		/// <summary>
		/// Both properties have private setters, so the line count and the bet are fixed once the
		/// event is created.
		/// </summary>
		public int _amountOfline { get; private set; }
		public double _amountOfBet { get; private set; }
	}

    public class OnStopAllLineAnimation : GameEvent
    {
        public OnStopAllLineAnimation()
        {
            
        }
    }

	public class OnShowLineByAmount : GameEvent
	{
		public int _line;
		/// <summary>
		/// _line is a public field with no range check, so any int passes through.
		/// </summary>
		public OnShowLineByAmount (int tLine)
		{
			this._line = tLine;
		}
	}

}
