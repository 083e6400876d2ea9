/*
 * Coin and money events around a spin. They cover an authentication check with totals paid and
 * spent, send and update signals that each have a finish partner, and a bonus-game money update.
 * Out-of-coin and spend checks take a line count.
 */
namespace SlotReelCoinEvent {
	public class OnCheckAuthenticateCoinEvent : GameEvent {

		public OnCheckAuthenticateCoinEvent (double totalPaided, double totalSpend) {
			this._totalPaided = totalPaided;
			this._totalSpend = totalSpend;
		}
		public double _totalPaided { get; private set; }
		public double _totalSpend { get; private set; }
	}

    public class OnSendCoinEvent : GameEvent
    {

        public OnSendCoinEvent()
        {

        }
    }

	public class OnFinishSendCoinEvent : GameEvent
	{

		public OnFinishSendCoinEvent()
		{

		}
	}

    public class OnUpdateMoney : GameEvent
    {

        public OnUpdateMoney()
        {

        }
    }


	public class OnFinishUpdateMoney : GameEvent
	{

		public OnFinishUpdateMoney()
		{

		}
	}

	public class OnUpdateMoneyBonusGame : GameEvent
	{

		public OnUpdateMoneyBonusGame()
		{

		}
	}

	public class CheckIsOutofCoinEvent : GameEvent
	{

		/// <summary>
		/// This event and CalculateSpendMoney hold the same single line count, so only the type
		/// tells handlers which step is being asked for.
		/// </summary>
		public CheckIsOutofCoinEvent(int amountLine)
		{
			this._amountOfline = amountLine;
		}

		public int _amountOfline { get; private set; }
	}

	public class CalculateSpendMoney : GameEvent
	{

		public CalculateSpendMoney(int amountLine)
		{
			this._amountOfline = amountLine;
		}

		public int _amountOfline { get; private set; }
	}



}
