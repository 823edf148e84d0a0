using UnityEngine;
using System.Collections.Generic;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using MySystem;
//Place the script in a GameObject in your first scene
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager myScript;

    //GooglePlay Products
    public static string ProductIDConsumable = "consumable";
    public static string ProductIDNonConsumable = "nonconsumable";
    public static string ProductIDSubscription = "subscription";

    //Apple
    private static string ProductNameAppleSubscription = "com.unity3d.subscription.new";
    ////Google
    private static string ProductNameGooglePlaySubscription = "com.unity3d.subscription.original";


    // Unity IAP objects
    private IStoreController controller;
    private IExtensionProvider extensions;
    private Product[] MyProducts;

    protected internal Dictionary<string, Product> MyProductsDict = new Dictionary<string, Product>();
    private string _tempstring;

    public void Awake()
    {
        myScript = this;
    }

    public void Start()
    {
        // Invoke finds the method by this exact string after 4 seconds, so renaming the method
        // breaks it without a compile error. Until OnInitialized arrives, buys log "Not
        // initialized" and prices read "Buy".
        Invoke("IntializeIAP", 4f);
    }

    private void IntializeIAP()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            MyDebug.Log("IAP : Not Intializing at 1st Time");
            return;
        }
        
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // MyAdsManager.myScript must be awake by the time this runs.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(MyAdsManager.myScript.IAPPublicKey);

        // Every configured product is registered under its own id for Google Play only;
        // Is_Consumable picks consumable or non-consumable, so no subscription type is added here.
        for (int i = 0; i < MyAdsManager.myScript.MyIAPProductIds.Length; i++)
        {
            if (MyAdsManager.myScript.MyIAPProductIds[i].Is_Consumable)
            {
                {
                    builder.AddProduct(MyAdsManager.myScript.MyIAPProductIds[i].MyProductId, ProductType.Consumable, new IDs
                    {
                        { MyAdsManager.myScript.MyIAPProductIds[i].MyProductId, GooglePlay.Name },
                    });
                }
            }
            else
            {
                {
                    builder.AddProduct(MyAdsManager.myScript.MyIAPProductIds[i].MyProductId, ProductType.NonConsumable, new IDs
                    {
                        { MyAdsManager.myScript.MyIAPProductIds[i].MyProductId, GooglePlay.Name },
                    });
                }
            }
        }

        // Kick off the remainder of the set-up with an asynchrous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
        MyDebug.Log("IAP : Intializing at 1st Time"); 
    }

    /// <summary>
    /// Both references are set together in OnInitialized, so either being null means the store is
    /// not ready.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return controller != null && extensions != null;
    }
    
    //==================================================================//
    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(ProductIDConsumable);
    }
    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(ProductIDNonConsumable);
    }
    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(ProductIDSubscription);
    }

    public void BuyProductID(int index)
    {
        // index must lie within MyIAPProductIds, or the array access throws.
        BuyProductID(MyAdsManager.myScript.MyIAPProductIds[index].MyProductId);
    }
    
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an id not registered in IntializeIAP.
            Product product = controller.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                MyDebug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                controller.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                MyDebug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            MyDebug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    
    
    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            MyDebug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            MyDebug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = extensions.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                MyDebug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            MyDebug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    //==================================================================//

    #region IStoreListener
    
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        MyDebug.Log("Initialized : PRODUCTS : " + controller.products.all.Length);

        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        this.controller = controller;
        // Store specific subsystem, for accessing device-specific store features.
        this.extensions = extensions;

        ProductCollection products = controller.products;

        MyProducts = products.all;

        // Each product is indexed by id and its localized price saved to PlayerPrefs under that
        // same id. Dictionary.Add throws on an id already present, so this depends on
        // initialization completing only once.
        for (int i = 0; i < MyProducts.Length; i++)
        {
            MyProductsDict.Add(MyProducts[i].definition.id, MyProducts[i]);
            PlayerPrefs.SetString(MyProducts[i].definition.id, MyProducts[i].metadata.localizedPriceString);
        }

    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The reward is granted before Complete is returned; Complete tells Unity IAP the
        // transaction is finished and need not be delivered again.
        PurchaseSucceded(e.purchasedProduct);

        //A product has been purchased by this user.
        Product canceledProduct = e.purchasedProduct;
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(canceledProduct.definition.id, canceledProduct.metadata.localizedDescription);
        return PurchaseProcessingResult.Complete;
    }

    void PurchaseSucceded(Product purchase)
    {
        MyAdsManager.myScript.IAPPurchaseSuccess(purchase.definition.id);
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
    }


    #endregion
    /// <summary>
    /// Returns the store's localized price, or "Buy" whenever none is available.
    /// </summary>
    public string GetPrice(string _id)
    {
        if (IsInitialized())
        {
            // _id must be a configured product, since WithID returns null for an unknown one. An
            // empty price string falls back to "Buy".
            _tempstring = controller.products.WithID(_id).metadata.localizedPriceString;
            if (string.IsNullOrEmpty(_tempstring))
            {
                return "Buy";

            }
            else
            {

                return _tempstring;
            }
        }
        else
        {
            return "Buy";
        }
    }
}
