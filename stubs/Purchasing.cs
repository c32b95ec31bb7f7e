// Stands in for Unity IAP (UnityEngine.Purchasing): a store that always answers unpaid. Only a
// test's own call to pay_next_purchase makes the next purchase pay.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void ProcessPurchase(string productId);
		void OnPurchaseFailed(string productId, PurchaseFailureReason reason);
	}

	public static class StoreController
	{
		static bool pays;

		public static void pay_next_purchase() => pays = true;

		public static void InitiatePurchase(IStoreListener listener, string productId)
		{
			Debug.Log("Store purchase " + productId + (pays ? ": paid" : ": unpaid"));
			if (!pays)
			{
				listener.OnPurchaseFailed(productId, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			pays = false;
			listener.ProcessPurchase(productId);
		}
	}
}
