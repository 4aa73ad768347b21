/*
 * Sells in-app products through Unity IAP, using the same persistent singleton pattern as the
 * other managers. Start registers every entry of the android array as a product with its Google
 * Play ID and the public key. The store reports back through the IStoreListener callbacks, which
 * fill the two static fields that IsInitialized checks. A purchase goes from buy to BuyProductID
 * to ProcessPurchase, which validates the receipt and runs the OnPurchaseSuccess delegate of the
 * item with the matching ID; failures at the store or validation stage run OnPurchaseFail if it is
 * set. The unlock methods write magic flags through PrefManager and show toasts.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine;

public class IapManager : MonoBehaviour, IStoreListener {

    public string publicKey;
    public IapItem[] android;
    public IapItem[] ios;
    public EventDelegate OnPurchaseFail;

    /// <summary>
    /// Shared by all instances: only the first IapManager to wake survives scene loads, and later
    /// ones destroy their GameObject.
    /// </summary>
    private static bool created = false;

    private bool isCoinCar = false;
    /// <summary>
    /// Set by BuyProductID and cleared three seconds later by buyOncePerSec, so both buy overloads
    /// ignore calls made inside that window.
    /// </summary>
    private bool isBuying = false;

    [Serializable]
    public struct IapItem {
        public string id;
        public ProductType productType;
        public EventDelegate OnPurchaseSuccess;
    }

    /// <summary>
    /// Static so the store connection outlives this object; both fields must be non-null for
    /// IsInitialized to return true.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    public static IapManager Instance { get; set; }

    private void Awake() {
        if (!created) {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else {
            Destroy(this.gameObject);
            return;
        }
        Instance = GetComponent<IapManager>();
    }
    void Start() {
        // Skips setup when a controller from an earlier initialization is still held in the static
        // field.
        if (m_StoreController == null) {
            InitializePurchasing();
        }
    }
    public void InitializePurchasing() {
        if (IsInitialized()) {
            Debug.Log("init return");
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Only the android list is registered; each product's Google Play ID is the same string as
        // its generic ID.
        for (int i = 0; i < android.Length; i++) {
            builder.AddProduct(android[i].id, android[i].productType, new IDs{
                { android[i].id, GooglePlay.Name}
            });
        }

        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(publicKey);
        // Initialization is asynchronous: the outcome arrives later in OnInitialized or
        // OnInitializeFailed, and purchases only log a failure until then.
        UnityPurchasing.Initialize(this, builder);
    }
    private bool IsInitialized() {
        Debug.Log("m_StoreExtensionProvider : " + !(m_StoreController == null));
        Debug.Log("m_StoreExtensionProvider : " + !(m_StoreExtensionProvider == null));
        return m_StoreController != null && m_StoreExtensionProvider != null;

    }
    
    public void buy(int index) {
        if (isBuying)
            return;

        

         BuyProductID(android[index].id);

    }
    private void buyOncePerSec() {
        isBuying = false;
    }

    /// <summary>
    /// Replaces the stored success delegate of item index before buying, so the given callback runs
    /// when ProcessPurchase matches that item.
    /// </summary>
    public void buy(int index, EventDelegate onSuccess) {
        if (isBuying)
            return;

        setOnPurchaseSuccess(index, onSuccess);
        BuyProductID(android[index].id);
        
    }
    private void BuyProductID(string productId) {
        // The lock is taken and its release scheduled before any check, so even a purchase that
        // fails to start blocks new ones for three seconds.
        isBuying = true;
        this.Invoke("buyOncePerSec", 3f);
        if (IsInitialized()) {
            Product product = m_StoreController.products.WithID(productId);
            // A product that is missing from the catalog or not purchasable only logs; no failure
            // callback runs on this path.
            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    public void RestorePurchases() {
        if (!IsInitialized()) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restore runs only on Apple platforms; elsewhere it only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result +
                    ". If no further messages, no purchases available to restore.");
                if (result)
                {
                    Debug.Log("****************\t\t\tRestore Successsss\t\t\t****************");
                }
                else
                {
                    Debug.Log("****************\t\t\tRestore Failedddddd\t\t\t****************");
                }
            });
        }
        else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    //-------
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }



    /// <summary>
    /// Every path returns Complete, so the store finishes the transaction whether or not the
    /// receipt validated and an item matched; an unmatched ID is treated as a failure.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

        if (!isReceiptValid(args)) {
            Debug.Log("PURCHASE FAILED : invalid receipt");
            if(OnPurchaseFail != null) {
                OnPurchaseFail.Execute();
            }
            return PurchaseProcessingResult.Complete;
        }

        for (int i = 0; i < android.Length; i++) {

            // Linear search over android; the first item with an ordinally equal ID wins.
            if (isMyProductIdEqualsPurchaseProductDefId(android[i].id, args)) {
                android[i].OnPurchaseSuccess.Execute();

                return PurchaseProcessingResult.Complete;
            }
        }

        Debug.Log("PURCHASE FAILED");
        if(OnPurchaseFail != null) {
            OnPurchaseFail.Execute();
        }
        return PurchaseProcessingResult.Complete;
    }

    private bool isReceiptValid(PurchaseEventArgs args) {
        // Receipts are checked only on Android; every other platform accepts each purchase.
        if (Application.platform != RuntimePlatform.Android) {
            return true;
        }
        try {
            // Only IAPSecurityException is caught; a publicKey that is not valid Base64 makes
            // Convert.FromBase64String throw out of this method.
            var validator = new CrossPlatformValidator(Convert.FromBase64String(publicKey), null, Application.identifier);
            validator.Validate(args.purchasedProduct.receipt);
            return true;
        }
        catch (IAPSecurityException) {
            return false;
        }
    }

    private bool isMyProductIdEqualsPurchaseProductDefId(string myProductId, PurchaseEventArgs args) {
        if (String.Equals(args.purchasedProduct.definition.id, myProductId, StringComparison.Ordinal)) {
            return true;
        }

        return false;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        Debug.Log("OnPurchaseFailed : " + failureReason.ToString());
        if(OnPurchaseFail != null) {
            OnPurchaseFail.Execute();
        }
    }

    private void OnApplicationQuit() {
        // Clearing the static fields makes IsInitialized false, so a later Start initializes the
        // store again.
        m_StoreController = null;
        m_StoreExtensionProvider = null;
    }
    private void setOnPurchaseSuccess(int index, EventDelegate callBack) {
        // Assigns through the array index, so the struct stored in android is changed rather than
        // a copy.
        android[index].OnPurchaseSuccess = callBack;
    }

    public void unlockAbyssalVoid() {
        doUnlock(18);
    }
    public void unlockDragonSlayer() {
        doUnlock(16);
    }
    public void unlockGodHands() {
        doUnlock(17);
    }
    public void unlockBlackHole() {
        doUnlock(14);
    }
    public void unlockWindForce() {
        doUnlock(19);
    }
    public void unlockEarthQuake() {
        doUnlock(20);
    }
    public void buyStarterPack() {
        doUnlock(7);
        doUnlock(8);
        doUnlock(9);
    }
    public void unlockAbyssalVoidWindForce() {
        doUnlock(18);
        doUnlock(19);
    }
    public void unlockAbyssalVoidBlackHole() {
        doUnlock(18);
        doUnlock(14);
    }
    public void unlockAbyssalVoidEarthQuake() {
        doUnlock(18);
        doUnlock(20);
    }
    public void unlockDragonWind() {
        doUnlock(16);
        doUnlock(19);
    }
    public void unlockDragonBlack() {
        doUnlock(16);
        doUnlock(14);
    }
    public void unlockDragonEarth() {
        doUnlock(16);
        doUnlock(20);
    }
    public void unlockHandWind() {
        doUnlock(19);
        doUnlock(17);
    }
    public void unlockHandBlack() {
        doUnlock(17);
        doUnlock(14);
    }
    public void unlockHandEarth() {
        doUnlock(17);
        doUnlock(20);
    }
    /// <summary>
    /// The pref key is one above the index: doUnlock(18) writes magic19, and buyStarterPack writes
    /// magic8, magic9 and magic10.
    /// </summary>
    public void doUnlock(int indexOfMagic) {
        MagicInfo info = GameDataManager.instance.magicInfos[indexOfMagic];

        PrefManager.instance.setIntValue("magic" + (indexOfMagic + 1), 1);
        ifGetAllLegendThenUnleashedEternalBlade();

        //toast show
        ToastMessenger.instance.toast("Magic is unlocked..", "upgrade");
    }

    /// <summary>
    /// isLegendThreeUnlocked always returns true, so every doUnlock sets magic22 and schedules the
    /// delayed toast; methods that unlock two magics schedule it twice.
    /// </summary>
    private void ifGetAllLegendThenUnleashedEternalBlade() {
        if (isLegendThreeUnlocked()) {
            PrefManager.instance.setIntValue("magic" + 22, 1);

            this.Invoke("delayToast", 1f);

        }
    }

    private void delayToast() {
        ToastMessenger.instance.toastOnce("Eternal Blade has been unleashed..", "upgrade");
    }

    private bool isLegendThreeUnlocked() {
        return true;
    }
}
