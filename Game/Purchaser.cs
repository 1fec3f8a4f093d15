using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Purchasing.Security;

public class Purchaser : MonoBehaviour, IStoreListener
    {

    private static GameObject IAPPurchaseStatusCanvas, IAPPurchaseStatusPanel, IAPPurchaseStatusText;

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public string[] ProductIDs, ProductIDsNonConsumable;

    public static Purchaser instance;

    private static GameObject IAP;
    // Product identifiers for all products capable of being purchased: 
    // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
    // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
    // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    
    // Apple App Store-specific product identifier for the subscription product.
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

    // Google Play Store-specific product identifier subscription product.
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original"; 



    void Awake()
        {
        if (instance == null)
            {
            instance = this;
            }
        }


    // Use this for initialization
    void Start ()
        {   
           
            if (GlobalVariables.IAP_FirstTimeFlag)
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
                {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
                }
            GlobalVariables.IAP_FirstTimeFlag = false;
        }

        // Get Requirred Game Objects
        IAPPurchaseStatusCanvas = GameObject.Find("IAPPurchaseStatusCanvas");
        IAPPurchaseStatusPanel = GameObject.Find("IAPPurchaseStatusPanel");
        IAPPurchaseStatusText = GameObject.Find("IAPPurchaseStatusText");


        IAP = GameObject.Find("IAP");
    }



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

        for (int i = 0; i < ProductIDs.Length; i++) {
            builder.AddProduct(ProductIDs[i], ProductType.Consumable);
            }
        for (int j = 0; j < ProductIDsNonConsumable.Length; j++)
            {
            builder.AddProduct(ProductIDsNonConsumable[j], ProductType.NonConsumable);
            }

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable(string productid)
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(productid);
    }


    public void BuyNonConsumable(string productid)
        {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(productid);
        }


    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(null);
    }


    void BuyProductID(string productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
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
            Debug.Log("RestorePurchases FAIL. Not initialized.");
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
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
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


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, ProductIDs[0], StringComparison.Ordinal)) {
            PlayerPrefs.SetInt("GoldGained", PlayerPrefs.GetInt("GoldGained") + 50);

            GlobalVariables.GoldGained = PlayerPrefs.GetInt("GoldGained");

            if (GlobalVariables.purchasingFromStore)
                {
                    IAP.GetComponent<AudioSource>().Play();
                    IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                    IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                    IAPPurchaseStatusText.GetComponent<Text>().text = "Bag of Gold purchased successfully !!";
                    GlobalVariables.purchasingFromStore = false;
                }
            Debug.Log("woooHooo!! You purchased a bag of gold");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductIDs[1], StringComparison.Ordinal))
            {
            PlayerPrefs.SetInt("GoldGained", PlayerPrefs.GetInt("GoldGained") + 120);

            GlobalVariables.GoldGained = PlayerPrefs.GetInt("GoldGained");

            if (GlobalVariables.purchasingFromStore)
                {
                    IAP.GetComponent<AudioSource>().Play();
                    IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                    IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                    IAPPurchaseStatusText.GetComponent<Text>().text = "Bucket of Gold purchased successfully !!";
                    GlobalVariables.purchasingFromStore = false;
                }
            Debug.Log("woooHooo!! You purchased a bucket of gold");
            }
            else if (String.Equals(args.purchasedProduct.definition.id, ProductIDs[2], StringComparison.Ordinal))
            {
            PlayerPrefs.SetInt("GoldGained", PlayerPrefs.GetInt("GoldGained") + 300);

            GlobalVariables.GoldGained = PlayerPrefs.GetInt("GoldGained");

            if (GlobalVariables.purchasingFromStore)
                {
                    IAP.GetComponent<AudioSource>().Play();
                    IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                    IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                    IAPPurchaseStatusText.GetComponent<Text>().text = "Barrel of Gold purchased successfully !!";
                    GlobalVariables.purchasingFromStore = false;
                }
            Debug.Log("woooHooo!! You purchased a barrel of gold");
            }
            else if (String.Equals(args.purchasedProduct.definition.id, ProductIDs[3], StringComparison.Ordinal))
            {
            PlayerPrefs.SetInt("GemsGained", PlayerPrefs.GetInt("GemsGained") + 10);

            GlobalVariables.GemsGained = PlayerPrefs.GetInt("GemsGained");

            if (GlobalVariables.purchasingFromStore)
                {
                    IAP.GetComponent<AudioSource>().Play();
                    IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                    IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                    IAPPurchaseStatusText.GetComponent<Text>().text = "Handful of Gems purchased successfully !!";
                    GlobalVariables.purchasingFromStore = false;
                }
            }
            else if (String.Equals(args.purchasedProduct.definition.id, ProductIDs[4], StringComparison.Ordinal))
            {
            PlayerPrefs.SetInt("GemsGained", PlayerPrefs.GetInt("GemsGained") + 22);

            GlobalVariables.GemsGained = PlayerPrefs.GetInt("GemsGained");

            if (GlobalVariables.purchasingFromStore)
                {
                    IAP.GetComponent<AudioSource>().Play();
                    IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                    IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                    IAPPurchaseStatusText.GetComponent<Text>().text = "Pile of Gems purchased successfully !!";
                    GlobalVariables.purchasingFromStore = false;
                }
            Debug.Log("woooHooo!! You purchased a pile of gems");
            }
            else if (String.Equals(args.purchasedProduct.definition.id, ProductIDs[5], StringComparison.Ordinal))
            {
            PlayerPrefs.SetInt("GemsGained", PlayerPrefs.GetInt("GemsGained") + 50);

            GlobalVariables.GemsGained = PlayerPrefs.GetInt("GemsGained");

            if (GlobalVariables.purchasingFromStore)
                {
                IAP.GetComponent<AudioSource>().Play();
                IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                IAPPurchaseStatusText.GetComponent<Text>().text = "Mountain of Gems purchased successfully !!";
                GlobalVariables.purchasingFromStore = false;
                }
            Debug.Log("woooHooo!! You purchased a mountain of gems");
            } 
        //For IAP non consumables
        else if (String.Equals(args.purchasedProduct.definition.id, ProductIDsNonConsumable[0], StringComparison.Ordinal))
            {
            if (GlobalVariables.purchasingFromStore)
                {
                GlobalVariables.My_Weapons.Add("Assault_ak47");
                GlobalVariables.saveWeapons();

                IAP.GetComponent<AudioSource>().Play();
                IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                IAPPurchaseStatusText.GetComponent<Text>().text = "AK47 purchased successfully !!";
                GlobalVariables.purchasingFromStore = false;
                }
            else
                {
                GlobalVariables.My_Weapons.Add("Assault_ak47");
                GlobalVariables.saveWeapons();

                GlobalVariables.checkStartupWeapons();
                }
            Debug.Log("woooHooo!! You purchased Ak47");
            }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductIDsNonConsumable[1], StringComparison.Ordinal))
            {
            if (GlobalVariables.purchasingFromStore)
                {
                GlobalVariables.My_Weapons.Add("ShotGun");
                GlobalVariables.saveWeapons();

                IAP.GetComponent<AudioSource>().Play();
                IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                IAPPurchaseStatusText.GetComponent<Text>().text = "Pump Action purchased successfully !!";
                GlobalVariables.purchasingFromStore = false;
                }
            else
                {
                GlobalVariables.My_Weapons.Add("ShotGun");
                GlobalVariables.saveWeapons();

                GlobalVariables.checkStartupWeapons();
                }
            Debug.Log("woooHooo!! You purchased ShotGun");
            }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductIDsNonConsumable[2], StringComparison.Ordinal))
            {
            if (GlobalVariables.purchasingFromStore)
                {
                GlobalVariables.My_Weapons.Add("MachineGun_1");
                GlobalVariables.saveWeapons();

                IAP.GetComponent<AudioSource>().Play();
                IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                IAPPurchaseStatusText.GetComponent<Text>().text = "MachineGun purchased successfully !!";
                GlobalVariables.purchasingFromStore = false;
                }
            else
                {
                GlobalVariables.My_Weapons.Add("MachineGun_1");
                GlobalVariables.saveWeapons();

                GlobalVariables.checkStartupWeapons();
                }
            Debug.Log("woooHooo!! You purchased MachineGun_1");
            }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductIDsNonConsumable[3], StringComparison.Ordinal))
            {
            if (GlobalVariables.purchasingFromStore)
                {
                GlobalVariables.My_Weapons.Add("HE_Grenade");
                GlobalVariables.saveWeapons();

                IAP.GetComponent<AudioSource>().Play();
                IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                IAPPurchaseStatusText.GetComponent<Text>().text = "HE_Grenade purchased successfully !!";
                GlobalVariables.purchasingFromStore = false;
                }
            else
                {
                GlobalVariables.My_Weapons.Add("HE_Grenade");
                GlobalVariables.saveWeapons();

                GlobalVariables.checkStartupWeapons();
                }
            Debug.Log("woooHooo!! You purchased HE_Grenade");
            }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductIDsNonConsumable[4], StringComparison.Ordinal))
            {
            PlayerPrefs.SetInt("RemoveAds", 1);

            GlobalVariables.RemoveAds = 1;

            StartCoroutine(hideBannerAdd());

            if (GlobalVariables.purchasingFromStore)
                {
                IAP.GetComponent<AudioSource>().Play();
                IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                IAPPurchaseStatusText.GetComponent<Text>().text = "Ads removed successfully !!";
                GlobalVariables.purchasingFromStore = false;
                }
            Debug.Log("woooHooo!! You purchased RemoveAds");
            } 
        else
            {
            Debug.Log("Purchase failed");
            if (GlobalVariables.purchasingFromStore)
                {
                IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
                IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
                IAPPurchaseStatusText.GetComponent<Text>().text = "Purchase Failed !!";
                GlobalVariables.purchasingFromStore = false;
                }
            }
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Show the failure to the user.
        if (GlobalVariables.purchasingFromStore)
            {
            IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = true;
            IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanel");
            IAPPurchaseStatusText.GetComponent<Text>().text = "Purchase Failed !!";
            GlobalVariables.purchasingFromStore = false;
            }
    }

    public void closePurchaseStatusCanvas()
        {
        IAPPurchaseStatusPanel.GetComponent<Animation>().Play("IAPPurchaseStatusPanelClose");
        StartCoroutine(closePurchaseStatusCanvas_Coroutine());
        }

    IEnumerator closePurchaseStatusCanvas_Coroutine()
        {
        yield return new WaitForSeconds(1);
        IAPPurchaseStatusCanvas.GetComponent<Canvas>().enabled = false;
        }

    IEnumerator hideBannerAdd()
        {
        yield return new WaitForSeconds(3);
        AdMobManager.adm.HideBanner();
        }

    }
