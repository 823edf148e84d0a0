// Stand-in for Unity IAP: the store initializes at once with the configured products (no prices)
// and answers every purchase unpaid, unless a test sets UnityPurchasing.StandInPays.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}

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

    public enum InitializationFailureReason
    {
    }

    public enum PurchaseFailureReason
    {
        ProductUnavailable,
        UserCancelled
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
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

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> idsByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                idsByStore[store] = id;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return idsByStore.GetEnumerator();
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata()
        {
            localizedPriceString = string.Empty;
            localizedDescription = string.Empty;
        }

        public string localizedPriceString { get; private set; }
        public string localizedDescription { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        internal ProductCollection(Product[] products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products; }
        }

        public Product WithID(string id)
        {
            foreach (Product product in products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> products = new List<ProductDefinition>();
        private readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();

        private ConfigurationBuilder()
        {
        }

        internal List<ProductDefinition> Products
        {
            get { return products; }
        }

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>()
        {
            object configuration = googlePlay;
            return configuration is T ? (T)configuration : default(T);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The product type and the store identifiers are dropped here, while Unity keeps both
            // on the product definition.
            products.Add(new ProductDefinition(id));
            return this;
        }

        private class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            public void SetPublicKey(string key)
            {
            }
        }
    }

    public static class UnityPurchasing
    {
        // Set only by tests: when true a purchase is paid and ProcessPurchase is called.
        public static bool StandInPays { get; set; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in builder.Products)
            {
                products.Add(new Product(definition));
            }
            Console.WriteLine("Purchasing: initialized with " + products.Count + " products");
            // OnInitialized is called before Initialize returns, while in Unity IAP the store
            // answers later and asynchronously.
            listener.OnInitialized(new StoreController(listener, products.ToArray()), new ExtensionProvider());
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public StoreController(IStoreListener listener, Product[] products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (product == null || !product.availableToPurchase)
                {
                    Console.WriteLine("Purchasing: product unavailable");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (StandInPays)
                {
                    Console.WriteLine("Purchasing: bought " + product.definition.id);
                    // The returned PurchaseProcessingResult is ignored here, while Unity uses it
                    // to decide whether the transaction is finished or still pending.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Console.WriteLine("Purchasing: " + product.definition.id + " not paid");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                }
            }
        }

        private class ExtensionProvider : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>()
            {
                object extension = this;
                return extension is T ? (T)extension : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                // Reports success at once with no store call, while Unity asks the App Store and
                // sends restored items to ProcessPurchase first.
                Console.WriteLine("Purchasing: transactions restored");
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
