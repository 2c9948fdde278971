using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Builds the four scenes with what the scripts look up or use, as the editor's scene files would.</summary>
public static class Scenes {
	public static void Register() {
		Engine.scenes["splash"] = Splash;
		Engine.scenes["mainMenu"] = MainMenu;
		Engine.scenes["settings"] = SettingsScene;
		Engine.scenes["game"] = Game;
	}

	static void Splash() {
		GameObject splash = Make("splashScreen");
		splash.AddComponent<AudioSource>().clip = new AudioClip { name = "jingle" };
		splash.AddComponent<splashScreen>().nextSceneName = "mainMenu";

		GameObject properties = Make("GameProperties");
		properties.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		properties.AddComponent<GameProperties>();

		GameObject audio = Make("AudioManager");
		AudioSource click = audio.AddComponent<AudioSource>();
		click.clip = new AudioClip { name = "click" };
		audio.AddComponent<AudioManager>().clickObj = click;

		GameObject recorder = Make("GameRecorder");
		recorder.AddComponent<GameRecorder>();
		Make("Everyplay", recorder.transform).AddComponent<RecorderEveryplay>();
		Make("Kamcord", recorder.transform).AddComponent<RecorderKamcord>();

		GameObject social = Make("SocialAPISupport");
		AchievementsInfo achievements = social.AddComponent<AchievementsInfo>();
		achievements.achievementsIds = new[] { "firstWin", "humiliation", "winStreak5" };
		achievements.androidIds = new[] { "android_firstWin", "android_humiliation", "android_winStreak5" };
		achievements.iOSIds = new[] { "ios_firstWin", "ios_humiliation", "ios_winStreak5" };
		LeaderboardsInfo leaderboards = social.AddComponent<LeaderboardsInfo>();
		leaderboards.leaderboardsIds = new[] { GameProperties.leaderboardID };
		leaderboards.androidIds = new[] { "android_" + GameProperties.leaderboardID };
		leaderboards.iOSIds = new[] { "ios_" + GameProperties.leaderboardID };
		SocialAPISupport support = social.AddComponent<SocialAPISupport>();
		support.achievements = achievements;
		support.leaderboards = leaderboards;
	}

	static void MainMenu() {
		mainMenu menu = Make("mainMenu").AddComponent<mainMenu>();
		menu.zoneID = "rewardedVideo";
		menu.scoreText = Label("scoreText", "");
		menu.winText = Label("winText", "");
		ButtonFor("play1Button", menu.Play1Player);
		ButtonFor("play2Button", menu.Play2Players);
		ButtonFor("settingsButton", menu.GoToSettings);
		ButtonFor("achievementsButton", menu.ShowAchievements);
		ButtonFor("leaderboardsButton", menu.ShowLeaderboards);
		menu.noAdsButton = ButtonFor("noAdsButton", menu.buyNoAds);
		Make("InAppBillings").AddComponent<InAppBillings>();

		menuGame backdrop = Make("gameManager").AddComponent<menuGame>();
		Ground();
		GameObject ball = Ball();
		backdrop.player1 = Player("player1", -6, true, ball);
		backdrop.player2 = Player("player2", 6, false, ball);
		backdrop.player1.isBot = backdrop.player2.isBot = true;
	}

	static void SettingsScene() {
		Settings settings = Make("Settings").AddComponent<Settings>();
		GameObject sound = ButtonFor("soundButton", settings.SoundButton);
		settings.soundOnText = Label("soundOnText", "Sound: on", sound.transform);
		settings.soundOffText = Label("soundOffText", "Sound: off", sound.transform);
		GameObject music = ButtonFor("musicButton", settings.MusicButton);
		settings.musicOnText = Label("musicOnText", "Music: on", music.transform);
		settings.musicOffText = Label("musicOffText", "Music: off", music.transform);
		settings.restoreButton = ButtonFor("restoreButton", settings.RestorePurchases);
		settings.recordButton = ButtonFor("recordButton", settings.EnabledDisableRecording);
		settings.gameServiceButton = ButtonFor("gameServiceButton", settings.SignInSignOut);
		settings.gameServiceLogo = Make("gameServiceLogo");
		settings.gameServiceLogo.AddComponent<Image>();
		settings.googlePlayLogo = new Sprite { name = "googlePlayLogo" };
		settings.gameCenterLogo = new Sprite { name = "gameCenterLogo" };
		ButtonFor("backButton", settings.GoBackToMenu);
	}

	static void Game() {
		GameObject manager = Make("gameManager");
		manager.AddComponent<Text>();
		GameTime game = manager.AddComponent<GameTime>();
		game.time = 20;

		FieldRandomizer field = Make("FieldRandomizer").AddComponent<FieldRandomizer>();
		field.fieldBack = Make("fieldBack", field.transform, 0, 5).AddComponent<SpriteRenderer>();
		field.fieldLeft = Make("fieldLeft", field.transform, -5, 0).AddComponent<SpriteRenderer>();
		field.fieldRight = Make("fieldRight", field.transform, 5, 0).AddComponent<SpriteRenderer>();
		field.fieldCenter = Make("fieldCenter", field.transform, 0, 0).AddComponent<SpriteRenderer>();
		field.fieldBackColors = new[] { new Color(0.2f, 0.4f, 0.2f), new Color(0.6f, 0.4f, 0.2f), new Color(0.2f, 0.3f, 0.6f) };
		field.fieldPropsColors = new[] { new Color(1, 1, 1), new Color(1, 0.8f, 0), new Color(0.8f, 0.1f, 0.1f) };
		field.fieldSetup = new[] { "0,1", "2,0" };
		field.crowdObject = Make("crowd", field.transform, 0, 7, false);
		field.crowdObject.AddComponent<SpriteRenderer>();
		game.field = field;

		Ground();
		GameObject ball = Ball();
		game.player1 = Player("player1", -3, true, ball);
		game.player2 = Player("player2", 3, false, ball);
		game.leftHoop = Hoop("leftHoop", -7, game.player1.gameObject);
		game.rightHoop = Hoop("rightHoop", 7, game.player2.gameObject);

		foreach (float x in new[] { -9f, 9f }) {
			GameObject obstacle = Make("obstacle", null, x, 8);
			obstacle.tag = "Obstacle";
			obstacle.AddComponent<BoxCollider2D>();
		}
		GameObject mover = Make("ObjectMover", null, 0, 8);
		mover.AddComponent<SpriteRenderer>();
		mover.AddComponent<Rigidbody2D>().gravityScale = 0;
		mover.AddComponent<BoxCollider2D>();
		mover.AddComponent<ObjectMover>().speed = 3;
		GameObject upDown = Make("upDownMovement", null, 0, 6);
		upDown.AddComponent<SpriteRenderer>();
		upDown.AddComponent<upDownMovement>().minSpeed = 1;
		Make("limit", upDown.transform, 0, 7);

		game.announcerText = Label("announcer", "", null, false);
		game.left = Label("left", "Left player wins", null, false);
		game.right = Label("right", "Right player wins", null, false);
		game.won = Label("won", "Match over", null, false);
		game.tutorial = Label("tutorial", "Tap to jump, tap in the air to shoot", null, false);

		GameObject cameraObject = Make("Main Camera");
		GameHUD hud = cameraObject.AddComponent<GameHUD>();
		hud.gameManager = manager;
		hud.pauseButton = ButtonFor("pauseButton", hud.Pause);
		hud.playButton = ButtonFor("playButton", hud.Pause, null, false);
		hud.pausePanel = Make("pausePanel", null, 0, 0, false);
		GameObject sound = ButtonFor("soundButton", hud.SoundButton, hud.pausePanel.transform);
		hud.soundOnText = Label("soundOnText", "Sound: on", sound.transform);
		hud.soundOffText = Label("soundOffText", "Sound: off", sound.transform);
		GameObject music = ButtonFor("musicButton", hud.MusicButton, hud.pausePanel.transform);
		hud.musicOnText = Label("musicOnText", "Music: on", music.transform);
		hud.musicOffText = Label("musicOffText", "Music: off", music.transform);
		ButtonFor("menuButton", hud.GoBackToMenu, hud.pausePanel.transform);

		game.newOpponent = Label("newOpponent", "New opponent!", null, false);
		NewOpponentPanel newOpponent = game.newOpponent.AddComponent<NewOpponentPanel>();
		newOpponent.gameNumberText = Label("gameNumber", "", game.newOpponent.transform);
		GameObject share = Make("shareButton", game.newOpponent.transform);
		ShareVideoButton shareButton = share.AddComponent<ShareVideoButton>();
		share.AddComponent<Image>();
		share.AddComponent<Button>().onClick = shareButton.ShowSharingDialog;

		game.rematchScreen = Label("rematch", "Rematch?", null, false);
		RematchPanel rematch = game.rematchScreen.AddComponent<RematchPanel>();
		rematch.leftScoreText = Label("leftWins", "", game.rematchScreen.transform);
		rematch.rightScoreText = Label("rightWins", "", game.rematchScreen.transform);
		ButtonFor("rematchButton", hud.Rematch, game.rematchScreen.transform);

		game.retryScreen = Make("retry", null, 0, 0, false);
		RetryPanel retry = game.retryScreen.AddComponent<RetryPanel>();
		retry.gameNumber = Label("gameNumber", "", game.retryScreen.transform);
		retry.bestStreakText = Label("bestStreakText", "New record!", game.retryScreen.transform);
		retry.leftForbestStreakText = Label("leftForbestStreakText", "wins to beat your best streak", game.retryScreen.transform);
		retry.retryButton = ButtonFor("retryButton", retry.RetryPressed, game.retryScreen.transform);
	}

	static GameObject Hoop(string name, float x, GameObject owner) {
		GameObject hoop = Make(name, null, x, 4.5f);
		hoop.tag = "Hoop";
		hoop.AddComponent<SpriteRenderer>();
		BoxCollider2D box = hoop.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(1.5f, 1);
		hoop.AddComponent<AudioSource>().clip = new AudioClip { name = "swish" };
		hoopBehaviour behaviour = hoop.AddComponent<hoopBehaviour>();
		behaviour.owner = owner;
		behaviour.scoreText = Label(name + "Score", "0");
		behaviour.minSpeed = behaviour.maxSpeed = 1;
		Make("limit", hoop.transform, x, 2.5f);
		return hoop;
	}

	static GameObject Ground() {
		GameObject ground = Make("ground", null, 0, -0.5f);
		ground.tag = "Ground";
		ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
		return ground;
	}

	static GameObject Ball() {
		GameObject ball = Make("ball");
		ball.tag = "ball";
		ball.AddComponent<SpriteRenderer>();
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		ball.AddComponent<TrailRenderer>().material = new Material();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<ballBehaviour>();
		GameObject ring = Make("hoopCollider", ball.transform);
		ring.tag = "hoopCollider";
		BoxCollider2D box = ring.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(0.3f, 0.3f);
		return Engine.Prefab(ball);
	}

	static PlayerController Player(string name, float x, bool leftSide, GameObject ball) {
		GameObject go = Make(name, null, x, 1);
		go.tag = "Player";
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
		go.AddComponent<AudioSource>();
		PlayerController player = go.AddComponent<PlayerController>();
		float side = leftSide ? 1 : -1;
		Make("anchor", go.transform, x + 0.3f * side, 1.8f);
		player.head = Make("head", go.transform, x, 1.8f);
		player.body = Make("body", go.transform, x, 1);
		player.arm_b = Make("arm_b", go.transform, x - 0.3f, 1.2f);
		player.arm_f = Make("arm_f", go.transform, x + 0.3f, 1.2f);
		foreach (GameObject part in new[] { player.head, player.body, player.arm_b, player.arm_f }) part.AddComponent<SpriteRenderer>();
		player.ballSprite = Make("ballSprite", go.transform, x + 0.3f * side, 2.2f);
		player.ballSprite.AddComponent<SpriteRenderer>();
		player.whiteShirts = Sprites("whiteShirtLeft", "whiteShirtRight");
		player.blackShirts = Sprites("blackShirtLeft", "blackShirtRight");
		player.whiteHeads = Sprites("whiteHead1", "whiteHead2");
		player.blackHeads = Sprites("blackHead1", "blackHead2");
		player.arms = Sprites("whiteArm", "blackArm");
		player.ball = ball;
		player.ballForce = new Vector2(10 * side, 3);
		player.jumpForce = new Vector2(0, 8);
		player.shootDelay = 1;
		player.botDelay = 0.5f;
		player.leftSide = leftSide;
		player.tint = leftSide ? new Color(1, 0.5f, 0) : new Color(0, 0.6f, 1);
		return player;
	}

	static Sprite[] Sprites(params string[] names) {
		return Array.ConvertAll(names, name => new Sprite { name = name });
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true) {
		var go = new GameObject(name) { activeSelf = active };
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Label(string name, string text, Transform parent = null, bool active = true) {
		GameObject go = Make(name, parent, 0, 0, active);
		go.AddComponent<Text>().text = text;
		return go;
	}

	static GameObject ButtonFor(string name, Action click, Transform parent = null, bool active = true) {
		GameObject go = Make(name, parent, 0, 0, active);
		go.AddComponent<Image>();
		go.AddComponent<Button>().onClick = click;
		return go;
	}
}
