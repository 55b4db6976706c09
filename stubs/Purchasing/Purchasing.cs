// Stand-in for the Unity IAP package's UnityEngine.Purchasing (no store here): UnityPurchasing.Initialize reports
// the builder's products at once; every purchase is answered unpaid (OnPurchaseFailed, PaymentDeclined). Only a
// test completes one, by calling ProcessPurchase(new PurchaseEventArgs(new Product(id))) itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }

	public enum PurchaseProcessingResult { Complete }

	public enum InitializationFailureReason { PurchasingUnavailable }

	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId => id;

		public ProductDefinition(string id) => this.id = id;
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		/// <summary>
		/// Always true in this stub, whereas in Unity IAP it depends on whether the store offers
		/// the product.
		/// </summary>
		public bool availableToPurchase => true;

		public Product(string id) => definition = new ProductDefinition(id);
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id) => all.Find(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		public PurchaseEventArgs(Product purchasedProduct) => this.purchasedProduct = purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = builder.products };
			listener.OnInitialized(store, store);
		}

		// The store: no purchase is paid, and it has no platform extensions.
		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);

			/// <summary>
			/// Any extension comes back as null here, including IAppleExtensions, which Unity IAP
			/// provides on Apple platforms.
			/// </summary>
			public T GetExtension<T>() => default;
		}
	}
}
