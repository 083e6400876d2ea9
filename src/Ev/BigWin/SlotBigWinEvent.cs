namespace Ev.BigWin
{
	public class ReplayDialog : GameEvent
	{
        /// <summary>
        /// Carries the win amount and an int ad flag for the replay dialog.
        /// </summary>
        public ReplayDialog(double amountofWin, int canWatchAds)
		{
			_amountofWin = amountofWin;
			_canWatchAds = canWatchAds;
		}
        public double _amountofWin;
		public int _canWatchAds;
	}

    public class CloseBigWin : GameEvent
    {
        public CloseBigWin()
        {

        }


    }

}
