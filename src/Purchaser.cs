/*
 * Sells twelve consumable coin and gem packs through Unity IAP and credits them to PlayerPrefs.
 * One persistent instance registers the product IDs and starts store initialization. The store
 * then calls OnInitialized, which keeps the controller and extensions in static fields that buying
 * and restoring check first. Button handlers pass a product ID to BuyProductID. The store reports
 * the outcome through ProcessPurchase, which adds the pack amount to "Money" or "Gems", or through
 * OnPurchaseFailed, which only logs.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
    // product list iap
    public static String PRODUCT_5000_COINS = "rising_5000coins.";  
    public static String PRODUCT_12000_COINS = "rising_12000coins.";  
    public static String PRODUCT_30000_COINS = "rising_30000coins.";  
    public static String PRODUCT_70000_COINS = "rising_70000coins.";  
    public static String PRODUCT_150000_COINS = "rising_150000coins.";    
    public static String PRODUCT_400000_COINS = "rising_400000coins.";
    /// <summary>
    /// Gem packs are credited to "Gems", while the coin packs above go to "Money".
    /// </summary>
    public static String PRODUCT_50_GEMS = "rising_50gems.";
    public static String PRODUCT_150_GEMS = "rising_150gems.";
    public static String PRODUCT_400_GEMS = "rising_400gems.";
    public static String PRODUCT_1000_GEMS = "rising_1000gems.";
    public static String PRODUCT_2200_GEMS = "rising_2200gems.";
    public static String PRODUCT_5500_GEMS = "rising_5500gems.";



    /// <summary>
    /// Set to the first instance in Awake; any later copy destroys itself there, so only one store
    /// listener survives scene changes.
    /// </summary>
    public static Purchaser Instance;

    /// <summary>
    /// Static, so the store handle outlives scene loads and is shared by any instance. It stays
    /// null until OnInitialized runs, and Start checks it to decide whether to initialize.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if(Instance != this)
        {
            Destroy(this.gameObject);
        }
    }
    void Start()
    {
        // Skips a second store initialization when an earlier instance already received the
        // controller.
        if (m_StoreController == null)
        {
            this.InitializePurchasing();
        }

        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void InitializePurchasing()
    {
        // Returns early once both store handles are set, so repeated calls do not register the
        // products again.
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Consumable means each pack can be bought repeatedly and is credited once per
        // transaction.
        builder.AddProduct(PRODUCT_5000_COINS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_12000_COINS, ProductType.Consumable);
        
        builder.AddProduct(PRODUCT_30000_COINS, ProductType.Consumable);
        
        builder.AddProduct(PRODUCT_70000_COINS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_150000_COINS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_400000_COINS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_50_GEMS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_150_GEMS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_400_GEMS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_1000_GEMS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_2200_GEMS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_5500_GEMS, ProductType.Consumable);

        // Initialization is asynchronous and reports later through OnInitialized or
        // OnInitializeFailed. Buys attempted before then log "Not initialized" and do nothing.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both handles are assigned together in OnInitialized; until then, purchases and restores
        // are refused.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    // Buy Packages
    public void IAP_Buy5000Coins()
    {
        // Each of these twelve handlers only plays the click sound and passes its product ID on.
        // The coins or gems are added later in ProcessPurchase, not here.
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_5000_COINS);
    }
    public void IAP_Buy12000Coins()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_12000_COINS);
    }
    public void IAP_Buy30000Coins()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_30000_COINS);
    }
    public void IAP_Buy70000Coins()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_70000_COINS);
    }
    public void IAP_Buy150000Coins()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_150000_COINS);
    }
    public void IAP_Buy400000Coins()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_400000_COINS);
    }
    public void IAP_Buy50Gems()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_50_GEMS);
    }
    public void IAP_Buy150Gems()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_150_GEMS);
    }
    public void IAP_Buy400Gems()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_400_GEMS);
    }
    public void IAP_Buy1000Gems()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_1000_GEMS);
    }
    public void IAP_Buy2200Gems()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_2200_GEMS);
    }
    public void IAP_Buy5500Gems()
    {
        SoundManager.instance.ButtonOnclick();
        BuyProductID(PRODUCT_5500_GEMS);
    }

    // mua package
    private void BuyProductID(string productId)
    {
        // Starts a purchase only when the store is ready and the ID names an available product.
        // Every other case just logs, with no retry and no credit.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // InitiatePurchase returns at once; the store later calls ProcessPurchase on
                // success or OnPurchaseFailed otherwise.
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
    void Update()
    {
    }

    // khoi phuc
    public void RestorePurchases()
    {
        // Every path of this method ends in SoundManager.instance.DisableBtn: here, in the
        // non-Apple branch, and inside the Apple callback once the restore reports back.
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            SoundManager.instance.DisableBtn();
            return;
        }

        // Only iPhone and macOS players restore through the Apple extension; on other platforms
        // the method just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback runs when the store reports back, and result is the store's success
            // flag.
            apple.RestoreTransactions((result) => {
                SoundManager.instance.DisableBtn();
                Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            SoundManager.instance.DisableBtn();
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Storing these two handles makes IsInitialized true and unlocks buying and restoring.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logs. The static handles stay null, so buys and restores keep reporting that the
        // store is not initialized.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Compares the product ID ordinally against each constant and adds that pack's fixed
        // amount. For example, with 30 gems saved, buying the 150-gem pack stores 180.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_5000_COINS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 5000);
            // Saved right away, so the credit is on disk before the store is told the transaction
            // is done.
            PlayerPrefs.Save();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_12000_COINS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 12000);
            PlayerPrefs.Save();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_30000_COINS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 30000);
            PlayerPrefs.Save();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_70000_COINS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 70000);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_150000_COINS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 150000);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_400000_COINS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 400000);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_50_GEMS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 50);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_150_GEMS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 150);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_400_GEMS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 400);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1000_GEMS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 1000);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_2200_GEMS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 2200);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_5500_GEMS, StringComparison.Ordinal))
        {
            SoundManager.instance.SoundTakeMONEY();
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + 5500);
            PlayerPrefs.Save();
        }

        // Returned for every ID, including one that matched no branch, so the store closes the
        // transaction even when nothing was credited.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID and the reason; balances are left untouched.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
