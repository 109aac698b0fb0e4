using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The purchase manager in the scene. Each BuyNpay asks the store for product "payN"; a paid
/// purchase is recorded in PlayerPrefs under the product id, an unpaid one grants nothing.
/// </summary>
public class IAPMangs : MonoBehaviour {
	public static IAPMangs Instance;

	void Awake () {
		Instance = this;
	}

	public void Buy1pay () {
		BuyProductID("pay1");
	}
	public void Buy2pay () {
		BuyProductID("pay2");
	}
	public void Buy4pay () {
		BuyProductID("pay4");
	}
	public void Buy8pay () {
		BuyProductID("pay8");
	}
	public void Buy16pay () {
		BuyProductID("pay16");
	}
	public void Buy32pay () {
		BuyProductID("pay32");
	}

	void BuyProductID (string productId) {
		if(Store.Purchase(productId)) {
			PlayerPrefs.SetInt(productId, 1);
			Debug.Log("Purchase complete: " + productId);
		} else {
			Debug.Log("Purchase not paid: " + productId);
		}
	}
}
