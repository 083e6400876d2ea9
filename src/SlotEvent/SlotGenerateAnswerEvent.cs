/*
 * OnFinishGenerateAnsEvent hands a generated spin's points, free-spin count and payout flags to
 * listeners. OnSpinReelByAutoSpinEvent carries nothing.
 */
using SlotReelCoinEvent;
namespace SlotEvent
{
	public class OnFinishGenerateAnsEvent : GameEvent {

        public OnFinishGenerateAnsEvent(double tpoints, int tcountFreeSpin, SlotCheckAnswer.SlotPayoutType payoutInfo)
		{
            this.points = tpoints;
            this.countFreeSpin = tcountFreeSpin;
			this._payoutInfo = payoutInfo;
        }
		/// <summary>
		/// Private setters mean only the constructor fills these values, so listeners see exactly
		/// what the generator passed.
		/// </summary>
		public double points { get; private set; }
		public int countFreeSpin { get; private set; }
		public SlotCheckAnswer.SlotPayoutType _payoutInfo { get; private set; }

    }

    public class OnSpinReelByAutoSpinEvent : GameEvent
    {
        public OnSpinReelByAutoSpinEvent()
        {
            
        }
    }
}
