// Stand-in for the store SDK (UnityEngine.Purchasing, the listener-based API), written from the
// game's calls. There is no store and nothing is paid: initializing hands the listener a
// controller with the products it was given, none has a receipt, and a purchase fails. Only a
// test's own call (UnityPurchasing.TestMarkBought) makes a product bought: it then has a receipt
// and buying it reaches ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable
    }

    /// <summary>The stand-in never fails to initialize, so no reason is ever given.</summary>
    public enum InitializationFailureReason { }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// <summary>A product's id in each store, filled with a collection initializer.</summary>
    public class IDs : IEnumerable
    {
        private readonly List<(string id, string store)> ids = new List<(string, string)>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) ids.Add((id, store));
        }

        public IEnumerator GetEnumerator() => ids.GetEnumerator();
    }

    public class ProductDefinition
    {
        public string id { get; }

        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public bool availableToPurchase => true;
        public bool hasReceipt => UnityPurchasing.bought.Contains(definition.id);

        internal Product(string id) { definition = new ProductDefinition(id); }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            productIds.Add(id);
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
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

    public static class UnityPurchasing
    {
        internal static readonly HashSet<string> bought = new HashSet<string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            foreach (string id in builder.productIds) store.products.all.Add(new Product(id));
            listener.OnInitialized(store, store);
        }

        /// <summary>The stand-in's own, for tests only: the product counts as bought from now on.</summary>
        public static void TestMarkBought(string productId) => bought.Add(productId);

        internal static void ResetState() => bought.Clear();

        /// <summary>The controller and the extensions handed to the listener.</summary>
        private sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public ProductCollection products { get; } = new ProductCollection();

            public Store(IStoreListener listener) { this.listener = listener; }

            public void InitiatePurchase(Product product)
            {
                if (product.hasReceipt) listener.ProcessPurchase(new PurchaseEventArgs(product));
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            }

            public T GetExtension<T>() => this is T extension ? extension : default;

            /// <summary>Hands the bought products to the listener again, then reports the restore done.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                foreach (Product p in products.all)
                    if (p.hasReceipt) listener.ProcessPurchase(new PurchaseEventArgs(p));
                callback?.Invoke(true);
            }
        }
    }
}
