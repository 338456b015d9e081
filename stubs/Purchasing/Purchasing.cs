// Stand-in for the engine's in-app purchasing service (UnityEngine.Purchasing): the store initializes at once and
// every purchase fails as unpaid. Only a test's own call to UnityPurchasing.SetPaidForTests makes purchases succeed.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IPurchasingModule { }
	public interface IExtensionProvider { }

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> products = new List<string>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		internal static bool paid;

		/// <summary>The stand-in's own, for tests only: whether the next purchases are paid.</summary>
		public static void SetPaidForTests(bool value) => paid = value;

		/// <summary>
		/// Calls OnInitialized at once, inside this call, with a null extension provider; in Unity
		/// IAP, initialization completes later and passes a real IExtensionProvider.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) => listener.OnInitialized(new Store(listener, builder), null);

		class Store : IStoreController
		{
			readonly IStoreListener listener;
			readonly ConfigurationBuilder builder;

			public Store(IStoreListener listener, ConfigurationBuilder builder) { this.listener = listener; this.builder = builder; }

			public void InitiatePurchase(string productId)
			{
				Product product = new Product { definition = new ProductDefinition { id = productId } };
				// The result of ProcessPurchase is ignored here; in Unity IAP, a Pending result
				// keeps the purchase open until it is confirmed.
				if (paid && builder.products.Contains(productId)) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
