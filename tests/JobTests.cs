/*
 * Feeds host commands such as press, tap, key and wait to a freshly reset World, then checks what
 * each job leaves behind: log lines, GameProperties and AudioManager statics, encrypted prefs, and
 * the text, sprites and active state of scene objects. Start and Play carry a test from the splash
 * into the menu or into a match, and Shoot and wait commands advance game time. Values set before
 * Start, such as prefs or the win streak, are picked up by the scenes as they load.
 */
using System.Collections.Generic;
using System.IO;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, driven through the host's commands.</summary>
public class JobTests : World {
	[Fact]
	public void StartPlaysTheSplashThenLoadsTheMainMenu() {
		Engine.LoadScene("splash");
		Run("wait 2.9");
		Assert.True(Logged("AdBuddiz Android key set: YOUR_ADBUDDIZ_ANDROID_PUBLISHER_KEY"));
		Assert.True(Logged("AdBuddiz ads cached"));
		Assert.True(Logged("Play Games activated"));
		Assert.True(GameProperties.socialAuthenticated);
		Assert.True(Logged("Play music at volume 1"));
		Assert.True(Logged("Using recorder:Everyplay"));
		// At 2.9 seconds every start-up service has logged but the menu has not loaded; 0.2 more
		// seconds reach it, so the switch falls between 2.9 and 3.1 seconds.
		Assert.False(Logged("scene mainMenu"));
		Run("wait 0.2");
		Assert.True(Logged("scene mainMenu"));
	}

	[Fact]
	public void MainMenuShowsTheBestsAndLeadsToEachScreen() {
		// Prefs written before Start are what the menu shows as best score and streak.
		EncryptedPlayerPrefs.SetInt("bestScore", 7);
		EncryptedPlayerPrefs.SetInt("winStreak", 3);
		Start();
		Assert.Equal("7", TextOf("scoreText"));
		Assert.Equal("3", TextOf("winText"));
		Run("press achievementsButton", "press leaderboardsButton", "wait 2");
		Assert.True(Logged("Play Games achievements UI"));
		Assert.True(Logged("Play Games leaderboards UI"));
		// Exactly one interstitial over the menu visit, both platform screens and two seconds of
		// waiting.
		Assert.Single(log, "AdBuddiz interstitial shown and closed");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("ball"));
		Run("press settingsButton", "press backButton", "press play2Button");
		// The log holds five scene lines; slicing from index 2 drops the two logged during Start
		// and checks the other three in order.
		Assert.Equal(new[] { "scene settings", "scene mainMenu", "scene game" }, log.FindAll(line => line.StartsWith("scene "))[2..]);
		Assert.Equal(2, GameProperties.numberOfPlayers);
		Assert.False(Find<GameTime>("gameManager").player2.isBot);
	}

	[Fact]
	public void NoAdsIsBoughtOnlyWhenTheMarketCompletesThePurchase() {
		// The first menu visit after the start: the store comes up after the menu has started.
		Start();
		Assert.Equal("basket.no_ads", StoreInfo.Goods[0].ItemId);
		Run("press noAdsButton");
		// An unpaid buy leaves ads on and the button in place; only the market purchase event
		// below removes them.
		Assert.True(Logged("Store asked to buy basket.no_ads: unpaid, no purchase completed"));
		Assert.True(GameProperties.shouldShowAds);
		Assert.NotNull(GameObject.Find("noAdsButton"));

		StoreEvents.OnMarketPurchase(BasketAssets.NO_ADS_LIFETIME, "", new Dictionary<string, string> { { "token", "t" } });
		// GameObject.Find sees only active objects, so null means the button is no longer shown.
		Assert.Null(GameObject.Find("noAdsButton"));
		Assert.False(GameProperties.shouldShowAds);
		Assert.True(Logged("Analytics transaction basket.no_ads 0.99 USD"));

		SoomlaStore.RestoreTransactions();
		Assert.True(GameProperties.shouldShowAds);
	}

	[Fact]
	public void SettingsToggleSaveAndReturn() {
		Start();
		Run("press settingsButton", "press soundButton", "press musicButton", "press recordButton");
		Assert.Equal("Sound: off", TextOf("soundOffText"));
		Assert.Equal("Music: off", TextOf("musicOffText"));
		Assert.Equal(0f, AudioManager.soundVolume);
		Assert.Equal(0f, AudioManager.musicPlaying.volume);
		Assert.Contains(log, line => line.StartsWith("Analytics turnMusicOffSettings secondsOnGame="));
		Assert.Equal("ENABLED", Find<Image>("recordButton").sprite.name);
		Assert.True(GameProperties.recordingEnabled);
		// The splash leaves the player authenticated, so the button starts on LOGOUT; two presses
		// go to LOGIN and back.
		Run("press gameServiceButton");
		Assert.Equal("LOGIN", Find<Image>("gameServiceButton").sprite.name);
		Run("press gameServiceButton");
		Assert.Equal("LOGOUT", Find<Image>("gameServiceButton").sprite.name);
		Run("press backButton");
		// The prefs file must hold soundOn=0 as a line of its own once back is pressed.
		Assert.Contains("soundOn=0", File.ReadAllLines(EncryptedPlayerPrefs.path));
		Assert.True(Logged("scene mainMenu"));
	}

	[Fact]
	public void OnePlayerWinExtendsTheStreakAndBringsANewOpponent() {
		GameTime game = Play("play1Button");
		Assert.False(game.tutorial.activeSelf);
		// Ten jump-and-shoot rounds at x 540 take 20 seconds of game time; 1.5 more seconds bring
		// up the result panels.
		Shoot(540, 10);
		Run("wait 1.5");
		Assert.True(game.left.activeSelf && game.won.activeSelf);
		Assert.Equal(1, GameProperties.winStreak);
		Assert.Equal(TextOf("rightHoopScore"), EncryptedPlayerPrefs.GetInt("bestScore").ToString());
		// After 3.5 more seconds the streak is posted, a second interstitial has shown (the first
		// came on the menu) and the new-opponent panel reads 2nd.
		Run("wait 3.5");
		Assert.True(Logged("Play Games score 1 on android_highestWinningStreak"));
		Assert.Equal(2, log.FindAll(line => line == "AdBuddiz interstitial shown and closed").Count);
		Assert.Equal("2nd", TextOf("gameNumber"));
		Assert.False(game.newOpponent.transform.Find("shareButton").gameObject.activeSelf);
		Run("tap 540 1000");
		Assert.True(game.IsPlaying());
	}

	[Fact]
	public void OnePlayerLossOffersARetryWhileOnAStreak() {
		// A streak of 2 set before the match is what the retry screen shows once 25 idle seconds
		// end the match.
		GameProperties.winStreak = 2;
		GameTime game = Play("play1Button");
		Run("wait 25");
		Assert.True(game.retryScreen.activeSelf);
		Assert.Equal("2", game.retryScreen.GetComponent<RetryPanel>().gameNumber.GetComponent<Text>().text);
		Run("press retryButton");
		Assert.True(Logged("Unity Ads video played to the end"));
		Assert.Equal(1, GameProperties.retryTimes);
		Assert.True(game.IsPlaying());

		// With the streak back at 0 the next loss returns to the menu and clears the retry count,
		// while the stored winStreak pref keeps 2.
		GameProperties.winStreak = 0;
		Run("wait 25");
		Assert.True(Logged("scene mainMenu"));
		Assert.Equal(0, GameProperties.retryTimes);
		Assert.Equal(2, EncryptedPlayerPrefs.GetInt("winStreak"));
	}

	[Fact]
	public void TwoPlayersEachMoveOnTheirSideAndCountWins() {
		GameTime game = Play("play2Button");
		float left = game.player1.transform.position.y, right = game.player2.transform.position.y;
		Run("wait 0.3");
		Assert.Equal(left, game.player1.transform.position.y);
		Assert.Equal(right, game.player2.transform.position.y);
		// A tap at x 1000 moves only the second player; Shoot at x 100 plays for the first, whose
		// basket gives the left win.
		Run("tap 1000 1000", "wait 0.3");
		Assert.Equal(left, game.player1.transform.position.y);
		Assert.True(game.player2.transform.position.y > right);
		Shoot(100, 10);
		Run("wait 1.5", "key space");
		Assert.Equal(1, GameProperties.leftWins);
		Assert.Equal("1", TextOf("leftWins"));
		Assert.Equal("0", TextOf("rightWins"));
		Run("press rematchButton");
		Assert.False(game.rematchScreen.activeSelf);
	}

	[Fact]
	public void HudPausesTogglesSoundAndReturnsToTheMenu() {
		Play("play1Button");
		Run("press pauseButton");
		// The countdown text on gameManager stays the same through two paused seconds and changes
		// again within 1.5 seconds of resuming.
		string countdown = TextOf("gameManager");
		Run("wait 2");
		Assert.Equal(countdown, TextOf("gameManager"));
		Assert.Null(GameObject.Find("pauseButton"));
		Run("press soundButton", "press musicButton");
		Assert.Equal("Sound: off", TextOf("soundOffText"));
		Assert.Equal("Music: off", TextOf("musicOffText"));
		Run("press playButton", "wait 1.5");
		Assert.NotEqual(countdown, TextOf("gameManager"));
		Run("press pauseButton", "press menuButton");
		Assert.True(Logged("scene mainMenu"));
		// Leaving for the menu from pause must put the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RecordingRunsThroughAMatchWhenEnabled() {
		Start();
		// Recording is switched on in settings before the match, so Everyplay is recording as play
		// starts.
		Run("press settingsButton", "press recordButton", "press backButton", "press play1Button");
		Assert.Equal("recording", Everyplay.state);
		Run("tap 540 1000", "press pauseButton");
		Assert.Equal("paused", Everyplay.state);
		Run("press playButton");
		Assert.Equal("recording", Everyplay.state);
		Shoot(540, 10);
		Run("wait 1.5");
		Assert.Equal("stopped", Everyplay.state);
		// The metadata line ends with the outcome and a game number of 0 for this first match.
		Assert.Contains(log, line => line.StartsWith("Everyplay metadata score=") && line.EndsWith("outcome=won, game-number=0"));
		Run("wait 3.5", "press shareButton");
		Assert.True(Logged("Everyplay sharing dialog"));
	}

	[Fact]
	public void SocialIdsMapToThePlatform() {
		Start();
		SocialAPISupport social = Find<SocialAPISupport>("SocialAPISupport");
		social.UnlockAchievementWithId("firstWin");
		social.ReportProgressForAchievementId(50, "humiliation");
		social.PostScoreForLeaderboardId(3, GameProperties.leaderboardID);
		// Ids given to SocialAPISupport gain the android_ prefix, an unlock reports progress 100,
		// and the leaderboard id maps to android_highestWinningStreak.
		Assert.True(Logged("Play Games progress android_firstWin 100"));
		Assert.True(Logged("Play Games progress android_humiliation 50"));
		Assert.True(Logged("Play Games score 3 on android_highestWinningStreak"));
	}

	[Fact]
	public void MusicStartsAtTheStoredVolumeAndButtonsClick() {
		EncryptedPlayerPrefs.SetInt("musicOn", 0);
		Start();
		// A stored musicOn of 0 starts the menu music silent; turning music on clicks at full
		// volume and raises the music to 1.
		Assert.True(Logged("Play music at volume 0"));
		Run("press settingsButton", "press musicButton");
		Assert.True(Logged("Play click at volume 1"));
		Assert.Equal(1f, AudioManager.musicPlaying.volume);
	}

	[Fact]
	public void FieldIsColouredAndDecorationsMove() {
		GameTime game = Play("play2Button");
		FieldRandomizer field = game.field;
		Assert.True(field.crowdObject.activeSelf);
		// The back colour comes from its list, and the three props share one colour.
		Assert.Contains(field.fieldBack.color, field.fieldBackColors);
		Assert.Equal(field.fieldLeft.color, field.fieldCenter.color);
		Assert.Equal(field.fieldRight.color, field.fieldCenter.color);
		Transform mover = GameObject.Find("ObjectMover").transform;
		Run("wait 2");
		// The mover flips to face left after two seconds and back after four, staying right of x
		// -8.
		Assert.Equal(-1f, mover.localScale.x);
		Run("wait 2");
		Assert.Equal(1f, mover.localScale.x);
		Assert.True(mover.position.x > -8);
		// Forty samples, 0.1 seconds apart, from two movers are pooled: some must come near 7 and
		// some near 2.5, and none may fall below 2.4, between 4.6 and 6, or above 7.1.
		var heights = new List<float>();
		for (int i = 0; i < 40; i++) {
			Run("wait 0.1");
			heights.Add(GameObject.Find("upDownMovement").transform.position.y);
			heights.Add(game.rightHoop.transform.position.y);
		}
		Assert.Contains(heights, y => y > 6.9f && y < 7.1f);
		Assert.Contains(heights, y => y > 2.4f && y < 2.6f);
		Assert.DoesNotContain(heights, y => y < 2.4f || (y > 4.6f && y < 6) || y > 7.1f);
	}
}
