/*
 * Runs one basketball match: it counts the clock down, blocks play while an overlay panel is open,
 * starts sudden death on a tie, decides the winner, and then schedules the next screen. Each
 * frame, Update checks the tutorial, new-opponent, rematch and retry panels in that order, and the
 * clock only runs when none of them is open. When time runs out, EndRegularTime reads both hoop
 * scores and hands off to EndGame, which records analytics and saved bests and uses Invoke to pick
 * a follow-up. The follow-up is an ad or Reset for a new match, Replay for a retry, or a return to
 * the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class GameTime : MonoBehaviour {

	/// <summary>
	/// Match length in seconds; timeUpdate is reset to this at Start and in ResetGameState.
	/// </summary>
	public float time;

	public GameObject leftHoop;
	public GameObject rightHoop;

	public GameObject announcerText;

	public PlayerController player1;
	public PlayerController player2;

	public GameObject left;
	public GameObject right;

	public GameObject won;

	public GameObject	tutorial;
	public bool tutorialActive;


	public GameObject newOpponent;
	public bool newOpponentActive;

	public GameObject rematchScreen;
	public bool rematchScreenActive;

	public GameObject retryScreen;
	public bool retryScreenActive;

	/// <summary>
	/// Set once an ad attempt has been made so prepareNewMatch offers at most one ad per wait;
	/// ResetGameState and the ad handlers clear it.
	/// </summary>
	private bool triedShowing;

	public FieldRandomizer field;

	private SocialAPISupport social;

	/// <summary>
	/// Score snapshots taken by EndRegularTime: rScore holds the left hoop's score and lScore the
	/// right hoop's. Sudden death zeroes both and compares live scores against them.
	/// </summary>
	private int lScore;
	private int rScore;

	private float timeUpdate;

	private bool suddenDeath;

	private bool gameEnded;

	public virtual void Start () {
		// Cleared here so the humiliation count sent with the endGame analytics event covers only
		// this scene's matches.
		GameProperties.numberOfHumiliations = 0;

		timeUpdate = time;

		if(GameProperties.numberOfPlayers == 1)
			player2.isBot = true;
		else
			player2.isBot = false;

		player1.SetupForLeftCourtSide();
		player2.SetupForRightCourtSide();

		if(tutorial != null && !tutorial.activeSelf) {
			OpenTutorial();
		}

		// A GameObject named exactly SocialAPISupport must exist in the scene, because
		// GameObject.Find returns null otherwise and the call would throw.
		social = GameObject.Find("SocialAPISupport").GetComponent<SocialAPISupport>();
	}

	private void OpenTutorial() {
		tutorialActive = true;
		tutorial.SetActive(tutorialActive);
		GameRecorder.StartRecording();
	}

	private void CloseTutorial() {
		tutorialActive = false;
		tutorial.SetActive(tutorialActive);
	}

	/// <summary>
	/// Returns true while the tutorial is open, so Update skips the clock; any touch closes it.
	/// </summary>
	private bool ProcessTutorial() {
		if(tutorialActive) {
			if(Input.touchCount > 0) {
				CloseTutorial();
			}
		}

		return tutorialActive;
	}

	private void OpenRetry() {
		retryScreenActive = true;
		retryScreen.GetComponent<RetryPanel>().Setup();
		retryScreen.SetActive(retryScreenActive);
	}

	private void CloseRetry() {
		retryScreenActive = false;
		retryScreen.SetActive(retryScreenActive);
		GameRecorder.StartRecording();
	}

	/// <summary>
	/// Nothing here closes the retry panel; it stays open until RetryVideoWatchedTillTheEnd is
	/// called.
	/// </summary>
	private bool ProcessRetry() {
		return retryScreenActive;
	}

	private void OpenRematch() {
		rematchScreenActive = true;
		rematchScreen.GetComponent<RematchPanel>().SetupWithScores(
			GameProperties.leftWins,
			GameProperties.rightWins
		);
		rematchScreen.SetActive(rematchScreenActive);
	}

	private void CloseRematch() {
		rematchScreenActive = false;
		rematchScreen.SetActive(rematchScreenActive);
		GameRecorder.StartRecording();
	}

	private bool ProcessRematch() {
		return rematchScreenActive;
	}

	public void Rematch() {
		CloseRematch();
	}
	
	private void OpenNewOpponent() {
		newOpponentActive = true;
		// The panel shows the number of the upcoming game, so a streak of 2 is shown as game 3.
		newOpponent.GetComponent<NewOpponentPanel>().SetupWithGameNumber(GameProperties.winStreak + 1);
		newOpponent.SetActive(newOpponentActive);
		social.PostScoreForLeaderboardId(GameProperties.winStreak, GameProperties.leaderboardID);
	}

	private void CloseNewOpponent() {
		newOpponentActive = false;
		newOpponent.SetActive(newOpponentActive);
		GameRecorder.StartRecording();
	}

	private bool ProcessNewOpponent() {
		if(newOpponentActive) {
			if(Input.touchCount > 0) {
				bool canClosePanel = false;

				if(GameRecorder.CanRecord()) {
					// Touch y counts up from the bottom of the screen, so when recording is
					// possible only touches in the upper two thirds close the panel. For example,
					// with a 1920-pixel screen only y > 640 counts.
					if(Input.GetTouch(0).position.y > (Screen.height * 1 / 3)) {
						canClosePanel = true;
					}
				} else {
					canClosePanel = true;
				}

				if(canClosePanel) {
					CloseNewOpponent();
				}
			}
		}

		return newOpponentActive;
	}

	public virtual void Update () {

		if(ProcessTutorial()) {
			return;
		}

		if(ProcessNewOpponent()) {
			return;
		}

		if(ProcessRematch()) {
			return;
		}

		if(ProcessRetry()) {
			return;
		}

		// The countdown runs only while no panel is open, because each Process check above returns
		// early.
		timeUpdate -= Time.deltaTime;
		
		if(suddenDeath) {
			int leftScore = leftHoop.GetComponent<hoopBehaviour>().GetScore();
			int rightScore = rightHoop.GetComponent<hoopBehaviour>().GetScore();
			
			
			// After a tie, both snapshots are zeroed. For a 3-3 tie, the first frame sees 3 > 0
			// and calls EndRegularTime, which re-snapshots 3-3 and returns. Later, when the left
			// hoop reaches 4, 4 - 3 > 0 triggers again and that call ends the game.
			if(leftScore - rScore > 0 || rightScore - lScore > 0) {
				EndRegularTime();
			}
		} else if(timeUpdate < 0 && !suddenDeath) {
			// EndRegularTime keeps being called on later frames after this, because timeUpdate
			// drops below zero again; EndGame's gameEnded guard stops it from running twice.
			timeUpdate = 0;
			EndRegularTime();
		} else {
			SetTime(((int)timeUpdate).ToString());
		}

		if(gameEnded) {
			if(Input.GetKey("space")) {
				Reset();
			}
		}
	}

	private void SetTime(string theText) {
		this.GetComponent<Text>().text = theText;
	}

	private void EndRegularTime() {
		rScore = leftHoop.GetComponent<hoopBehaviour>().GetScore();
		lScore = rightHoop.GetComponent<hoopBehaviour>().GetScore();

		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("ball");
		int ballsAlive = 0;
		
		foreach (GameObject obj in gameObjects ) {
			// A ball with countTimer above zero is still counted as in the air, so regular time
			// waits for it to land.
			if(obj.GetComponent<ballBehaviour>().countTimer > 0)
				ballsAlive++;
		}
		
		// não acaba jogo sem acabar as bolas no ar
		if(ballsAlive > 0 && !suddenDeath)
			return;
		
		if(lScore > rScore) {
			left.SetActive(true);
			right.SetActive(false);
			EndGame();
		}
		else if(rScore > lScore) {
			left.SetActive(false);
			right.SetActive(true);
			EndGame();
		}
		// SUDDEN DEATH KK
		else {
			// só uma vez
			if(suddenDeath)
				return;
			
			suddenDeath = true;
			lScore = 0;
			rScore = 0;
			
			won.SetActive(false);
			left.SetActive(false);
			right.SetActive(false);
			
			setAnnouncerText("Sudden Death!");
		}
	}

	public bool IsPlaying() {
		return !gameEnded && !tutorialActive && !newOpponentActive && !retryScreenActive && !rematchScreenActive;
	}

	public void Humilliation() {
		GameProperties.numberOfHumiliations++;
		setAnnouncerText("Humiliation!!!");
	}

	private void setAnnouncerText(string theText) {
		if(announcerText == null) {
			return;
		}
		
		announcerText.SetActive(true);
		
		announcerText.GetComponent<Text>().text = theText;
		// Invoke refers to the method by its name string. Each call schedules its own hide, so a
		// second message shown within 2.5 s is hidden when the first timer runs out.
		Invoke("disableAnnouncerText", 2.5F);
	}
	
	void disableAnnouncerText() {
		if(announcerText == null) {
			return;
		}
		
		announcerText.SetActive(false);
	}

	private void ResetGameState() {
		triedShowing = false;
		suddenDeath = false;
		gameEnded = false;

		leftHoop.GetComponent<hoopBehaviour>().Reset();
		rightHoop.GetComponent<hoopBehaviour>().Reset();
		timeUpdate = time;

		SetTime(((int)timeUpdate).ToString());
		won.SetActive(false);
		left.SetActive(false);
		right.SetActive(false);

		disableAnnouncerText();
	}

	/// <summary>
	/// Only single-player matches are replayed: the match state is reset and the retry panel opens
	/// instead of the new-opponent panel.
	/// </summary>
	private void Replay() {
		if(GameProperties.numberOfPlayers != 1)
			return;

		ResetGameState();

		if(GameProperties.numberOfPlayers == 1) {
			player2.SetupForRightCourtSide();

			OpenRetry();
		}
	}
	
	private void Reset () {
		ResetGameState();

		if(field != null) {
			field.Setup();
		}

		// Single player reconfigures only the bot side and shows the next opponent; two players
		// reset both sides and show the rematch score panel.
		if(GameProperties.numberOfPlayers == 1) {
			player2.SetupForRightCourtSide();

			OpenNewOpponent();
		} else {
			player1.SetupForLeftCourtSide();
			player2.SetupForRightCourtSide();

			OpenRematch();
		}
	}

	private void EndGame() {
		// Guards against repeated calls, since Update can keep reaching EndRegularTime after the
		// game has been decided.
		if(gameEnded) {
			return;
		}

		gameEnded = true;
		won.SetActive(true);

		int rightScore = rightHoop.GetComponent<hoopBehaviour>().GetScore();
		int leftScore = leftHoop.GetComponent<hoopBehaviour>().GetScore();

		GameRecorder.StopRecording();

		var metaData = new Dictionary<string, object>();
		metaData.Add("score", rightScore+"-"+leftScore);
		// "won" means the right hoop outscored the left, the same comparison that lScore > rScore
		// makes below.
		metaData.Add("outcome", rightScore>leftScore?"won":"lost");
		
		int winStreak = EncryptedPlayerPrefs.GetInt("winStreak");
		metaData.Add("game-number", winStreak.ToString());

		GameRecorder.SetMetadata(metaData);

		if(GameProperties.numberOfPlayers == 1) {
			// The stored best score only ever rises, and it is compared against the right hoop's
			// score.
			int bestScore = EncryptedPlayerPrefs.GetInt("bestScore");
			if(bestScore < rightScore) {
				EncryptedPlayerPrefs.SetInt("bestScore", rightScore);
				EncryptedPlayerPrefs.Save();
			}
		}
		
		string eventName = "endGame";
		
		var parameters = new Dictionary<string, object>()
		{
			{"leftScore", rightScore},
			{"rightScore", leftScore},
			{"numberOfHumiliations", GameProperties.numberOfHumiliations},
			{"winStreak", GameProperties.winStreak},
			{"retryTimes", GameProperties.retryTimes}
		};
		
		Analytics.CustomEvent(eventName, parameters);

		// A single-player win increases the streak and moves to a new opponent. A loss first saves
		// the streak as a best if it is higher. After a loss, a streak above zero leads to a
		// retry; a streak of zero goes back to the menu.
		if(lScore > rScore && GameProperties.numberOfPlayers == 1) {
			GameProperties.winStreak++;
			Invoke("prepareNewMatch", 3.5F);
		} else {
			UpdateWinStreak();
			if(GameProperties.numberOfPlayers == 2) {
				if(lScore > rScore) {
					GameProperties.leftWins++;
				} else {
					GameProperties.rightWins++;
				}
				Invoke("prepareNewMatch", 3.5F);
			} else {
				string functionName = "goBackToMainMenu";
				
				if(GameProperties.winStreak > 0) {
					functionName = "prepareSameMatch";
				}
				
				Invoke(functionName, 3.5F);
			}
		}
	}

	private void UpdateWinStreak() {
		if(GameProperties.numberOfPlayers == 1) {
			int bestWinStreak = EncryptedPlayerPrefs.GetInt("winStreak");

			if(bestWinStreak < GameProperties.winStreak) {
				EncryptedPlayerPrefs.SetInt("winStreak", GameProperties.winStreak);
				EncryptedPlayerPrefs.Save();
			}
		}
	}

	private void prepareNewMatch() {
		if(IsReady()) {
			// If an ad is shown, Reset is not called here; the hide and fail handlers below call
			// it.
			if(GameProperties.shouldShowAds && triedShowing == false && UnityAdsHelper.canShow()) {
				ShowAd();
			} else {
				triedShowing = true;
				Reset();
			}
		} else {
			Reset();
		}
	}

	private void prepareSameMatch() {
		Replay();
	}

	public void goBackToMainMenu () {
		// Clears every session counter before the main menu scene loads.
		GameProperties.winStreak = 0;
		GameProperties.leftWins = 0;
		GameProperties.rightWins = 0;
		GameProperties.retryTimes = 0;

		Application.LoadLevel("mainMenu");
	}

	#region AdBuddiz

	/// <summary>
	/// Each subscription here is paired with an unsubscribe in OnDisable, so handlers are only
	/// attached while this component is enabled.
	/// </summary>
	private void OnEnable() {
		//Subscribe to AdBuddiz Events
		AdBuddizManager.didFailToShowAd += DidFailToShowAd;
		AdBuddizManager.didCacheAd += DidCacheAd;
		AdBuddizManager.didShowAd += DidShowAd;
		AdBuddizManager.didClick += DidClick;
		AdBuddizManager.didHideAd += DidHideAd;
	}
	
	private void OnDisable() {
		AdBuddizManager.didFailToShowAd -= DidFailToShowAd;
		AdBuddizManager.didCacheAd -= DidCacheAd;
		AdBuddizManager.didShowAd -= DidShowAd;
		AdBuddizManager.didClick -= DidClick;
		AdBuddizManager.didHideAd -= DidHideAd;
	}
	
	//Called if an ad fails to show for some reason (for example if no internet)
	private void DidFailToShowAd(string adBuddizError) {
		// Clears the flag and resets, so a failed ad still leads on to the next match.
		triedShowing = false;
		Reset();
	}
	
	//Called when an ad is cached and ready to be shown
	private void DidCacheAd() {}
	
	//Called when an ad is shown
	private void DidShowAd() {}
	
	//Called when an ad is clicked
	private void DidClick() {
	}
	
	//Called when an ad is closed (user closed it, or clicked it)
	public virtual void DidHideAd() {
		triedShowing = false;
		Reset();
	}

	private bool IsReady()
	{
		return UnityAdsHelper.IsReady();
	}

	public void ShowAd()
	{
		triedShowing = true;
		UnityAdsHelper.ShowInterstitial();
	}

	private void RewardUserAndUpdateCooldownTime()
	{
		triedShowing = false;
		Reset();
	}
	#endregion

	/// <summary>
	/// Closes the retry panel and restarts recording; the retry count is sent with the next endGame
	/// event.
	/// </summary>
	public void RetryVideoWatchedTillTheEnd() {
		CloseRetry();
		GameProperties.retryTimes++;
	}
}
