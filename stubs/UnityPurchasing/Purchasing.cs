// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initializes and declines every payment unless a test set it to pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class ProductDefinition
	{
		public string id { get; }
		public ProductType type { get; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }

		public Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		public PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product(new ProductDefinition(id, type)));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		internal static bool paid;

		/// <summary>Test-facing: whether the store takes payments (false, the default: every purchase is declined).</summary>
		public static void SetTestPaid(bool value)
		{
			paid = value;
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			// This stub calls OnInitialized at once, inside Initialize, and never calls
			// OnInitializeFailed. Unity IAP finishes initializing asynchronously and can report a
			// failure.
			listener.OnInitialized(new StoreController(listener, builder.products), new Extensions());
		}

		private class Extensions : IExtensionProvider { }

		private class StoreController : IStoreController
		{
			private readonly IStoreListener listener;
			private readonly List<Product> products;

			public StoreController(IStoreListener listener, List<Product> products)
			{
				this.listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(string productId)
			{
				Product product = products.Find(p => p.definition.id == productId);
				if (!paid)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
				else
				{
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
			}
		}
	}
}
