/*
 * Describes one shop product: its store id, whether it is consumable, a fallback price, a material
 * path, a shop category, a callback that takes the item, and one custom int or object value. The
 * two constructors differ only in which custom value they fill in.
 */
using System;

/// One item of the IAPSku catalogue.
public class IAPSkuItem {
	public string sku;
	public bool consumable;
	/// The catalogue's price, shown when the store gives none.
	public string price;
	public string materialPath;
	public IAPShopWindow.eCategory category;
	public Action<IAPSkuItem> purchaseItemCallback;
	public int customValInt;
	public object customValObj;

	public IAPSkuItem(string sku, bool consumable, string price, string materialPath, IAPShopWindow.eCategory category, Action<IAPSkuItem> purchaseItemCallback, int customValInt) {
		this.sku = sku;
		this.consumable = consumable;
		this.price = price;
		this.materialPath = materialPath;
		this.category = category;
		this.purchaseItemCallback = purchaseItemCallback;
		this.customValInt = customValInt;
	}

	/// <summary>
	/// Chains to the int constructor with 0, so an item built with an object always has
	/// customValInt 0. A null custom argument picks this overload, since int cannot be null.
	/// </summary>
	public IAPSkuItem(string sku, bool consumable, string price, string materialPath, IAPShopWindow.eCategory category, Action<IAPSkuItem> purchaseItemCallback, object customValObj)
		: this(sku, consumable, price, materialPath, category, purchaseItemCallback, 0) {
		this.customValObj = customValObj;
	}
}
