// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that initialises with the configured
// products and answers every purchase unpaid (OnPurchaseFailed). A paid purchase is delivered only by a test,
// calling the listener's ProcessPurchase with a PurchaseEventArgs it builds.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	// The store always initialises, so no reason is ever given.
	public enum InitializationFailureReason { }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }
		public Product(string id, ProductType type = ProductType.Consumable)
		{
			definition = new ProductDefinition(id, type);
			availableToPurchase = true;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class ProductCollection
	{
		List<Product> all;
		public ProductCollection(List<Product> all) { this.all = all; }
		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	// Purchaser names it only under a check for an Apple platform, which Application.platform (Android) never is.
	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public class StandardPurchasingModule
	{
		static StandardPurchasingModule module = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return module; }
	}

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<string> ids = builder.products.ConvertAll(p => p.definition.id + " (" + p.definition.type + ")");
			Debug.Log("Billing: initialised with " + string.Join(", ", ids));
			StoreController store = new StoreController(listener, builder.products);
			listener.OnInitialized(store, store);
		}
	}

	// The billing service: every purchase comes back unpaid.
	class StoreController : IStoreController, IExtensionProvider
	{
		IStoreListener listener;
		public ProductCollection products { get; private set; }

		public StoreController(IStoreListener listener, List<Product> all)
		{
			this.listener = listener;
			products = new ProductCollection(all);
		}

		public void InitiatePurchase(Product product)
		{
			Debug.Log("Billing: purchase of " + product.definition.id + " not paid (" + PurchaseFailureReason.PaymentDeclined + ")");
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		// The Google Play store has no extension the scripts reach.
		public T GetExtension<T>() { return default(T); }
	}
}

namespace UnityEngine.Purchasing.Security
{
	// Nothing here is called; a type is needed for the namespace to exist in the stand-in assembly.
	internal class ReceiptValidation { }
}
