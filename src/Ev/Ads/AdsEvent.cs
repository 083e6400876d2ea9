/*
 * Four event types with no data signal that an ad opened, closed, was skipped or failed. Listeners
 * tell them apart by type alone.
 */
namespace Ev.Ads
{
    public class OpenAdsEvent : GameEvent
    {
        public OpenAdsEvent()
        {
            
        }
    }

    public class CloseAdsEvent : GameEvent
    {
        public CloseAdsEvent()
        {
            
        }
    }

	public class SkipAdsEvent : GameEvent
	{
		public SkipAdsEvent()
		{

		}
	}

	public class FailAdsEvent : GameEvent
	{
		public FailAdsEvent()
		{

		}
	}

}
