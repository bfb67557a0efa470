/*
 * Drives the title menu and the unlock purchase for the free build. Start writes store and ad
 * flags to PlayerPrefs, applies the lock state through freeGameCheck, and sends the PlayMaker FSM
 * its opening event. freeGameCheck subscribes the handlers once, to either the GoogleIABManager or
 * the AmazonIAPManager events. Those handlers record whether billing is available, ask for the
 * product price, and end in lockGame or unlockGame, which store the unlock marker and switch the
 * career and buy buttons. Results are shown through buyGameLabel and buyGameLocalize, and reported
 * to the FSM as receivedPurchaseResponse for Google or AmazonResponse for Amazon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[Serializable]
public class titleScreenControl : MonoBehaviour
{
	/// <summary>
	/// Every screen change made by this class is sent to this FSM as a named event.
	/// </summary>
	public PlayMakerFSM mainGuiFSM;
	// free/lite version?
	public bool isFreeVersion;
	// using amazon/kindle billing instead of android iab
	public bool isAmazonKindle;
	/// <summary>
	/// When set, Start and lockGame write 12345 to the useUpsellAd pref. unlockGame writes 11111
	/// there whatever this field holds.
	/// </summary>
	public bool useUpsellAd;
	/// <summary>
	/// Set by freeGameCheck, unlockGame and lockGame. itemDataRequestFinishedEvent reads it to
	/// choose between the priced prompt and a repeat unlock.
	/// </summary>
	private bool freeGameUnlocked;
	public GameObject buyGameButton;
	public GameObject buyGameButtonAmazon;
	public UIButton careerButton;
	public UILabel careerButtonLabel;
	public UISprite careerButtonLock;
	// android google billing stuff
	private bool androidBillingSupported;
	// amazon/kindle billing stuff
	private bool kindleBillingSupported;
	// apple iap stuff
	private bool iosCanMakePayments;
	// sku id'd needed for iab purchases
	public string[] skus;
	public UILabel testLabel;
	// going to use this label for displaying purchase info/errors
	public UILabel buyGameLabel;
	public UILocalize buyGameLocalize;
	/// <summary>
	/// Guards the subscriptions in freeGameCheck, so repeated calls on one instance add each
	/// handler once.
	/// </summary>
	private bool listenersCalled;
	public GameObject restoreButton;
	/// <summary>
	/// Decides what Escape does in Update: quit on the title menu, step back on other screens.
	/// </summary>
	public bool isTitleMenu;
	
	public titleScreenControl() {}
	
	public virtual void Start()
	{
		// skus must already hold at least one slot. skus[0] is later passed to the store queries
		// and to initiatePurchaseRequest, and is compared with Amazon receipt SKUs.
		skus[0] = "unlock_game";
		// These prefs are only written when the flags are on; nothing here clears them when the
		// flags are off.
		if (isAmazonKindle) PlayerPrefs.SetInt("isKindle", 12345);
		if (useUpsellAd) PlayerPrefs.SetInt("useUpsellAd", 12345);
		freeGameCheck();
		// The first run, while setLanguageYet is not 12345, goes to language and size setup. A
		// return from the player creator opens the career, and any other arrival tweens in the
		// main menu.
		if (PlayerPrefs.GetInt("setLanguageYet") != 12345)
		{
			setLanguageAndSize();
		}
		else if (PlayerPrefs.GetString("comingFrom") == "fromPlayerCreator")
		{
			// Start returns at once; the coroutine sends loadCareer 0.25 seconds later.
			StartCoroutine(startFromCareer());
		}
		else
		{
			startNormal();
		}
	}
	
	public virtual void Update()
	{
		// On the title menu Escape quits. On other screens the FSM receives goBack and then
		// purchaseNo, in that order, whatever state it is in.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (isTitleMenu)
			{
				Application.Quit();
			}
			else
			{
				mainGuiFSM.Fsm.Event("goBack");
				mainGuiFSM.Fsm.Event("purchaseNo");
			}
		}
	}
	
	public virtual void setLanguage()
	{
		mainGuiFSM.Fsm.Event("setLanguage");
	}
	
	public virtual void setLanguageAndSize()
	{
		mainGuiFSM.Fsm.Event("setLanguageAndSize");
	}
	
	public virtual void startNormal()
	{
		mainGuiFSM.Fsm.Event("tweenInMainStuff");
	}
	
	public virtual IEnumerator startFromCareer()
	{
		yield return new WaitForSeconds(0.25f);
		mainGuiFSM.Fsm.Event("loadCareer");
	}
	
	/// <summary>
	/// Applies the lock state at startup. In the free build it reads the stored unlock marker, sets
	/// the buttons to match, and hooks up the active store. In the full build it writes 11111 to
	/// freeVersion and opens the career with both buy buttons hidden.
	/// </summary>
	public virtual void freeGameCheck()
	{
		if (isFreeVersion)
		{
			PlayerPrefs.SetInt("freeVersion", 22222);
			// 123456789 is the value unlockGame writes. Any other stored value, including the 0
			// that GetInt returns for a missing key, leaves the career locked.
			if (PlayerPrefs.GetInt("isGameUnlocked") == 123456789)
			{
				freeGameUnlocked = true;
				buyGameButton.SetActive(false);
				buyGameButtonAmazon.SetActive(false);
				careerButtonLabel.color = new Color(1, 1, 1);
				careerButton.isEnabled = true;
				careerButtonLock.enabled = false;
			}
			else
			{
				// Only the buy button for the active store is shown.
				if (!isAmazonKindle)
				{
					buyGameButton.SetActive(true);
				}
				else
				{
					buyGameButtonAmazon.SetActive(true);
				}
				careerButtonLabel.color = new Color(0.5f, 0.5f, 0.5f);
				careerButton.isEnabled = false;
				careerButtonLock.enabled = true;
			}
			if (!isAmazonKindle)
			{
				// GoogleIAB.init runs on every call. The subscriptions below run only on the first
				// call, because listenersCalled limits them.
				GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
				if (!listenersCalled)
				{
					GoogleIABManager.billingSupportedEvent += new Action(this.billingSupportedEvent);
					GoogleIABManager.billingNotSupportedEvent += new Action<string>(this.billingNotSupportedEvent);
					GoogleIABManager.queryInventorySucceededEvent += new Action<List<GooglePurchase>,List<GoogleSkuInfo>>(this.queryInventorySucceededEvent);
					GoogleIABManager.queryInventoryFailedEvent += new Action<string>(this.queryInventoryFailedEvent);
					GoogleIABManager.purchaseSucceededEvent += new Action<GooglePurchase>(this.purchaseSucceededEvent);
					GoogleIABManager.purchaseFailedEvent += new Action<string>(this.purchaseFailedEvent);
					listenersCalled = true;
				}
			}
			else
			{
				if (!listenersCalled)
				{
					// No init call is made on this side. kindleBillingSupported stays false until
					// onSdkAvailableEvent fires.
					AmazonIAPManager.itemDataRequestFailedEvent += new Action(this.itemDataRequestFailedEvent);
					AmazonIAPManager.itemDataRequestFinishedEvent += new Action<List<string>,List<AmazonItem>>(this.itemDataRequestFinishedEvent);
					AmazonIAPManager.purchaseFailedEvent += new Action<string>(this.purchaseFailedEventKindle);
					AmazonIAPManager.purchaseSuccessfulEvent += new Action<AmazonReceipt>(this.purchaseSuccessfulEventKindle);
					AmazonIAPManager.purchaseUpdatesRequestFailedEvent += new Action(this.purchaseUpdatesRequestFailedEvent);
					AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += new Action<List<string>,List<AmazonReceipt>>(this.purchaseUpdatesRequestSuccessfulEvent);
					AmazonIAPManager.onSdkAvailableEvent += new Action<bool>(this.onSdkAvailableEvent);
					AmazonIAPManager.onGetUserIdResponseEvent += new Action<string>(this.onGetUserIdResponseEvent);
					listenersCalled = true;
				}
			}
		}
		else
		{
			PlayerPrefs.SetInt("freeVersion", 11111);
			buyGameButton.SetActive(false);
			buyGameButtonAmazon.SetActive(false);
			careerButtonLabel.color = new Color(1, 1, 1);
			careerButton.isEnabled = true;
			careerButtonLock.enabled = false;
		}
	}
	
	/// <summary>
	/// Starts the unlock purchase on the active store, but only once that store has reported
	/// billing support. The label switches to the processing text either way.
	/// </summary>
	public virtual void testPurchase()
	{
		if (!isAmazonKindle)
		{
			if (androidBillingSupported)
			{
				// The Google path passes the literal product id, while the Amazon path below uses
				// skus[0]. Start makes both the same string.
				GoogleIAB.purchaseProduct("unlock_game");
			}
            // The label is blanked, then Localize fills it from the processing key.
            buyGameLabel.text = ("").ToString();
			buyGameLocalize.key = "processing".ToString();
			buyGameLocalize.Localize();
		}
		else
		{
			if (kindleBillingSupported)
			{
				AmazonIAP.initiatePurchaseRequest(skus[0]);
			}
            buyGameLabel.text = ("").ToString();
			buyGameLocalize.key = "processing".ToString();
			buyGameLocalize.Localize();
		}
	}
	
	public virtual void testRestore()
	{
	}
	
	/// <summary>
	/// Stores the marker that freeGameCheck tests on the next start, turns the upsell pref off with
	/// 11111, and opens the career button with both buy buttons hidden.
	/// </summary>
	public virtual void unlockGame()
	{
		PlayerPrefs.SetInt("isGameUnlocked", 123456789);
		PlayerPrefs.SetInt("useUpsellAd", 11111);
		freeGameUnlocked = true;
		buyGameButton.SetActive(false);
		buyGameButtonAmazon.SetActive(false);
		careerButtonLabel.color = new Color(1, 1, 1);
		careerButton.isEnabled = true;
		careerButtonLock.enabled = false;
	}
	
	/// <summary>
	/// Mirror of unlockGame. It writes 11111 over the marker, restores the upsell pref only when
	/// useUpsellAd is set, greys the career label to half intensity, and shows the active store's
	/// buy button.
	/// </summary>
	public virtual void lockGame()
	{
		PlayerPrefs.SetInt("isGameUnlocked", 11111);
		if (useUpsellAd) PlayerPrefs.SetInt("useUpsellAd", 12345);
		freeGameUnlocked = false;
		if (!isAmazonKindle)
		{
			buyGameButton.SetActive(true);
		}
		else
		{
			buyGameButtonAmazon.SetActive(true);
		}
		careerButtonLabel.color = new Color(0.5f, 0.5f, 0.5f);
		careerButton.isEnabled = false;
		careerButtonLock.enabled = true;
	}
	
	/// <summary>
	/// This and purchaseTimedOut only swap the label text; neither sends anything to the FSM or the
	/// store.
	/// </summary>
	public virtual void stillProcessing()
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.stillProcessing".ToString();
		buyGameLocalize.Localize();
	}
	
	public virtual void purchaseTimedOut()
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.timeOut".ToString();
		buyGameLocalize.Localize();
	}
	
	/// <summary>
	/// Asks the active store for SKU details. The label shows the generic buyGameQues text until an
	/// inventory or item-data handler replaces it with a priced prompt.
	/// </summary>
	public virtual void getProducts()
	{
		if (!isAmazonKindle)
		{
			// On Google this runs only after billingSupportedEvent has set the flag, so an earlier
			// call does nothing. The Amazon request below is sent without checking
			// kindleBillingSupported.
			if (androidBillingSupported)
			{
				GoogleIAB.queryInventory(skus);
                buyGameLabel.text = ("").ToString();
				buyGameLocalize.key = "buyGameQues".ToString();
				buyGameLocalize.Localize();
                testLabel.text = ("").ToString();
			}
		}
		else
		{
			AmazonIAP.initiateItemDataRequest(skus);
            buyGameLabel.text = ("").ToString();
			buyGameLocalize.key = "buyGameQues".ToString();
			buyGameLocalize.Localize();
            testLabel.text = ("").ToString();
		}
	}
	
	public virtual void fakeProductsReturned()
	{
	}
	
	/// <summary>
	/// The flag must be set before getProducts runs, because getProducts skips the Google query
	/// while the flag is false.
	/// </summary>
	public virtual void billingSupportedEvent()
	{
		androidBillingSupported = true;
		getProducts();
	}
	
	/// <summary>
	/// Clearing the flag makes testPurchase and getProducts skip Google calls. The FSM is still
	/// told that a response arrived.
	/// </summary>
	public virtual void billingNotSupportedEvent(string error)
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.checkSetting".ToString();
		buyGameLocalize.Localize();
		androidBillingSupported = false;
		mainGuiFSM.Fsm.Event("receivedPurchaseResponse");
	}
	
	/// <summary>
	/// Has no effect unless billing was reported supported. With no owned purchases, the game is
	/// locked and the prompt shows a price. Otherwise the owned unlock_game entries decide the
	/// state.
	/// </summary>
	public virtual void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skusAvailable)
	{
		if (androidBillingSupported)
		{
			int purchaseCount = purchases.Count;
			if (purchaseCount == 0)
			{
				// Reads the first listed SKU, so skusAvailable must hold at least one entry here.
				string price = skusAvailable[0].price;
				// The language pref picks a fixed sentence and splices in the price. For English
				// and price "$1.99" this gives "Would you like to unlock the FULL game for
				// $1.99?". A language not in these branches keeps the earlier buyGameQues text.
				if (PlayerPrefs.GetString("Language") == "English")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Would you like to unlock the FULL game for ", price), "?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "French")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Voudriez-vous acheter le jeu complet pour ", price), "?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "Italian")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Vuoi acquistare il gioco completo per ", price), "?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "Spanish")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("¿Quieres comprar la versión completa del juego por ", price), "?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "German")
				{
					// German places the price mid-sentence; Japanese below puts it first.
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Möchten Sie das komplette Spiel für ", price), " kaufen?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "Japanese")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(price, "でフルゲームを購入しますか?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "Korean")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("정식 게임을 ", price), "에 구입하시겠습니까?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "Chinese")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("你想花", price), "购买完整版游戏吗?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "Arabic")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Would you like to unlock the FULL game for ", price), "?")).ToString();
				}
				else if (PlayerPrefs.GetString("Language") == "Russian")
				{
					buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Хотели бы вы купить полную игру за ", price), "доллара?")).ToString();
				}
				// lockGame runs after the prompt is set and leaves buyGameLabel as it is.
				lockGame();
			}
			else
			{
				// Entries with other product ids are skipped. If several unlock_game entries
				// appear, each one applies in turn and the last decides. A list with no
				// unlock_game entry leaves the state from freeGameCheck as it was.
				int i = 0;
				for (i = 0; i < purchaseCount; i++)
				{
					if (purchases[i].productId == "unlock_game")
					{
						// Any state other than Purchased locks the game again.
						if (purchases[i].purchaseState != GooglePurchase.GooglePurchaseState.Purchased)
						{
							lockGame();
						}
						else
						{
                            buyGameLabel.text = ("").ToString();
							buyGameLocalize.key = "purchase.success".ToString();
							buyGameLocalize.Localize();
							// restoredPurchase goes to the FSM here. purchaseSucceededEvent sends
							// receivedPurchaseResponse instead.
							mainGuiFSM.Fsm.Event("restoredPurchase");
							unlockGame();
						}
					}
				}
			}
		}
	}
	
	public virtual void purchaseCompleteAwaitingVerificationEvent()
	{
	}
	
	/// <summary>
	/// A failed inventory query shows the internet-check message and reports the same FSM event as
	/// the other Google responses.
	/// </summary>
	public virtual void queryInventoryFailedEvent(string error)
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.checkInternet".ToString();
		buyGameLocalize.Localize();
		mainGuiFSM.Fsm.Event("receivedPurchaseResponse");
	}
	
	/// <summary>
	/// Unlocks at once; the purchase object is not inspected.
	/// </summary>
	public virtual void purchaseSucceededEvent(GooglePurchase purchase)
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.success".ToString();
		buyGameLocalize.Localize();
		mainGuiFSM.Fsm.Event("receivedPurchaseResponse");
		unlockGame();
	}
	
	public virtual void purchaseFailedEvent(string errorMessage)
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.fail".ToString();
		buyGameLocalize.Localize();
		mainGuiFSM.Fsm.Event("receivedPurchaseResponse");
	}
	
	public virtual void consumePurchaseSucceededEvent()
	{
	}
	
	public virtual void consumePurchaseFailedEvent()
	{
	}
	
	/// <summary>
	/// Every Amazon handler that reports to the FSM uses AmazonResponse, where the Google handlers
	/// use receivedPurchaseResponse.
	/// </summary>
	public virtual void itemDataRequestFailedEvent()
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.checkInternet".ToString();
		buyGameLocalize.Localize();
		mainGuiFSM.Fsm.Event("AmazonResponse");
	}
	
	/// <summary>
	/// freeGameUnlocked decides the branch. A locked game gets the priced prompt and stays locked;
	/// an unlocked one is confirmed again as a success.
	/// </summary>
	public virtual void itemDataRequestFinishedEvent(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
		if (!freeGameUnlocked)
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("itemDataRequestFinishedEvent. unavailable skus: ", unavailableSkus.Count), ", avaiable items: "), availableItems.Count));
			// availableItems must hold at least one item. unavailableSkus is only logged.
			string price = availableItems[0].price;
			if (PlayerPrefs.GetString("Language") == "English")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Would you like to unlock the FULL game for ", price), "?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Voudriez-vous acheter le jeu complet pour ", price), "?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Vuoi acquistare il gioco completo per ", price), "?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("¿Quieres comprar la versión completa del juego por ", price), "?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Möchten Sie das komplette Spiel für ", price), " kaufen?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(price, "でフルゲームを購入しますか?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("정식 게임을 ", price), "에 구입하시겠습니까?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("你想花", price), "购买完整版游戏吗?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Would you like to unlock the FULL game for ", price), "?")).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				buyGameLabel.text = (RuntimeServices.op_Addition(RuntimeServices.op_Addition("Хотели бы вы купить полную игру за ", price), "доллара?")).ToString();
			}
			// Uses the same language table and lock step as the Google inventory handler.
			lockGame();
		}
		else
		{
			buyGameLabel.text = ("").ToString();
			buyGameLocalize.key = "purchase.success".ToString();
			buyGameLocalize.Localize();
			mainGuiFSM.Fsm.Event("AmazonResponse");
			unlockGame();
		}
	}
	
	public virtual void purchaseFailedEventKindle(string errorMessage)
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.fail".ToString();
		buyGameLocalize.Localize();
		mainGuiFSM.Fsm.Event("AmazonResponse");
	}
	
	/// <summary>
	/// The receipt is not checked; reaching this handler unlocks the game.
	/// </summary>
	public virtual void purchaseSuccessfulEventKindle(AmazonReceipt receipt)
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.success".ToString();
		buyGameLocalize.Localize();
		mainGuiFSM.Fsm.Event("AmazonResponse");
		unlockGame();
	}
	
	public virtual void purchaseUpdatesRequestFailedEvent()
	{
        buyGameLabel.text = ("").ToString();
		buyGameLocalize.key = "purchase.checkInternet".ToString();
		buyGameLocalize.Localize();
		mainGuiFSM.Fsm.Event("AmazonResponse");
	}
	
	/// <summary>
	/// Checks only the first receipt, against skus[0]. A first receipt for another SKU changes
	/// nothing. An empty list starts a new purchase request once the SDK has reported that it is
	/// available.
	/// </summary>
	public virtual void purchaseUpdatesRequestSuccessfulEvent(List<string> revokedSkus, List<AmazonReceipt> receipts)
	{
		// revokedSkus only feeds the log; revoked items do not lock the game here.
		Debug.Log(RuntimeServices.op_Addition("purchaseUpdatesRequestSuccessfulEvent. revoked skus: ", revokedSkus.Count));
		if (receipts.Count > 0)
		{
			Debug.Log(receipts[0]);
			if (receipts[0].sku == skus[0])
			{
				buyGameLabel.text = ("").ToString();
				buyGameLocalize.key = "purchase.success".ToString();
				buyGameLocalize.Localize();
				mainGuiFSM.Fsm.Event("AmazonResponse");
				unlockGame();
			}
		}
		else if (kindleBillingSupported)
		{
			AmazonIAP.initiatePurchaseRequest(skus[0]);
		}
	}
	
	/// <summary>
	/// This is the only place kindleBillingSupported becomes true. testPurchase and
	/// purchaseUpdatesRequestSuccessfulEvent check it.
	/// </summary>
	public virtual void onSdkAvailableEvent(bool isTestMode)
	{
		Debug.Log(RuntimeServices.op_Addition("onSdkAvailableEvent. isTestMode: ", isTestMode));
		kindleBillingSupported = true;
	}
	
	public virtual void onGetUserIdResponseEvent(string userId)
	{
		Debug.Log(RuntimeServices.op_Addition("onGetUserIdResponseEvent: ", userId));
	}
	
	/// <summary>
	/// Unsubscribes the set that matches isAmazonKindle, so that flag must be the same as when
	/// freeGameCheck ran. Removing a freshly created delegate works because delegates compare by
	/// target and method.
	/// </summary>
	public virtual void removeAllListeners()
	{
		if (!isAmazonKindle)
		{
			GoogleIABManager.billingSupportedEvent -= new Action(this.billingSupportedEvent);
			GoogleIABManager.billingNotSupportedEvent -= new Action<string>(this.billingNotSupportedEvent);
			GoogleIABManager.queryInventorySucceededEvent -= new Action<List<GooglePurchase>,List<GoogleSkuInfo>>(this.queryInventorySucceededEvent);
			GoogleIABManager.queryInventoryFailedEvent -= new Action<string>(this.queryInventoryFailedEvent);
			GoogleIABManager.purchaseSucceededEvent -= new Action<GooglePurchase>(this.purchaseSucceededEvent);
			GoogleIABManager.purchaseFailedEvent -= new Action<string>(this.purchaseFailedEvent);
		}
		else
		{
			AmazonIAPManager.itemDataRequestFailedEvent -= new Action(this.itemDataRequestFailedEvent);
			AmazonIAPManager.itemDataRequestFinishedEvent -= new Action<List<string>,List<AmazonItem>>(this.itemDataRequestFinishedEvent);
			AmazonIAPManager.purchaseFailedEvent -= new Action<string>(this.purchaseFailedEventKindle);
			AmazonIAPManager.purchaseSuccessfulEvent -= new Action<AmazonReceipt>(this.purchaseSuccessfulEventKindle);
			AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= new Action(this.purchaseUpdatesRequestFailedEvent);
			AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= new Action<List<string>,List<AmazonReceipt>>(this.purchaseUpdatesRequestSuccessfulEvent);
			AmazonIAPManager.onSdkAvailableEvent -= new Action<bool>(this.onSdkAvailableEvent);
			AmazonIAPManager.onGetUserIdResponseEvent -= new Action<string>(this.onGetUserIdResponseEvent);
		}
	}
	
	/// <summary>
	/// This coroutine and disableRestoreButton each yield for two frames and then end.
	/// </summary>
	public virtual IEnumerator enableRestoreButton()
	{
		yield return null;
		yield return null;
	}
	
	public virtual IEnumerator disableRestoreButton()
	{
		yield return null;
		yield return null;
	}
}
