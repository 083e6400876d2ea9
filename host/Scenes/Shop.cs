using UnityEngine;

public static partial class SceneTable
{
	// The coin shop and billing, one object kept across scenes by OpenIABCtrl.Start (a later copy drops only its
	// OpenIABCtrl): OpenIABCtrl with its own buy-coin layer, BuyDialogCtrl whose buyObj opens on OnOpenShop (upper
	// bar, out-of-coins dialog), and the SeverConnect the purchase posts through. Both layers start hidden.
	static void Shop()
	{
		var iab = Add<OpenIABCtrl>("OpenIABCtrl");
		Get<GameObject>(iab, "layerBuyCoin").SetActive(false);
		Get<GameObject>(Add<BuyDialogCtrl>(iab.gameObject), "buyObj").SetActive(false);
		Add<SeverConnect>(iab.gameObject);
	}
}
