// Stand-in for Unity IAP (UnityEngine.Purchasing): initializes with the products it is given; every purchase fails as unpaid unless a test sets StandardPurchasingModule.StandInPaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

	public class ProductDefinition
	{
		public string id { get; }
		public ProductType type { get; }
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		public PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		// The stand-in's billing answer: false (default) = the buyer doesn't pay. Only a test sets it.
		public static bool StandInPaid { get; set; }

		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly Dictionary<string, Product> m_products = new Dictionary<string, Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_products[id] = new Product(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new StoreController(listener, builder.m_products), new ExtensionProvider());
		}

		class ExtensionProvider : IExtensionProvider { }

		class StoreController : IStoreController
		{
			readonly IStoreListener m_listener;
			readonly Dictionary<string, Product> m_products;

			public StoreController(IStoreListener listener, Dictionary<string, Product> products) { m_listener = listener; m_products = products; }

			public void InitiatePurchase(string productId)
			{
				bool known = m_products.TryGetValue(productId, out Product product);
				System.Console.WriteLine($"billing: {productId} {(!known ? "unavailable" : StandardPurchasingModule.StandInPaid ? "paid" : "unpaid")}");
				if (!known)
				{
					m_listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable)), PurchaseFailureReason.ProductUnavailable);
				}
				else if (StandardPurchasingModule.StandInPaid)
				{
					m_listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
				{
					m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}
		}
	}
}
