// Stand-in for the store's billing API (Unity IAP): there is no store here. It answers at the start of the next frame.
// Initialisation gives the listener the products it was configured with; every purchase is answered as failed (unpaid)
// unless the host (a test's own call) sets HostAnswerPaid; the receipt validator refuses every receipt, as it holds no key.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider { }

	public class StandardPurchasingModule : IPurchasingModule {
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
		/// <summary>
		/// The modules passed in are ignored here, whereas in Unity IAP the module chosen decides
		/// which store serves the products.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			definitions.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public class ProductDefinition {
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class ProductMetadata {
		public string localizedPriceString { get; internal set; } = string.Empty;
	}

	public class Product {
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; } = new ProductMetadata();
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class ProductCollection {
		public Product[] all { get; internal set; }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; internal set; }
	}

	public static class UnityPurchasing {
		// The host's: whether the store answers a purchase as paid, and whether initialisation fails.
		public static bool HostAnswerPaid;
		public static bool HostInitializationFails;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			EngineLoop.nextFrame.Add(() => Answer(listener, builder));
		}

		static void Answer(IStoreListener listener, ConfigurationBuilder builder) {
			if (HostInitializationFails) { listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable); return; }
			List<Product> products = new List<Product>();
			// Each product's metadata keeps an empty localizedPriceString, whereas a real store
			// fills in its own localized price.
			foreach (ProductDefinition d in builder.definitions) products.Add(new Product { definition = d });
			listener.OnInitialized(new StoreController(listener, products.ToArray()), new ExtensionProvider());
		}

		class ExtensionProvider : IExtensionProvider { }

		class StoreController : IStoreController {
			readonly IStoreListener listener;
			int transactions;
			public ProductCollection products { get; private set; }

			public StoreController(IStoreListener listener, Product[] all) { this.listener = listener; products = new ProductCollection { all = all }; }

			public void InitiatePurchase(string productId) {
				EngineLoop.nextFrame.Add(() => Answer(productId));
			}

			void Answer(string productId) {
				Product p = Array.Find(products.all, x => x.definition.id == productId);
				if (p == null) { listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId } }, PurchaseFailureReason.ProductUnavailable); return; }
				if (!HostAnswerPaid) { listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined); return; }
				// Transaction ids count per controller as T1, T2 and so on, so a new
				// initialisation starts again at T1, unlike the store's own unique ids.
				p.transactionID = "T" + (++transactions);
				p.receipt = "{\"Store\":\"none\",\"TransactionID\":\"" + p.transactionID + "\",\"Payload\":\"\"}";
				// The returned Complete or Pending is ignored here, and the controller has no
				// ConfirmPendingPurchase; in Unity IAP a Pending result keeps the transaction open
				// until it is confirmed.
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
			}
		}
	}
}

namespace UnityEngine.Purchasing.Extension {
	public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing.Security {
	public interface IPurchaseReceipt {
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public enum GooglePurchaseState { Purchased, Cancelled, Refunded }

	public class GooglePlayReceipt : IPurchaseReceipt {
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
		public GooglePurchaseState purchaseState { get; internal set; }
		public string purchaseToken { get; internal set; }
	}

	public class UnityChannelReceipt : IPurchaseReceipt {
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class AppleInAppPurchaseReceipt : IPurchaseReceipt {
		public string productID { get; internal set; }
		public DateTime purchaseDate { get; internal set; }
		public string transactionID { get; internal set; }
		public string originalTransactionIdentifier { get; internal set; }
		public DateTime subscriptionExpirationDate { get; internal set; }
		public DateTime cancellationDate { get; internal set; }
		public int quantity { get; internal set; }
	}

	public class IAPSecurityException : Exception {
		public IAPSecurityException(string message) : base(message) { }
	}

	// Holds no key, so no receipt can be checked: every receipt is refused.
	public class CrossPlatformValidator {
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, byte[] unityChannelPublicKey, string appBundleId) { }
		public IPurchaseReceipt[] Validate(string unityIAPReceipt) { throw new IAPSecurityException("No key to validate the receipt with"); }
	}

	// Stand-ins for the generated key classes: they hold no key.
	public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
	public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }
	public static class UnityChannelTangle { public static byte[] Data() { return new byte[0]; } }
}
