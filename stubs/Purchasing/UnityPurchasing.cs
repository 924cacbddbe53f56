// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: no product has a receipt and a purchase
// answers unpaid, unless a test's own call to StandInStore.ApproveNextPurchase lets the next one through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension
	{
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore
	{
		public const string Name = "AppleAppStore";
	}

	/// <summary>A product's ids in each store.</summary>
	public class IDs : IEnumerable
	{
		Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, string store)
		{
			ids[store] = id;
		}

		public IEnumerator GetEnumerator()
		{
			return ids.GetEnumerator();
		}
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// The store ids are ignored in this stub; Unity IAP maps them to each store's own product
		/// id.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public bool hasReceipt { get; internal set; }

		public bool availableToPurchase
		{
			// This stub always answers true, while Unity IAP reports what the store itself
			// returns.
			get { return true; }
		}
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public static class UnityPurchasing
	{
		/// <summary>Initialises at once with the products the builder holds.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore store = new StandInStore(listener);
			store.products.all = builder.products.Select(d => new Product { definition = d }).ToList();
			// The listener is called at once, inside Initialize; Unity IAP reports the result
			// later, asynchronously.
			listener.OnInitialized(store, store);
		}
	}

	public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		static bool approveNext;
		IStoreListener listener;

		internal StandInStore(IStoreListener listener)
		{
			this.listener = listener;
		}

		/// <summary>For a test only: the next purchase goes through and ProcessPurchase runs.</summary>
		public static void ApproveNextPurchase()
		{
			approveNext = true;
		}

		internal static void Reset()
		{
			approveNext = false;
		}

		public ProductCollection products { get; } = new ProductCollection();

		public void InitiatePurchase(Product product)
		{
			if (!approveNext)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			approveNext = false;
			if (product.definition.type == ProductType.NonConsumable)
			{
				product.hasReceipt = true;
			}
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			return (T)(object)this;
		}

		/// <summary>Nothing was bought on this store before, so there is nothing to restore.</summary>
		public void RestoreTransactions(Action<bool> callback)
		{
			// The callback runs at once with success, and no ProcessPurchase follows.
			callback(true);
		}
	}
}
