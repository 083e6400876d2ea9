/*
 * Three events with no data: show the level dialog, finish showing it, and set the level-up text.
 */
namespace SlotLevelEvent
{
	public class OnShowDialog : GameEvent{
		public OnShowDialog()
		{

		}
	}

	public class OnCompleteShowDialog : GameEvent{
		public OnCompleteShowDialog()
		{
			
		}
	}

    public class OnSlotLevelUpSetText : GameEvent
    {
        public OnSlotLevelUpSetText()
        {
        }
    }

}
