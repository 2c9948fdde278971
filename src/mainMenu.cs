/*
 * Main menu. Start subscribes to store and ad events and OnDestroy unsubscribes them. Store setup
 * treats the first store good as the no-ads item and sets GameProperties.shouldShowAds from its
 * balance. Best score and win streak come from encrypted prefs. Update may show one interstitial
 * per menu load, and the buttons or the "s" key set the player count and load the game.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {

	public string zoneID;

	public GameObject noAdsButton;
	public GameObject scoreText;
	public GameObject winText;

	private bool triedShowing = false;
	private bool showing = false;
	/// <summary>
	/// Static, so the goods list outlives menu reloads. buyNoAds depends on it being filled by
	/// store setup.
	/// </summary>
	private static List<VirtualGood> lifetimeVGS = null; 

	void Start() {
		triedShowing = false;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		AdBuddizManager.didHideAd += RewardUserAndUpdateCooldownTime;
		// If the store was initialized before this menu loaded, its event has already passed, so
		// setup runs directly.
		if (SoomlaStore.Initialized) {
			SetupWithStoreInfo();
		}
		int bestScore = EncryptedPlayerPrefs.GetInt ("bestScore",0);
		scoreText.GetComponent<Text>().text = bestScore.ToString();
		int winStreak = EncryptedPlayerPrefs.GetInt ("winStreak",0);
		winText.GetComponent<Text> ().text = winStreak.ToString ();
	}

	void OnDestroy() {
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
		StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactionsFinished;
		StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
		AdBuddizManager.didHideAd -= RewardUserAndUpdateCooldownTime;
	}

	public void onSoomlaStoreInitialized() {
		SetupWithStoreInfo ();
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		if (pvi.ID == BasketAssets.NO_ADS_LIFETIME_PRODUCT_ID) {
			MarketItem mi = ((PurchaseWithMarket)pvi.PurchaseType).MarketItem;
			
			// sending analytics transactions
			string token = null;
			string receiptBase64 = null;
			// Token and signature are optional in extra; a missing one is passed to Analytics as
			// null.
			if (extra.ContainsKey("token")) {
				token = extra["token"];
			}
			if (extra.ContainsKey("signature")) {
				receiptBase64 = extra["signature"];
			}
			
			// The price and currency code come from the market item of the item's purchase type.
			Analytics.Transaction(pvi.ID, System.Convert.ToDecimal(mi.Price), mi.MarketCurrencyCode, token, receiptBase64);
			
			noAdsButton.SetActive(false);
			GameProperties.shouldShowAds = false;
		}
	}

	public void onRestoreTransactionsFinished(bool success) {
		SetupWithStoreInfo ();
	}

	private void SetupWithStoreInfo() {
		lifetimeVGS = StoreInfo.Goods;

		var numLifetimeVGS = 0;

		// With no goods the balance stays 0, so ads stay enabled.
		if(lifetimeVGS.Count > 0) {
			numLifetimeVGS = StoreInventory.GetItemBalance(lifetimeVGS[0].ItemId);
		}

		if(numLifetimeVGS > 0) {
			noAdsButton.SetActive(false);
			GameProperties.shouldShowAds = false;
		} else {
			GameProperties.shouldShowAds = true;
		}


	}

	public void buyNoAds() {
		AudioManager.Click();

		// Before store setup the list is null, and the click does nothing.
		if (lifetimeVGS == null || lifetimeVGS.Count == 0) {
			return;
		}
		VirtualGood noAdsGood = lifetimeVGS[0];
		try {
			StoreInventory.BuyItem(noAdsGood.ItemId);
		}
		catch (UnityEngine.UnityException e) {
			Debug.Log("SOOMLA/UNITY " + e.Message);
		}
	}


	bool IsReady() {
		return UnityAdsHelper.IsReady(zoneID);
	}

	public void ShowAd() {
		triedShowing = true;
		showing = true;
		UnityAdsHelper.ShowInterstitial ();
	}

	/// <summary>
	/// Fires when AdBuddiz hides an ad and only clears the showing flag, which unblocks the "s"
	/// shortcut.
	/// </summary>
	private void RewardUserAndUpdateCooldownTime() {
		showing = false;
	}

	void Update () {
		// Once an ad is ready, triedShowing becomes true on either branch. Since only Start resets
		// it, at most one ad is attempted per menu load.
		if (IsReady()) {
			if (GameProperties.shouldShowAds && !triedShowing && UnityAdsHelper.canShow()) {
				ShowAd();
			}
			else {
				triedShowing = true;
			}
		}
		// The shortcut starts the game with the current numberOfPlayers unless an ad is marked as
		// showing.
		if (!showing && Input.GetKey ("s")) {
			GoToGame ();
		}
	}

	void Select1P() {
		GameProperties.numberOfPlayers = 1;
	}
	
	void Select2P() {
		GameProperties.numberOfPlayers = 2;
	}
	
	public void Play1Player() {
		AudioManager.Click();
		
		Select1P ();
		GoToGame ();
	}
	
	public void Play2Players() {
		AudioManager.Click();
		
		Select2P ();
		GoToGame ();
	}
	
	private void GoToGame() {
		// The analytics event is sent before the scene change so it records the chosen player
		// count.
		Analytics.CustomEvent("startGame", new Dictionary<string, object>() {
			{"numberOfPlayers", GameProperties.numberOfPlayers }
		});

		Application.LoadLevel ("game");
	}
	
	public void GoToSettings() {
		AudioManager.Click();
		
		Application.LoadLevel ("settings");
	}

	public void ShowAchievements() {
		Social.ShowAchievementsUI ();
	}

	public void ShowLeaderboards() {
		Social.ShowLeaderboardUI ();
	}
}
