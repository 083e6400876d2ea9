/*
 * Events that set bar values: bet, line and level bound as ints, total win and shown win as
 * doubles, and money paid as an int. The events for level, money and total bet carry no data.
 */
namespace SlotInfoEvent
{
	public class OnSetBet : GameEvent {

		public int _bet;
		public OnSetBet (int tbet)
		{
			this._bet = tbet;
		}
	}

	public class OnSetLine: GameEvent {
		public int _line;
		public OnSetLine (int tLine)
		{
			this._line = tLine;
		}
	}

    public class OnSetLevel : GameEvent
    {
        public OnSetLevel()
        {
            
        }
    }
    public class OnSetLevelMinMax : GameEvent
    {
        public int _level;
        public OnSetLevelMinMax(int tLevel)
        {
            this._level = tLevel;
        }
    }


    public class OnSetMoney : GameEvent
    {
        public OnSetMoney()
        {
            
        }
    }

    public class OnSetTotalBet : GameEvent
    {
        public OnSetTotalBet()
        {
            
        }
    }
	public class OnSetTotalWin : GameEvent
	{
		public double _totalWin;
		public OnSetTotalWin(double tTotalWin)
		{
			this._totalWin = tTotalWin;
		}
	}
	public class OnSetTextWin : GameEvent
	{
		public double _win;
		public OnSetTextWin(double tWin)
		{
			this._win = tWin;
		}
	}
	public class OnSetMoneyPaid : GameEvent
	{
        /// <summary>
        /// Money paid is an int while the win amounts are doubles, so fractional amounts cannot
        /// pass through this event.
        /// </summary>
        public int _moneyPaid;
		public OnSetMoneyPaid(int tMoney)
		{
			this._moneyPaid = tMoney;
		}
	}


}
