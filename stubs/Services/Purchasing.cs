// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that initialises with the configured
// products and answers every purchase unpaid (OnPurchaseFailed). A paid purchase is delivered only by a test,
// calling the listener's ProcessPurchase with a PurchaseEventArgs it builds.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable }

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

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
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
	class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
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

		public T GetExtension<T>() where T : IStoreExtension { return this is T ext ? ext : default(T); }

		public void RestoreTransactions(Action<bool> callback)
		{
			Debug.Log("Billing: no paid purchases to restore");
			callback(true);
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	// Nothing here is called; a type is needed for the namespace to exist in the stand-in assembly.
	internal class ReceiptValidation { }
}
