/*
 * Sells one non-consumable product and three consumable diamond packs through Unity IAP, mapping
 * each general product ID to a Google Play ID and an Apple App Store ID. Start configures
 * purchasing once unless the game is offline, and the static controller then serves every later
 * instance. UI buttons call the Buy methods, which go through BuyProductID to InitiatePurchase.
 * The store answers in ProcessPurchase, which records the diamond amount in static fields, and
 * Update credits it on a later frame. Results are shown by setting localized text from
 * SeleccionaIdiomas.gameText and firing the Popap animator's "Fade" trigger.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so a controller obtained by one instance stays set for later instances, and Start
    /// then skips initializing again.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    //Modo Premium
    public static string kProductIDNonConsumable = "ModoPremium";
    private static string kProductNameGooglePlayNonConsumable = "com.premium.mode_1";
    private static string kProductNameGameCenterNonConsumable = "modo.premium2";
    //100 DIAMANTES
    public static string kProductIDConsumable = "100";
    //250 diamantes
    public static string kProductIDConsumable2 = "200";
    //550 diamantes
    public static string kProductIDConsumable3 = "550";

    //Unity Consumables
    private static string kProductNameGooglePlayConsumable = "diamantes.100";
    private static string kProductNameGooglePlayConsumable2 = "diamantes.200";
    private static string kProductNameGooglePlayConsumable3 = "diamantes.550";
    private static string kProductNameGameCenterConsumable = "diamantes.100";
    private static string kProductNameGameCenterConsumable2 = "diamantes.250";
    private static string kProductNameGameCenterConsumable3 = "diamantes.550";

    /// <summary>
    /// compraHecha hands a finished purchase from ProcessPurchase to Update, which clears it after
    /// crediting.
    /// </summary>
    public static bool compraHecha, sinDiamantes;
    /// <summary>
    /// Diamond amount that Update adds when compraHecha is set: 100, 250, 550, or 1000 for the
    /// premium product.
    /// </summary>
    public static int dineroComprado;

    /// <summary>
    /// Set by every Buy method; OnPurchaseFailed shows its popup only while this is true.
    /// </summary>
    private bool comprando;

    public Animator Popap, popapPremium;
    public Text textoPopap,txtPopapAceptarGoogle,txtPopapDeseaHacerloAhora,txtYes,txtNo;
    public GameObject palabraPremium;
    public Material materialPremium;

    public GameObject popapAcetarGoogle,popapLoading;
        // Use this for initialization
        void Awake()
        {
            // The flags are static, so they keep their values when a new instance is created;
            // clearing compraHecha here stops Update from crediting a leftover amount again.
            comprando = false;
            sinDiamantes = false;
            compraHecha = false;
        }
    // Use this for initialization
    void Start()
    {
        // When offline, purchasing is never configured, so later Buy and Restore calls find
        // IsInitialized false and show their error popups.
        if (m_StoreController == null && !CargaIntro.modoOffline)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }


    // A purchase made hands its diamonds on once, to the player's save.
    void Update()
    {
        // Crediting happens here on the main loop rather than in the store callback. The flag is
        // cleared first so each purchase is added once; for example, the 250 pack sets
        // dineroComprado to 250, and the next frame adds 250 diamonds and saves.
        if (compraHecha)
        {
            compraHecha = false;
            GameManager.AddDiamonds(dineroComprado);
            GameDataController.Save();
        }
    }

    /// <summary>
    /// Registers the four products, each with its type, and starts initialization asynchronously.
    /// Success arrives in OnInitialized, which stores the controller and extensions; failure
    /// arrives in OnInitializeFailed. The IsInitialized guard makes a call after success do
    /// nothing.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        //Modo premium
        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable, new IDs()
        {
            { kProductNameGooglePlayNonConsumable, GooglePlay.Name },
            { kProductNameGameCenterNonConsumable, AppleAppStore.Name }
        });
        //100 diamantes

        builder.AddProduct(kProductIDConsumable, ProductType.Consumable, new IDs()
        {
            { kProductNameGameCenterConsumable,AppleAppStore.Name},
            { kProductNameGooglePlayConsumable,GooglePlay.Name}
        });
        //250 diamantes

        builder.AddProduct(kProductIDConsumable2, ProductType.Consumable, new IDs()
        {
            { kProductNameGameCenterConsumable2,AppleAppStore.Name},
            { kProductNameGooglePlayConsumable2,GooglePlay.Name}
        });
        //550 diamantes

        builder.AddProduct(kProductIDConsumable3, ProductType.Consumable, new IDs()
        {
            { kProductNameGameCenterConsumable3,AppleAppStore.Name},
            { kProductNameGooglePlayConsumable3,GooglePlay.Name}
        });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Both references are assigned together in OnInitialized, so both are null until that callback
    /// has run.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    //100 diamantes
    public void BuyConsumable100()
    {
        // Marks that this instance started a purchase, so a later failure is reported to the
        // player.
        comprando = true;
        BuyProductID(kProductIDConsumable);
    }
    /// <summary>
    /// Premium hides palabraPremium and gives materialPremium one color; non-premium gives it the
    /// other. The change is made on the material itself, so every renderer sharing it picks up the
    /// color.
    /// </summary>
    public void CambiaColorPremium()
    {
        if (GameDataController.gameData.premiumState)
        {
            palabraPremium.gameObject.SetActive(false);
            materialPremium.color = new Color(0.809f, 0.497f, 0.077f, 1f);
        }
        else
        {
            materialPremium.color = new Color(0.161f, 0.161f, 0.776f, 1f);
        }
    }
    //250 diamantes
    public void BuyConsumable250()
    {
        comprando = true;
        BuyProductID(kProductIDConsumable2);
    }
    //550 diamantes
    public void BuyConsumable550()
    {
        comprando = true;
        BuyProductID(kProductIDConsumable3);
    }
    public void InfoCompra()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the consent popup keeps appearing
        // until the value 1 has been stored.
        if (PlayerPrefs.GetInt("PermisosGoogleAceptados") == 1)
        {
            if(!GameDataController.gameData.premiumState){
                popapPremium.SetTrigger("Fade");
            }
        }
        else{
            // MovimientoCamaraMenu.idAceptoGoogle gets 2 here; the consent branch in
            // BuyNonConsumable shows the same popup without setting it.
            MovimientoCamaraMenu.idAceptoGoogle = 2;
            popapAcetarGoogle.SetActive(true);
            txtPopapAceptarGoogle.text = SeleccionaIdiomas.gameText[22, 2];
            txtPopapDeseaHacerloAhora.text = SeleccionaIdiomas.gameText[22, 13];
            txtYes.text             = SeleccionaIdiomas.gameText[21, 26];
            txtNo.text              = SeleccionaIdiomas.gameText[21, 25];
        }

    }
    public void BuyNonConsumable()
    {   comprando = true;
        Debug.Log("BuynonConsumadre");
        // Online with consent leads to restore or purchase. Missing consent shows the consent
        // popup whether online or not. Offline with consent shows gameText[20, 1]. Nothing happens
        // if premium is already active.
        if (!CargaIntro.modoOffline && PlayerPrefs.GetInt("PermisosGoogleAceptados") == 1)
        {
            if(!GameDataController.gameData.premiumState){
                //compra de retore
                var premium = IsInitialized() ? m_StoreController.products.WithID(kProductIDNonConsumable) : null;

                // If the store already holds a receipt, premium is granted and saved locally
                // without a new transaction. compraHecha stays false here, so Update credits
                // nothing from this branch.
                if (premium != null && premium.hasReceipt)
                {
                    Debug.Log("PremiumAdquiridoPeroNo");
                    textoPopap.text = SeleccionaIdiomas.gameText[20, 12];
                    Popap.SetTrigger("Fade");
                    GameDataController.gameData.premiumState = true;
                    GameDataController.Save();
                    dineroComprado = 1000;
                    CambiaColorPremium();
                }
                else
                {
                    Debug.Log("Falla la compra oprque me ejecutan");
                    // Starts a real store purchase; the outcome comes back through ProcessPurchase
                    // or OnPurchaseFailed.
                    BuyProductID(kProductIDNonConsumable);
                }
            }
        }else if (PlayerPrefs.GetInt("PermisosGoogleAceptados") !=1)
        {
            popapAcetarGoogle.SetActive(true);
            txtPopapAceptarGoogle.text = SeleccionaIdiomas.gameText[22, 2];
            txtPopapDeseaHacerloAhora.text = SeleccionaIdiomas.gameText[22, 13];
            txtYes.text = SeleccionaIdiomas.gameText[21, 26];
            txtNo.text = SeleccionaIdiomas.gameText[21, 25];
        }
        else
        {
            textoPopap.text = SeleccionaIdiomas.gameText[20, 1];
            Popap.SetTrigger("Fade");
        }
    }

    // Call this when the user taps 'buy'.
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log  ("Voy a comprar");
                // InitiatePurchase is asynchronous; the result reaches ProcessPurchase or
                // OnPurchaseFailed, not this method.
                m_StoreController.InitiatePurchase(product);
                // Otherwise ...
            }
            else
            {
                // A missing or unavailable product gets the same message gameText[20, 11] as
                // uninitialized purchasing.
                textoPopap.text = SeleccionaIdiomas.gameText[20, 11];
                Popap.SetTrigger("Fade");
                // ... report the product look-up failure situation  
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet.
            textoPopap.text = SeleccionaIdiomas.gameText[20, 11];
            Popap.SetTrigger("Fade");

        }
    }
    /// <summary>
    /// On Apple platforms, asks the store to replay earlier transactions. Everywhere else it only
    /// shows a notice.
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring.
            textoPopap.text = SeleccionaIdiomas.gameText[20, 3];
            // Returns before any platform check, so an offline session always ends here.
            Popap.SetTrigger("Fade");
            return;
        }
        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            popapLoading.SetActive(true);
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                if (result == true)
                {
                    textoPopap.text = SeleccionaIdiomas.gameText[20, 15];
                    Popap.SetTrigger("Fade");
                    popapLoading.SetActive(false);
                }
                else
                {
                    textoPopap.text = SeleccionaIdiomas.gameText[20, 17];
                    Popap.SetTrigger("Fade");
                    popapLoading.SetActive(false);
                }
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            textoPopap.text = "Nothing to restore";
            // Other platforms restore non-consumables during initialization, which fills in
            // receipts that BuyNonConsumable checks.
            Popap.SetTrigger("Fade");
        }
    }


    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Appends the enum name of the failure reason to the localized message.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Show the reason to the user.
        textoPopap.text = SeleccionaIdiomas.gameText[20, 10] +" " + error.ToString();
        Popap.SetTrigger("Fade");
    }
    //Cuando confirmamos la compra
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A non-consumable product has been purchased by this user.
        Debug.Log ("ProcessPurchaseCOmprado");
        // Matches on the general product ID given to AddProduct, not the store-specific IDs, using
        // ordinal comparison, so case must match exactly.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log("Te ejecutas tu cabron");
            // Premium also grants 1000 diamonds through Update, and the premium state is saved
            // here at once.
            dineroComprado = 1000;
            compraHecha = true;
            GameDataController.gameData.premiumState = true;
            GameDataController.Save();
            textoPopap.text = SeleccionaIdiomas.gameText[20, 2];
            Popap.SetTrigger("Fade");
        }
        // Or ... a consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log("100 diamantes Comprados");
            dineroComprado = 100;
            compraHecha = true;
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable2, StringComparison.Ordinal))
        {
            Debug.Log("250 diamantes Comprados");
            dineroComprado = 250;
            compraHecha = true;
        }

        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable3, StringComparison.Ordinal))
        {
            dineroComprado = 550;
            compraHecha = true;
        }

        else
        {
            // An ID not registered in InitializePurchasing only shows a message; it still falls
            // through to return Complete.
            textoPopap.text = SeleccionaIdiomas.gameText[20, 3];
            Popap.SetTrigger("Fade");
        }


        Debug.Log("PurchaseComplete");

        // Complete tells Unity IAP the transaction is finished, so the store will not deliver it
        // again and consumables are consumed.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A failure that reaches an instance whose Buy methods never ran is not shown to the
        // player.
        if (comprando)
        {
            Debug.Log("Compra Faliida");
            textoPopap.text = SeleccionaIdiomas.gameText[20, 10] + " "+failureReason.ToString();
            Popap.SetTrigger("Fade");
        }

    }
}
