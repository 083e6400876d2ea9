/*
 * Upper-bar events: a min/max bet request and a settings-layer open with no data, and a reply
 * carrying minimum and maximum experience as doubles.
 */
namespace SlotUpperBarEvent
{
	public class OnGetMinMaxBet : GameEvent
	{
		public OnGetMinMaxBet()
		{
		}
		
	}

    public class OnOpenLayerSetting : GameEvent
    {
        public OnOpenLayerSetting()
        {

        }

    }

    public class OnReturnMinMaxExp : GameEvent
    {
        public OnReturnMinMaxExp(double tminExp, double tmaxExp)
        {
            this.minExp = tminExp;
            this.maxExp = tmaxExp;
        }
        public double minExp;
        public double maxExp;
    }

}
