// Stand-in for Unity IAP, the billing service (UnityEngine.Purchasing): it initialises with the builder's
// products (title from the id, no description or price) and answers every purchase unpaid; only a
// test's own call to AprovarProximaCompra makes the next one pay. Restoring restores nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (string productId);
	}

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions (Action<bool> callback);
	}
	public interface IExtensionProvider
	{
		T GetExtension<T> () where T : IStoreExtension;
	}

	public class ProductDefinition { public string id; public ProductType type; }
	public class ProductMetadata { public string localizedTitle, localizedDescription = "", localizedPriceString = ""; }
	public class Product { public ProductDefinition definition; public ProductMetadata metadata; }
	public class ProductCollection { public Product[] all; }
	public class PurchaseEventArgs { public Product purchasedProduct; }

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class WindowsStore { public const string Name = "WinRT"; }

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		Dictionary<string, string> porLoja = new Dictionary<string, string> ();
		public void Add (string id, string store) { porLoja [store] = id; }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator () { return porLoja.GetEnumerator (); }
		IEnumerator IEnumerable.GetEnumerator () { return GetEnumerator (); }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance () { return new StandardPurchasingModule (); }
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> produtos = new List<ProductDefinition> ();
		public static ConfigurationBuilder Instance (StandardPurchasingModule first) { return new ConfigurationBuilder (); }
		public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs)
		{
			produtos.Add (new ProductDefinition { id = id, type = type });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool proximaPaga;

		/// <summary>So um teste chama: a proxima compra e paga.</summary>
		public static void AprovarProximaCompra () { proximaPaga = true; }

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Loja loja = new Loja { ouvinte = listener };
			loja.products = new ProductCollection {
				all = builder.produtos.Select (d => new Product { definition = d, metadata = new ProductMetadata { localizedTitle = d.id } }).ToArray ()
			};
			listener.OnInitialized (loja, loja);
		}

		class Loja : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener ouvinte;
			public ProductCollection products { get; set; }

			public void InitiatePurchase (string productId)
			{
				Product p = products.all.First (x => x.definition.id == productId);
				bool paga = proximaPaga;
				proximaPaga = false;
				Console.WriteLine ("purchase: " + productId + " asked, " + (paga ? "paid" : PurchaseFailureReason.PaymentDeclined.ToString ()));
				if (paga) ouvinte.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = p });
				else ouvinte.OnPurchaseFailed (p, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T> () where T : IStoreExtension { return (T)(object)this; }

			public void RestoreTransactions (Action<bool> callback)
			{
				Console.WriteLine ("purchase: restore asked, nothing to restore");
				callback (true);
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	// Nada daqui e chamado; o namespace existe porque LojaManager o usa.
	internal static class Vazio { }
}
