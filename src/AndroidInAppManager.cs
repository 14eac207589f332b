using UnityEngine;

/// <summary>
/// Lazy singleton around the store. Its answers go to the gold shop screen.
/// </summary>
public class AndroidInAppManager {

	private static AndroidInAppManager m_instance;

	public bool isInited;

	private AndroidInAppManager() {
	}

	public static AndroidInAppManager Instance {
		get {
			if(m_instance == null) {
				m_instance = new AndroidInAppManager();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Once connected, the gold shop fills in the store prices and hides its "Connecting" popup.
	/// </summary>
	public void Init() {
		InAppBilling.Connect(delegate(bool connected) {
			isInited = connected;
			GameObject.Find("UI").GetComponent<GameController>().GoldShopObj.SetGoldBundlePrice();
		});
	}

	/// <summary>
	/// Null when the store has no price for the product.
	/// </summary>
	public string GetProductPrice(string id) {
		return InAppBilling.GetPrice(id);
	}

	/// <summary>
	/// The answer closes the "Processing" popup; only a paid purchase credits the coins.
	/// </summary>
	public void purchase(string id) {
		InAppBilling.Purchase(id, delegate(bool paid) {
			GenericPopup.HidePopup();
			if(paid) {
				GameObject.Find("UI").GetComponent<GameController>().GoldShopObj.BuyGoldBundle();
			}
		});
	}
}
