using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

//Deriving the Store now enables Unity IAP to call your methods.
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager instance;

    /// <summary>
    /// Coins granted per pack, matched by number to the COIN_PACK_n IDs.
    /// </summary>
    public static int _Coin_Pack_1 = 3000;
    public static int _Coin_Pack_2 = 10000;
    public static int _Coin_Pack_3 = 17500;
    public static int _Coin_Pack_4 = 40000;

    IStoreController controller;
    IExtensionProvider extensions;

    //PRODUCT STRINGS
    /// <summary>
    /// All product string IDs for the game.
    /// 
    /// In Itunes and Google Play, the product strings will be titled "InAppID" the Gameid will just be the string
    /// </summary>
    public const string FULL_GAME = "fullgame";

    public const string COIN_PACK_1 = "coinpack1";

    public const string COIN_PACK_2 = "coinpack2";

    public const string COIN_PACK_3 = "coinpack3";

    public const string COIN_PACK_4 = "coinpack4";

    private const string gameID = "com.dornelin.collegelacrosse2018";

    /// <summary>
    /// Starts at -10 so the first purchase tap is never blocked by the 2.5 s guard.
    /// </summary>
    float _Click_Protection_Timer = -10.0f;

    void Awake()
    {
        // The first instance keeps the static reference. Later ones are not destroyed and still
        // start their own initialization.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        InitializePurchasing(); 
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
            return;

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product (set of a given type)
        builder.AddProduct(gameID + "." + FULL_GAME, ProductType.NonConsumable);
        builder.AddProduct(gameID + "." + COIN_PACK_1, ProductType.Consumable);
        builder.AddProduct(gameID + "." + COIN_PACK_2, ProductType.Consumable);
        builder.AddProduct(gameID + "." + COIN_PACK_3, ProductType.Consumable);
        builder.AddProduct(gameID + "." + COIN_PACK_4, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return (controller != null && extensions != null);
    }

    //Access to the controller.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("IAP: Initialized successfully");
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        this.controller = controller;
        this.extensions = extensions;

        if(MainMenuController.instance != null)
        {
            MainMenuController.instance._Test_Info.text += "\nInitialized succesfull";
        }
    }

    //Called if purchase failed to initialize
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public void BuyProductID(string productId)
    {
        // Ignores taps within 2.5 s of the last accepted one. The time stamp is updated before the
        // later checks, so a rejected attempt still starts the cooldown.
        if (Time.time - _Click_Protection_Timer < 2.5f)
            return;
        
        _Click_Protection_Timer = Time.time;

        // Callers pass the short ID; it is compared before the gameID prefix is added below.
        if (productId == FULL_GAME)
        {
            //If they have already bought the game, just exit this and return
            if (mDataManager.instance.IsGameBought())
                return;
        }

        productId = gameID + "." + productId;

        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // Lookup the product.
            Product product = controller.products.WithID(productId);

            // Reads product.availableToPurchase before the null check, so an unknown ID throws
            // here and the failure branch is never reached.
            Debug.Log("Product is: " + product + " and is avail: " + product.availableToPurchase);

            // If the lookup found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                controller.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                mUIShop.instance.SetResponseMessage("Error Code 001");
                Analytics.CustomEvent("BUY_FAIL_1");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            mUIShop.instance.SetResponseMessage("Error Code 002");
            Analytics.CustomEvent("BUY_FAIL_2");
        }
    }

    /// <summary>
    /// Runs for new and restored purchases. Receipt validation uses the Google Play and Apple
    /// tangle data with the app's bundle identifier.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        bool validPurchase = true;

        var validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(UnityEngine.Purchasing.Security.GooglePlayTangle.Data(), UnityEngine.Purchasing.Security.AppleTangle.Data(), Application.identifier);
        try
        {
            //Prepare the validator with the secrets we prepared in the Editor obfscuation window.
            // On Google Play, result has a single product ID.

            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(e.purchasedProduct.receipt);
            Debug.Log("Receipt is valid. Contents:");
        }
        catch (UnityEngine.Purchasing.Security.IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            mUIShop.instance.SetResponseMessage("Error Code 003");
            Analytics.CustomEvent("BUY_FAIL_3");
            validPurchase = false;
        }

        // Content is unlocked only when the receipt passes validation. Unknown IDs fall through
        // and unlock nothing.
        if (validPurchase)
        {
            switch (e.purchasedProduct.definition.id)
            {
                case gameID + "." + FULL_GAME:
                    Debug.Log("Bought  Full Game!");
                    mDataManager.instance.SetGameBought(true);
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
                case gameID + "." + COIN_PACK_1:
                    Debug.Log("Bought Coin Pack 1!");
                    // Coins are added to the stored total on every call for this consumable ID.
                    mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + IAPManager._Coin_Pack_1);
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
                case gameID + "." + COIN_PACK_2:
                    Debug.Log("Bought Coin Pack 2!");
                    mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + IAPManager._Coin_Pack_2);
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
                case gameID + "." + COIN_PACK_3:
                    Debug.Log("Bought Coin Pack 3!");
                    mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + IAPManager._Coin_Pack_3);
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
                case gameID + "." + COIN_PACK_4:
                    Debug.Log("Bought Coin Pack 4!");
                    mDataManager.instance.SetCoins(mDataManager.instance.GetCoins() + IAPManager._Coin_Pack_4);
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
            }
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product p, PurchaseFailureReason r)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", p.definition.storeSpecificId, r));

        // Situation is one that can be fixed with internal processes
        mUIShop.instance.SetResponseMessage(string.Format("Error Code 004", p.definition.storeSpecificId, r));
        Analytics.CustomEvent("BUY_FAIL_4");
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.tvOS)
        { 
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = extensions.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // OnTransactionsRestored, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions(OnTransactionsRestored);
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored " + success);
    }
}
