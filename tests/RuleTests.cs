/*
 * Tests single rules by reaching a scene through Start or Play, then calling panels, the field or
 * the recorders directly, or placing balls by hand. Throw builds a ball from a player's prefab at
 * a set height above or below a hoop with a set vertical speed, so scoring is tested without
 * jump-and-shoot input. Two tests register or wrap scene builders in Engine.scenes to load the
 * recorders arranged differently.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : World {
	[Fact]
	public void NewOpponentPanelWritesOrdinals() {
		GameTime game = Play("play1Button");
		NewOpponentPanel panel = game.newOpponent.GetComponent<NewOpponentPanel>();
		foreach (string expected in new[] { "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "22nd", "112th" }) {
			// The slice drops the two-letter suffix, so 112th gives 112, which must be written
			// back as 112th rather than 112nd.
			panel.SetupWithGameNumber(int.Parse(expected[..^2]));
			Assert.Equal(expected, panel.gameNumberText.GetComponent<Text>().text);
		}
	}

	[Fact]
	public void RetryPanelShowsANewRecordOrTheWinsStillNeeded() {
		GameTime game = Play("play1Button");
		RetryPanel panel = game.retryScreen.GetComponent<RetryPanel>();
		// With a stored best of 5: at streak 2 the panel shows 4 with the still-needed text, and
		// at 5, equal to the best, it shows 5 with the record text.
		EncryptedPlayerPrefs.SetInt("winStreak", 5);
		GameProperties.winStreak = 2;
		panel.Setup();
		Assert.Equal("4", panel.gameNumber.GetComponent<Text>().text);
		Assert.True(panel.leftForbestStreakText.activeSelf && !panel.bestStreakText.activeSelf);
		GameProperties.winStreak = 5;
		panel.Setup();
		Assert.Equal("5", panel.gameNumber.GetComponent<Text>().text);
		Assert.True(panel.bestStreakText.activeSelf && !panel.leftForbestStreakText.activeSelf);
	}

	[Fact]
	public void GameRecorderTakesTheLowestPriorityAndIgnoresPauseWhileIdle() {
		// Kamcord and Everyplay are children of GameRecorder here, and Everyplay is the one
		// chosen.
		Engine.scenes["recorders"] = () => {
			var recorder = new GameObject("GameRecorder");
			recorder.AddComponent<GameRecorder>();
			new GameObject("Kamcord").AddComponent<RecorderKamcord>().transform.parent = recorder.transform;
			new GameObject("Everyplay").AddComponent<RecorderEveryplay>().transform.parent = recorder.transform;
		};
		Engine.LoadScene("recorders");
		Assert.True(Logged("Using recorder:Everyplay"));
		// No recording has started, so pause and resume log nothing.
		GameRecorder.PauseRecording();
		GameRecorder.ResumeRecording();
		Assert.DoesNotContain(log, line => line.Contains("Paused") || line.Contains("Resumed"));
	}

	[Fact]
	public void AMatchEndsAndResetsWithNoRecorderChosenAndNoAnnouncer() {
		// Wraps the registered splash builder so both recorders are unparented and GameRecorder
		// has none to choose.
		var splash = Engine.scenes["splash"];
		Engine.scenes["splash"] = () => {
			splash();
			GameObject.Find("Everyplay").transform.parent = null;
			GameObject.Find("Kamcord").transform.parent = null;
		};
		GameTime game = Play("play2Button");
		// With no announcer text and no recorder the match still ends in a left win and the
		// rematch screen.
		game.announcerText = null;
		Shoot(100, 10);
		Run("wait 5");
		Assert.Equal(1, GameProperties.leftWins);
		Assert.True(game.rematchScreen.activeSelf);
	}

	static GameObject Throw(PlayerController owner, GameObject hoop, float height, float speed) {
		// A negative height places the ball below the hoop; speed sets only the vertical velocity.
		var ball = (GameObject)Object.Instantiate(owner.ball, hoop.transform.position + new Vector3(0, height, 0), new Quaternion());
		ball.GetComponent<ballBehaviour>().owner = owner.gameObject;
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed);
		return ball;
	}

	[Fact]
	public void BallsScoreOnceOnTheWayDownAndDoubleThroughTheShootersOwnHoop() {
		GameTime game = Play("play2Button");
		hoopBehaviour hoop = game.rightHoop.GetComponent<hoopBehaviour>();
		// Player 2's ball falling through the right hoop scores 2 and brings Humiliation; lifting
		// it back above and dropping it again adds nothing, so each ball scores once.
		GameObject own = Throw(game.player2, game.rightHoop, 0.8f, -2);
		Run("wait 0.2");
		Assert.Equal(2, hoop.GetScore());
		Assert.Equal("Humiliation!!!", TextOf("announcer"));
		own.transform.position = game.rightHoop.transform.position + new Vector3(0, 1.5f, 0);
		own.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -3);
		Run("wait 0.5");
		Assert.Equal(2, hoop.GetScore());
		// A ball rising from below is invalid and scores nothing; player 1's falling ball then
		// adds 1, making 3.
		GameObject rising = Throw(game.player1, game.rightHoop, -0.8f, 5);
		Run("wait 0.2");
		Assert.False(rising.GetComponent<ballBehaviour>().IsValidBall());
		Assert.Equal(2, hoop.GetScore());
		Throw(game.player1, game.rightHoop, 0.8f, -2);
		Run("wait 0.2");
		Assert.Equal(3, hoop.GetScore());
	}

	[Fact]
	public void SuddenDeathEndsOnTheNextBasket() {
		GameTime game = Play("play2Button");
		// No basket for 20.5 seconds brings Sudden Death with no winner, still none a second
		// later, and the next basket wins at once.
		Run("wait 20.5");
		Assert.Equal("Sudden Death!", TextOf("announcer"));
		Assert.False(game.won.activeSelf);
		Run("wait 1");
		Assert.False(game.won.activeSelf);
		Throw(game.player1, game.rightHoop, 0.8f, -2);
		Run("wait 0.2");
		Assert.True(game.won.activeSelf && game.left.activeSelf);
	}

	[Fact]
	public void BotDelaysNarrowWithTheWinStreak() {
		// At streak 1 the delays sit in 0.8 to 1.3 and 1.3 to 1.8 seconds; raising the streak to 5
		// mid-match narrows both within four seconds, so the bot picks them again during play.
		GameProperties.winStreak = 1;
		PlayerController bot = Play("play1Button").player2;
		Run("wait 1");
		Assert.InRange(bot.botDelay, 0.8f, 1.3f);
		Assert.InRange(bot.shootDelay, 1.3f, 1.8f);
		GameProperties.winStreak = 5;
		Run("wait 4");
		Assert.InRange(bot.botDelay, 0.2f, 0.5f);
		Assert.InRange(bot.shootDelay, 0.5f, 1f);
	}

	[Fact]
	public void FieldPresetsPickBackAndPropColours() {
		FieldRandomizer field = Play("play2Button").field;
		// Preset 1 uses back colour 2 and props colour 0; an id equal to the preset count leaves
		// the back colour as it was.
		field.fieldId = 1;
		field.Setup();
		Assert.Equal(field.fieldBackColors[2], field.fieldBack.color);
		Assert.Equal(field.fieldPropsColors[0], field.fieldLeft.color);
		field.fieldBack.color = new Color(0, 0, 0);
		field.fieldId = field.fieldSetup.Length;
		field.Setup();
		Assert.Equal(new Color(0, 0, 0), field.fieldBack.color);
	}

	[Fact]
	public void TheMenuPlaysOnceItsInterstitialClosesAndSoundComesBack() {
		Start();
		// The interstitial of the first visit has closed, so the s key starts a game.
		Assert.True(Logged("AdBuddiz interstitial shown and closed"));
		Run("key s");
		Assert.True(Logged("scene game"));
		// Sound off, a click, sound on, a click: the second click is heard again.
		Run("press pauseButton", "press soundButton", "press musicButton", "press soundButton", "press musicButton");
		Assert.Equal("Play click at volume 0", log.FindAll(line => line.StartsWith("Play click"))[2]);
		Assert.Equal("Play click at volume 1", log.Last(line => line.StartsWith("Play click")));
	}
}
