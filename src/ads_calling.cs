using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sits on the ads object: hands a show over to the other network when one has no ad, and sells the
/// removal of ads.
/// </summary>
public class ads_calling : MonoBehaviour, IStoreListener {
	public static bool ads_removed = false;
	bool rotating = false;

	/// <summary>
	/// Called with the network that had nothing to show, 0 for Unity Ads and 1 for AdMob. A rotation
	/// that comes back while one is under way ends there, so two empty networks don't loop.
	/// </summary>
	public void rotate_ads(int empty_network)
	{
		if (rotating)
			return;
		rotating = true;
		gameObject.SendMessage (empty_network == 0 ? "ShowInterstitial" : "show_untiy_ad");
		rotating = false;
	}

	public void buy_remove_ads()
	{
		StoreController.InitiatePurchase (this, "remove_ads");
	}

	public void ProcessPurchase(string product_id)
	{
		ads_removed = true;
		PlayerPrefs.SetInt ("ads_removed", 1);
		GetComponent<admob_ads_implementation> ().hide_banner ();
	}

	public void OnPurchaseFailed(string product_id, PurchaseFailureReason reason)
	{
		Debug.Log ("remove ads not bought: " + reason);
	}
}
