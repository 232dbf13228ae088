// Stand-in for Unity IAP (UnityEngine.Purchasing): no store; a purchase answers unpaid unless a
// test's own call has set the stand-in to pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public enum ProductType {
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult {
		Complete,
		Pending
	}

	public enum PurchaseFailureReason {
		PaymentDeclined,
		ProductUnavailable
	}

	public class ProductDefinition {
		public string id;
		public ProductType type;
	}

	public class Product {
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public interface IExtensionProvider {
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController {
		void InitiatePurchase(string productId);
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance() {
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder {
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) {
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing {
		/// <summary>
		/// Stand-in only, and for tests only: whether the store pays.
		/// </summary>
		public static bool paysForTests;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			// Calls OnInitialized at once, inside Initialize, and passes null for extensions.
			// Unity IAP answers asynchronously, once the store has replied, and passes an
			// extension provider.
			listener.OnInitialized(new StoreController { listener = listener, products = builder.products }, null);
		}

		class StoreController : IStoreController {
			public IStoreListener listener;
			public List<Product> products;

			public void InitiatePurchase(string productId) {
				var product = products.Find(p => p.definition.id == productId);
				if (product == null) {
					listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId } }, PurchaseFailureReason.ProductUnavailable);
				} else if (paysForTests) {
					// The PurchaseProcessingResult returned here is ignored. Unity IAP keeps a
					// Pending purchase and delivers it again later.
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				} else {
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
