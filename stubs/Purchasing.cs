// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the configured products and
// answers every purchase unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { }

    public interface IPurchasingModule
    {
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        public readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        public readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener);
            foreach (var d in builder.products)
            {
                // Every product gets the same fixed price string, whatever its id, whereas Unity
                // IAP fills localizedPriceString from the store.
                store.products.all.Add(new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = "$0.99" }, availableToPurchase = true });
            }
            // OnInitialized runs before Initialize returns, whereas Unity IAP reports the end of
            // initialization later and asynchronously.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The store behind UnityPurchasing: no money moves.</summary>
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener _listener;

        public StandInStore(IStoreListener listener) => _listener = listener;

        public ProductCollection products { get; } = new ProductCollection();

        public void InitiatePurchase(Product product) => _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);

        public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

        /// <summary>
        /// A restore always reports failure at once, whereas Unity IAP asks the store and sends
        /// restored purchases back through ProcessPurchase.
        /// </summary>
        public void RestoreTransactions(Action<bool> callback) => callback(false);
    }
}
