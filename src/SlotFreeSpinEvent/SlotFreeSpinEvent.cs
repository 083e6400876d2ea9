/*
 * Events with no data that mark the stages of a free-spin round: init, begin and its finish, bar
 * move-out, calculation, end, and the end dialog with its finish. Listeners tell the stages apart
 * only by type, so each new stage needs its own class.
 */
namespace SlotFreeSpinEvent
{
    public class OnFreeSpinBeginEvent : GameEvent
    {
		public OnFreeSpinBeginEvent()
        {

        }
    }

	public class OnFreeSpinBeginFinishEvent : GameEvent
	{
		public OnFreeSpinBeginFinishEvent()
		{

		}
	}

    public class OnFreeSpinBarMoveOutEvent : GameEvent
    {
        public OnFreeSpinBarMoveOutEvent()
        {

        }
    }

    public class OnFreeSpinEndEvent : GameEvent
    {
        public OnFreeSpinEndEvent()
        {

        }
    }

    public class OnCalculateFreeSpinEvent : GameEvent
    {
        public OnCalculateFreeSpinEvent()
        {

        }
    }

	public class OnFreeSpinEndDialogEvent : GameEvent
    {
        public OnFreeSpinEndDialogEvent()
        {

        }
    }

	public class OnFreeSpinEndDialogFinishEvent : GameEvent
	{
		public OnFreeSpinEndDialogFinishEvent()
		{

		}
	}

	public class OnFreeSpinInitEvent : GameEvent
	{
		public OnFreeSpinInitEvent()
		{

		}
	}

}
