/*
 * Initialize creates the single instance once and registers the non-consumable product "no_ads"
 * with Unity IAP, which later calls OnInitialized to hand over the store controller. StartPurchase
 * needs that controller; until it arrives, a purchase fails at once through OnPurchaseFailed.
 * Subscribers learn of completed and failed purchases by product id.
 */
using System;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP's store listener for the game's one product, shared by every scene.
/// </summary>
public class PlatformIAPManager : IStoreListener {

	public static PlatformIAPManager Instance { get; private set; }
	public event Action<string> OnPurchaseCompleted;
	public event Action<string> OnPurchaseFailed;
	IStoreController _controller;

	public static void Initialize() {
		if (Instance == null) {
			Instance = new PlatformIAPManager();
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			builder.AddProduct("no_ads", ProductType.NonConsumable);
			UnityPurchasing.Initialize(Instance, builder);
		}
	}

	public void StartPurchase(string productId) {
		if (_controller == null) {
			Log.Warn("Store not ready, purchase failed");
			OnPurchaseFailed?.Invoke(productId);
		} else {
			_controller.InitiatePurchase(productId);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		_controller = controller;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		OnPurchaseCompleted?.Invoke(e.purchasedProduct.definition.id);
		// Complete tells Unity IAP that the purchase needs no further processing.
		return PurchaseProcessingResult.Complete;
	}

	void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		Log.Debug("Purchase of " + product.definition.id + " failed: " + reason);
		OnPurchaseFailed?.Invoke(product.definition.id);
	}
}
