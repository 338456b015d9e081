/*
 * Registers the two non-consumable products with the purchasing service on Awake and keeps the
 * store controller it is handed once initialization succeeds. BuyProduct starts a purchase through
 * that controller. The service then calls ProcessPurchase, which saves the unlock in PlayerPrefs
 * and sets the matching GameManager flags, or OnPurchaseFailed, which only logs.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sits beside the SceneManager and sells the two in-app products: removing ads and unlocking all levels.
/// </summary>
public class PurchaseListener : MonoBehaviour, IStoreListener
{
	private const string removeAdsProduct = "remove_ads";
	private const string unlockAllProduct = "unlock_all";
	private IStoreController storeController;

	void Awake()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(removeAdsProduct, ProductType.NonConsumable);
		builder.AddProduct(unlockAllProduct, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyProduct(bool removeAds)
	{
		// Before OnInitialized has run, or after initialization failed, the request is dropped
		// with no message.
		if (storeController != null)
		{
			storeController.InitiatePurchase(removeAds ? removeAdsProduct : unlockAllProduct);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Store unavailable: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (args.purchasedProduct.definition.id == removeAdsProduct)
		{
			PlayerPrefs.SetInt("rad", 1);
			GameManager.showAd = false;
		}
		else if (args.purchasedProduct.definition.id == unlockAllProduct)
		{
			PlayerPrefs.SetInt("UnlockAll", 1);
			GameManager.unlockAll = true;
			GameManager.UnlockAllPurchased();
		}
		// An id that matches neither product changes nothing but is still reported Complete.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchase of " + product.definition.id + " failed: " + reason);
	}
}
