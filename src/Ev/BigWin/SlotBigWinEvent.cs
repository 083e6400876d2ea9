/*
 * ReplayDialog carries a win amount and an int ads value, both public and writable. CloseBigWin
 * carries no data.
 */
namespace Ev.BigWin
{
	public class ReplayDialog : GameEvent
	{
        public ReplayDialog(double amountOfWin, int canWatchAds)
		{
			_amountOfWin = amountOfWin;
			_canWatchAds = canWatchAds;
		}
        public double _amountOfWin;
		public int _canWatchAds;
	}

    public class CloseBigWin : GameEvent
    {
        public CloseBigWin()
        {

        }


    }

}
