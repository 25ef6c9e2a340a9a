/*
 * Wraps Unity IAP around a single consumable product. Awake starts initialization, and
 * OnInitialized stores the controller and extension provider in static fields, so they outlive
 * this component across scene loads. The buy and restore calls check IsInitialized before touching
 * them. A completed purchase of the consumable arrives in ProcessPurchase, which writes the
 * "Purchsed" pref as 11. MainMenu reads that value to unlock the settings sliders and stop ads.
 * _instance points at the most recently awakened component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAP_Manager : MonoBehaviour, IStoreListener
{
    public static List<int> Purchased_Items_list = new List<int>();
    public static IAP_Manager _instance;

    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Only element 0 is registered with the builder and matched in ProcessPurchase.
    /// </summary>
    public static string[] kProductIDConsumable = { "sum_kids_math_sku_your" };
    /// <summary>
    /// Neither this id nor kProductIDSubscription is added to the builder in InitializePurchasing.
    /// </summary>
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    public static int currentIndex = 0;
    // Start is called before the first frame update
    void Start()
    {

    }

    void Awake()
    {
        // The static controller stays null until OnInitialized runs, so a copy awakened after the
        // store is ready skips re-initialization.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        _instance = this;
    }

    public bool isAlreadyPurchase(string id)
    {
		// Requires OnInitialized to have run and the id to be registered, because the controller
		// and the product lookup are used without checks; hasReceipt reports whether the store
		// holds a receipt for the product.
		bool purchase = m_StoreController.products.WithID(id).hasReceipt;
		Debug.Log(id + " is purchased : " + purchase.ToString());
		return purchase;
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The builder registers only the consumable, so the store knows only this product.
        builder.AddProduct(kProductIDConsumable[0], ProductType.Consumable);

        // Initialization is asynchronous, and its result comes back to this listener through
        // OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable()
    {
        BuyProductID(kProductIDConsumable[0]);
    }

    public void BuyNonConsumable()
    {
        BuyProductID(kProductIDNonConsumable);
    }

    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }


    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            
            // A missing product or one the store marks unavailable is only logged, and no purchase
            // starts.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The purchase runs asynchronously and finishes in ProcessPurchase on success or
                // OnPurchaseFailed otherwise.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restoring runs only on iOS and macOS players, and other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs whether the restore ran, and restored transactions themselves
            // arrive through ProcessPurchase.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");

            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    #region IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // These two assignments are what make IsInitialized return true.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // An ordinal match on the consumable id is the only case that records the unlock, and any
        // other product is completed without saving anything.
        if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable[0], System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Debug.Log(string.Concat("Purchase completed o fproduct =", currentIndex));

            SaveToprefs();
        }

        // Returning Complete tells the store the transaction is finished, so it is not delivered
        // again.
        return PurchaseProcessingResult.Complete;

    }
    public void SaveToprefs()
    {
        // The value 11 is the unlock marker that MainMenu.Start and enabledSettings compare
        // against, and writing it again is harmless.
        PlayerPrefs.SetInt("Purchsed", 11);
        PlayerPrefs.Save();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format(@"OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    #endregion
}
