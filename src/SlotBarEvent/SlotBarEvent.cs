/*
 * Spin-bar events: an animation name for the auto-spin button, active flags for the spin and stop
 * buttons, and a product SKU to buy. The rest are signals with no data, for the pay table, the
 * shop, purchase setup and the stop info bar.
 */
namespace SlotBarEvent
{
	public class OnAnimateAutoSpinButton : GameEvent
	{
		public string _animationName;
		public OnAnimateAutoSpinButton(string tName)
		{
			this._animationName = tName;
		}
	}

    public class OnTriggerAutoSpinButton : GameEvent
    {
        public OnTriggerAutoSpinButton()
        {

        }
    }

    public class OnSetActiveSpinButton : GameEvent
    {
        public bool _isActive;
        public OnSetActiveSpinButton(bool isActive)
        {
            this._isActive = isActive;
        }
    }

	public class OnSetActiveStopButton : GameEvent
	{
		public bool _isActive;
		public OnSetActiveStopButton(bool isActive)
		{
			this._isActive = isActive;
		}
	}

    public class OnOpenPayTable : GameEvent
    {
        public OnOpenPayTable()
        {
            
        }
    }
    public class OnOpenShop : GameEvent
    {
        public OnOpenShop()
        {
            
        }
    }
    public class OnInAppPurchaseInitialized : GameEvent
    {
        public OnInAppPurchaseInitialized()
        {

        }
    }
    public class OnBuyProduct : GameEvent
    {
        public string sku;
        /// <summary>
        /// The parameter has the same name as the field, so this.sku is needed to assign the field
        /// instead of the parameter.
        /// </summary>
        public OnBuyProduct(string sku)
        {
            this.sku = sku;
        }
       
    }

	public class OnActivateStopInfoBar : GameEvent
	{
		public OnActivateStopInfoBar()
		{
		}
	}
}
