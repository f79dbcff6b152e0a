using System;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

public class UnityIap : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static UnityIap Instance;
    public                        bool             IsRequesting;
    public                        Action           OnBuyFailed;
    public                        Action           OnBuyCompleted;
    public                        Action<string>   OnPurchasingComplete;
    /// <summary>
    /// Static, so the store references outlive this object and Start skips initialising once they
    /// are set.
    /// </summary>
    private static                UnityEngine.Purchasing.IStoreController m_StoreController; // The Unity Purchasing system.
    private static                IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    private                       string             _curProductId;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            Debug.Log("Init Iap");
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        UnityIapKey.Soul.Concat(UnityIapKey.Sale).ToList().ForEach(i => builder.AddProduct(i.Key, ProductType.Consumable));
        // The empty weapon and armour keys only hold slots open; they are not products.
        UnityIapKey.Weapons.Concat(UnityIapKey.Armors).Where(i => i.Key != "").ToList()
            .ForEach(i => builder.AddProduct(i.Key, ProductType.NonConsumable));
        builder.AddProduct(UnityIapKey.RemoveAdsKey, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyConsumable(
        string id, Action onBuyCompleted = null, Action onBuyFailed = null)
    {
        // While a purchase is in flight, new requests do nothing and the pending callbacks stay as
        // they were.
        if (IsRequesting)
        {
            return;
        }

        // Kept until the store reports back. IsRequesting is cleared on purchase failure, after a
        // restore, or on failed initialisation.
        OnBuyCompleted = onBuyCompleted;
        OnBuyFailed = onBuyFailed;
        IsRequesting = true;
        BuyProductID(id);
    }

    public void BuyNonConsumable(
        string id, Action onBuyCompleted = null, Action onBuyFailed = null)
    {
        if (IsRequesting)
        {
            return;
        }

        OnBuyCompleted = onBuyCompleted;
        OnBuyFailed = onBuyFailed;
        IsRequesting = true;
        BuyProductID(id);
    }

    public void BuySubscription()
    {
    }

    private void BuyProductID(string productId)
    {
        // Remembered so the failure event can name the product.
        _curProductId = productId;
        // Logged before any checks, so it counts every click, including ones the store cannot
        // serve.
        FirebaseAnalytics.LogEvent("iap", "click_buy", productId);

        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            var product = m_StoreController.products.WithID(productId);
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(
                    string.Format("Purchasing product asychronously: '{0}'", product.definition.id)); // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                // The result arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log(
                    "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else // ... report the product look-up failure situation  
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Restores the transactions.
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Returns with IsRequesting left as it was.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => { Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore."); });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }

        // Cleared even when the platform has no restore, so a later buy is not blocked.
        IsRequesting = false;
    }


    /// <summary>
    /// Both references come from OnInitialized. If either is missing, the store cannot be used.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public string GetLocalPrice(string id)
    {
        // Before the store is ready, callers get an empty string instead of a price.
        if (m_StoreController != null)
        {
            return m_StoreController.products.WithID(id).metadata.localizedPriceString;
        }

        return string.Empty;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        IsRequesting = false;
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Complete tells Unity IAP the transaction is finished, so it is not delivered again on
        // the next launch.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        // The buy_failed event is logged only when a failure callback was supplied.
        if (OnBuyFailed != null)
        {
            OnBuyFailed.Invoke();
            FirebaseAnalytics.LogEvent("iap", "buy_failed", _curProductId);
        }

        // Freed on every failure so the next purchase can start.
        IsRequesting = false;
    }
}
