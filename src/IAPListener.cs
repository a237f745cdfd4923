/*
 * Bridges Unity Purchasing to IAPManager: Init registers every IAPSku item and starts store
 * initialization with this object as the listener, and the store's callbacks later set the
 * initialization flags and cache the controller. Until OnInitialized succeeds, the purchase, price
 * and ownership queries return nothing useful. PurchaseSku raises purchasingSku before starting a
 * purchase. ProcessPurchase and OnPurchaseFailed use that flag to decide whether an incoming
 * transaction answers a purchase (OnIAPPurchaseResult) or is a restored one (OnIAPRestored).
 * Receipts are checked with a lazily built CrossPlatformValidator, except when Platform.amazon is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;

// sample IAPDemo
class IAPListener : IStoreListener {
  // The Unity Purchasing system.
  private IStoreController controller;
  // The store-specific Purchasing subsystems.
  private IExtensionProvider extensions;

  // init flaga
  private bool initialized;

  // wynik init
  private bool initializedSuccess;

  // flaga
  private bool purchasingSku;

  // flaga
  private bool restoringTransactions;

  // walidator receipt
  private CrossPlatformValidator validator;

  // init IAP dla aktualnie dostępnych stacking items
  public void Init() {
    // Every product is registered before UnityPurchasing.Initialize is called, because the store
    // only knows the products in the builder at that point.
    var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

    IAPSkuItem[] fixedSku = IAPSku.GetAllItems();

    for (int i = 0; i < fixedSku.Length; ++i) {
      AddSku(builder, fixedSku[i].sku, fixedSku[i].consumable);
    }
    IAPManager.Log("IAP: Listener Init, added items count " + fixedSku.Length);

    // Initialization is asynchronous: OnInitialized or OnInitializeFailed is called later, and
    // IsInitialized stays false until then.
    UnityPurchasing.Initialize(this, builder);
  }

  protected void AddSku(ConfigurationBuilder builder, string sku, bool consumable) {
    builder.AddProduct(sku, consumable ? ProductType.Consumable : ProductType.NonConsumable);
  }

  public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
    IAPManager.Log("IAP: Listener OnInitialized");

    this.controller = controller;
    this.extensions = extensions;

    // fix warning
    extensions = this.extensions;

    // Both flags are set, so IsInitialized reports that initialization finished and
    // IsInitializedSuccess reports that it worked.
    initialized = true;
    initializedSuccess = true;
  }

  public void OnInitializeFailed(InitializationFailureReason error) {
    IAPManager.Log("IAP: Listener OnInitializeFailed " + error);

    // Initialization counts as finished even on failure, so callers polling IsInitialized stop
    // waiting; IsInitializedSuccess stays false.
    initialized = true;
    initializedSuccess = false;
  }

  public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
    // ustawiamy na „ok” dla urządzeń które nie wspierają walidacji
    bool valid = true;

    IAPManager.Log("IAP: Listener ProcessPurchase " + e.purchasedProduct.definition.id);

    // With Platform.amazon set, no receipt check runs and valid keeps its default of true.
    if (!Platform.amazon) {
      try {
        // From here the purchase is valid only if some receipt matches the product; a thrown
        // IAPSecurityException leaves it false.
        valid = false; // do walidacji

        // If the validator doesn't have the needed secret your data, the
        // constructor will throw an exception.
        if (validator == null) {
          // Built once and cached for later purchases, so the tangle data is read on the first
          // validated purchase only.
          validator = new CrossPlatformValidator(
            GooglePlayTangle.Data(),
            AppleTangle.Data(),
            UnityChannelTangle.Data(),
            Application.identifier // bundle id aplikacji
          );
        }
        var result = validator.Validate(e.purchasedProduct.receipt);

        // For informational purposes, we list the receipt(s)
        IAPManager.Log("IAP:  Receipt is valid. Contents:");
        foreach (IPurchaseReceipt productReceipt in result) {
          IAPManager.Log("IAP:  productReceipt.productID " + productReceipt.productID);
          IAPManager.Log("IAP:  productReceipt.purchaseDate " + productReceipt.purchaseDate.ToString());
          IAPManager.Log("IAP:  productReceipt.transactionID " + productReceipt.transactionID);

          GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
          if (null != google) {
            IAPManager.Log("IAP:  google.purchaseState " + google.purchaseState.ToString());
            // Only whether a token exists is logged, never the token itself.
            IAPManager.Log("IAP:  google.purchaseToken " + (string.IsNullOrEmpty(google.purchaseToken) ? string.Empty : "[hidden]"));
          }

          UnityChannelReceipt unityChannel = productReceipt as UnityChannelReceipt;
          if (null != unityChannel) {
            IAPManager.Log("IAP:  unityChannel.productID " + unityChannel.productID);
            IAPManager.Log("IAP:  unityChannel.purchaseDate " + unityChannel.purchaseDate.ToString());
            IAPManager.Log("IAP:  unityChannel.transactionID " + unityChannel.transactionID);
          }

          AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
          if (null != apple) {
            IAPManager.Log("IAP:  apple.originalTransactionIdentifier " + apple.originalTransactionIdentifier);
            IAPManager.Log("IAP:  apple.subscriptionExpirationDate " + apple.subscriptionExpirationDate.ToString());
            IAPManager.Log("IAP:  apple.cancellationDate " + apple.cancellationDate.ToString());
            IAPManager.Log("IAP:  apple.quantity " + apple.quantity.ToString());
          }

          // For improved security, consider comparing the signed
          // IPurchaseReceipt.productId, IPurchaseReceipt.transactionID, and other data
          // embedded in the signed receipt objects to the data which the game is using
          // to make this purchase.
          if (productReceipt.productID == e.purchasedProduct.definition.id ||
              productReceipt.productID == "osx_" + e.purchasedProduct.definition.id) { // macOS workaround
            // A match on any receipt is enough; for product id "gems" both "gems" and "osx_gems"
            // count.
            valid = true;
          }
        }
      } catch (IAPSecurityException ex) {
        IAPManager.Log("IAP:  Invalid receipt, not unlocking content ex=" + ex.ToString());
        valid = false;
      }
    }

    // When no purchase started through PurchaseSku is pending, the transaction is handled as a
    // restore, and only valid ones reach IAPManager.
    if (restoringTransactions || !purchasingSku) {
      if (valid && IAPManager.Instance()) {
        // restore purchase
        IAPManager.Instance().OnIAPRestored(e.purchasedProduct.definition.id, true);
      }
    } else {
      // init purchase
      purchasingSku = false;
      // The purchase result is reported even when invalid, so IAPManager gets a false result
      // instead of waiting.
      if (IAPManager.Instance()) {
        IAPManager.Instance().OnIAPPurchaseResult(e.purchasedProduct.definition.id, valid);
      }
    }

    // Complete is returned for valid and invalid receipts alike, so the store does not deliver
    // this transaction again.
    return PurchaseProcessingResult.Complete;
  }

  // iOS/Mac-specific
  private void OnDeferred(Product item) {
    IAPManager.Log("IAP: Listener Purchase deferred: " + item.definition.id);

    // tymczasowo bez statusu głównego
    if (IAPManager.Instance()) {
      // A deferred purchase is reported to IAPManager as a success.
      IAPManager.Instance().OnIAPPurchaseResult(item.definition.id, true);
    }
  }

  public void OnPurchaseFailed(Product i, PurchaseFailureReason p) {
    IAPManager.Log("IAP: Listener OnPurchaseFailed " + i.definition.id + " " + p);

    // A failure is only reported when it answers a purchase started here, and the flag is cleared
    // so later transactions go to the restore path.
    if (purchasingSku) {
      purchasingSku = false;
      if (IAPManager.Instance()) {
        IAPManager.Instance().OnIAPPurchaseResult(i.definition.id, false);
      }
    }
  }

  // central getter

  public bool IsInitialized() {
    return initialized;
  }

  public bool IsInitializedSuccess() {
    return initializedSuccess;
  }

  // IAPManager

  public void PurchaseSku(string sku) {
    // Requests made before successful initialization are dropped with no callback to IAPManager.
    if (!initializedSuccess || controller == null) {
      return;
    }
    // Set before InitiatePurchase so the resulting ProcessPurchase or OnPurchaseFailed call is
    // treated as an answer to this purchase.
    purchasingSku = true;

    controller.InitiatePurchase(sku);
  }

  // IAPManager

  public string GetRealPrice(string sku) {
    if (!IsInitializedSuccess()) {
      IAPManager.Log("IAP: Listener GetRealPrice " + sku + " -> !IsInitializedSuccess");
      return string.Empty;
    }

    // Linear search by product id; an unknown sku gives an empty string, the same as an
    // uninitialized store.
    foreach (var item in controller.products.all) {
      if (sku == item.definition.id) {
        IAPManager.Log("IAP: Listener GetRealPrice " + sku + " -> item=" + item.metadata.localizedPriceString);
        return item.metadata.localizedPriceString; // localizedPriceString / isoCurrencyCode
      }
    }
    IAPManager.Log("IAP: Listener GetRealPrice " + sku + " -> not found");
    return string.Empty;
  }

  // IAPManager

  public string[] GetOwnedNonConsumables() {
    if (!IsInitializedSuccess()) {
      IAPManager.Log("IAP: Listener GetOwnedProducts -> !IsInitializedSuccess");
      return new string[] { };
    }

    var list = new List<string>();

    string debugListStr = string.Empty;

    foreach (var item in controller.products.all) {
      // A non-consumable counts as owned when the store reports a non-empty transaction id for it.
      if (item.definition.type == ProductType.NonConsumable &&
          item.transactionID != null &&
          item.transactionID.Length > 0) {
        debugListStr += " " + item.definition.id;
        list.Add(item.definition.id);
      }
    }

    IAPManager.Log("IAP: GetOwnedNonConsumables " + list.Count + " items: " + debugListStr);

    // The result holds only ids of products registered in Init.
    return list.ToArray();
  }

  // IAPManager

  public void RestorePurchases() {
    IAPManager.Log("IAP: Listener RestorePurchases");

    if (restoringTransactions) {
      return;
    }
  }

  private void OnTransactionsRestored(bool success) {
    IAPManager.Log("IAP: Listener OnTransactionsRestored " + success);

    // The finish notice is sent only when a restore was marked as running, and the flag is cleared
    // first.
    if (restoringTransactions) {
      restoringTransactions = false;
      if (IAPManager.Instance()) {
        IAPManager.Instance().OnIAPRestoreFinished();
      }
    }
  }
}
