/*
 * Drives the single in-app purchase that unlocks the game, through either the Google Play billing
 * plugin or the Amazon IAP plugin, picked once in Start from a stored player preference. Start
 * initialises the chosen store and subscribes handlers to its manager events; those handlers set
 * per-store readiness flags that purchaseInAppProduct checks before asking the store to buy.
 * Purchase callbacks show a localized result on the label, schedule clearText to blank it, and on
 * success call unlockGame, which stores the unlock and tells the match controller.
 * removeAllListeners undoes the subscriptions made by Start, choosing the store by the same flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class iapControl : MonoBehaviour
{
    public UILocalize iapLabel;
    public UILabel iapLabelText;
    public matchControlScript matchController;

    private bool iosCanMakePayments;
    public string[] skus;
    /// <summary>
    /// Set only in Start, it chooses the store for every later call, including which manager's
    /// events removeAllListeners detaches.
    /// </summary>
    private bool isAmazonKindle;
    /// <summary>
    /// Stays false until the Google manager raises billingSupportedEvent, so a purchase attempted
    /// before then only shows the settings message.
    /// </summary>
    private bool androidBillingSupported;
    /// <summary>
    /// Becomes true only when the Amazon SDK reports availability through onSdkAvailableEvent;
    /// until then Kindle purchases show the settings message.
    /// </summary>
    private bool kindleBillingSupported;
    // Use this for initialization
    void Start()
    {
        // Writes into the first slot, so the array must already have at least one element from the
        // inspector or this throws; the same array is sent to both stores' item queries.
        skus[0] = "unlock_game";

        // Any stored value other than 12345, including the default 0 when the key was never set,
        // selects the Google path.
        if (PlayerPrefs.GetInt("isKindle") == 12345)
            isAmazonKindle = true;

        if (!isAmazonKindle)
        {
            var key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
            GoogleIAB.init(key);

            GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        }
        else
        {
            // The item request goes out before the Amazon handlers below are attached.
            AmazonIAP.initiateItemDataRequest(skus);


            AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
            AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
            AmazonIAPManager.purchaseFailedEvent += purchaseFailedEventKindle;
            AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEventKindle;
            AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
            AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
            AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
            AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
        }
    }

    public void purchaseInAppProduct()
    {        
        // The processing text stays until a purchase callback or the unsupported branch replaces
        // it.
        iapLabel.key = ("processing").ToString();
        iapLabel.Localize();

        if (!isAmazonKindle)
        {
            if (androidBillingSupported)
            {
                GoogleIAB.purchaseProduct("unlock_game");
            }
            else
            {
				// The coroutine waits three seconds before clearing, so the message set just after
				// this call stays visible for that time.
				StartCoroutine( clearText());
                iapLabel.key = ("purchase.checkSetting").ToString();
                iapLabel.Localize();
            }
        }
        else
        {
            if (kindleBillingSupported)
            {
                AmazonIAP.initiatePurchaseRequest(skus[0]);
            }
            else
            {
				StartCoroutine( clearText());
                iapLabel.key = ("purchase.checkSetting").ToString();
                iapLabel.Localize();
            }
        }
    }

    public void billingSupportedEvent()
    {
        androidBillingSupported = true;
        // Inventory is queried only after billing has been confirmed, and with the same skus array
        // set up in Start.
        GoogleIAB.queryInventory(skus);
    }

    public void billingNotSupportedEvent(string error) => androidBillingSupported = false;

    public void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skusAvailable)
    {
    }

    public void purchaseCompleteAwaitingVerificationEvent()
    {
    }

    public void queryInventoryFailedEvent(string error)
    {
    }
    public void purchaseSucceededEvent(GooglePurchase purchase)
    {
		// Same label sequence as the Amazon success handler, so both stores finish in unlockGame.
		StartCoroutine( clearText());
        iapLabel.key = ("purchase.success").ToString();
        iapLabel.Localize();
        unlockGame();
    }
    public void purchaseFailedEvent(string errorMessage)
    {
		StartCoroutine( clearText());
        iapLabel.key = ("purchase.fail").ToString();
        iapLabel.Localize();
    }

    public void consumePurchaseSucceededEvent()
    {
    }

    public void consumePurchaseFailedEvent()
    {
    }

    public void itemDataRequestFailedEvent()
    {
    }

    public void itemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
    {
    }

    public void purchaseFailedEventKindle(string errorMessage)
    {
		StartCoroutine( clearText());
        iapLabel.key = ("purchase.fail").ToString();
        iapLabel.Localize();
    }

    public void purchaseSuccessfulEventKindle(AmazonReceipt receipt)
    {
		StartCoroutine( clearText());
        iapLabel.key = ("purchase.success").ToString();
        iapLabel.Localize();
        unlockGame();
    }

    public void purchaseUpdatesRequestFailedEvent()
    {
    }

    public void purchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
    {
    }

    public void onSdkAvailableEvent(bool isTestMode) => kindleBillingSupported = true;

    public void onGetUserIdResponseEvent(string userId)
    {
    }
    
    public IEnumerator clearText()
    {
        // Resumes on a later frame, so the three-second delay does not block the caller that
        // started the coroutine.
        yield return new WaitForSeconds(3);
        
        iapLabelText.text = string.Empty.ToString();
        
        iapLabel.key = string.Empty.ToString();
        iapLabel.Localize();
    }
    
    public void unlockGame()
    {
        PlayerPrefs.SetInt("isGameUnlocked", 123456789);
        PlayerPrefs.SetInt("useUpsellAd", 11111);
        // Writes the preferences to disk now rather than at a normal quit, so the unlock persists
        // even if the app stops abruptly.
        PlayerPrefs.Save();
        
        // The controller is told only after the preferences have been saved.
        matchController.unlockApp();
    }

    /// <summary>
    /// Must run after Start, because isAmazonKindle decides which manager's events are detached;
    /// removing a handler that was never attached leaves a C# event unchanged.
    /// </summary>
    public void removeAllListeners()
    {

        if (!isAmazonKindle)
        {
            GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
            GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        }
        else
        {
            AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
            AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
            AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEventKindle;
            AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEventKindle;
            AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
            AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
            AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
            AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
        }        
    }    
}
