using System;
using UnityEngine;

/// <summary>
/// Owner of the store listener, a component of the startup scene that lives across scene loads.
/// A purchase is granted only on a result that says it was paid and valid.
/// </summary>
public class IAPManager : MonoBehaviour {
	static IAPManager instance;

	internal IAPListener listener;
	Action<string> onPurchased;

	void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
		listener = new IAPListener();
		listener.Init();
	}

	public static IAPManager Instance() {
		return instance;
	}

	public static void Log(string text) {
		Debug.Log(text);
	}

	/// True once the store's initialisation has ended, with success or not.
	public bool IsInitializationFinished() {
		return listener.IsInitialized();
	}

	/// No free bonus item is offered: every item goes through the store.
	public bool IsNextPurchaseFreeBonusItem() {
		return false;
	}

	/// The store's localized price, else the catalogue's price string.
	public string GetRealPriceInfo(string sku) {
		string price = listener.GetRealPrice(sku);
		if (price.Length > 0)
			return price;
		IAPSkuItem item = IAPSku.FindItem(sku);
		return item != null ? item.price : string.Empty;
	}

	public void BuySku(string sku, Action<string> onPurchased) {
		Log("IAP: BuySku " + sku);
		this.onPurchased = onPurchased;
		listener.PurchaseSku(sku);
	}

	public void OnIAPPurchaseResult(string sku, bool success) {
		Log("IAP: OnIAPPurchaseResult " + sku + " " + success);
		Action<string> callback = onPurchased;
		onPurchased = null;
		if (!success)
			return;
		IAPSkuItem item = IAPSku.FindItem(sku);
		if (item == null)
			return;
		IAPSku.OnPurchasedItem(item);
		if (callback != null)
			callback(sku);
	}

	/// A restored non-consumable is granted when the player does not own it yet.
	public void OnIAPRestored(string sku, bool success) {
		Log("IAP: OnIAPRestored " + sku);
		IAPSkuItem item = IAPSku.FindItem(sku);
		if (success && item != null && !item.consumable && !IAPSku.IsNonConsumablePurchased(sku))
			IAPSku.OnPurchasedItem(item);
	}

	public void OnIAPRestoreFinished() {
		Log("IAP: OnIAPRestoreFinished");
	}
}
