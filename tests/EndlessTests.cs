/*
 * Plays the endless mode through the Play helper and checks it from outside: each test starts a
 * game, feeds it frames, touches, keys, clicks, spawned circles and catches, then checks scene
 * fields, UI texts, the stored prefs JSON and the log. Some tests set GameManager's static
 * counters directly to reach branches without playing many games, and engine-style equality makes
 * a destroyed object compare equal to null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests
{
	/// <summary>
	/// Every test starts here; Play.Start gets askTutorial 0, and one frame after the click lets
	/// the game scene appear before it is looked up by the name GameScene.
	/// </summary>
	static GameScene StartEndless()
	{
		Play.Start("{\"askTutorial\":0}");
		Play.Run("click PlayButton2(Clone)", "frames 1");
		return Play.Find("GameScene").GetComponent<GameScene>();
	}

	[Fact]
	public void TouchingTheRightHalfCatchesTheNextBlackCircleAndTheWorldScrolls()
	{
		GameScene scene = StartEndless();
		BaseCircleScript first = scene.currentCircle, next = scene.lastBlackCircle;
		// Catch returns what was caught, so this checks the swing lands on the next black circle;
		// afterwards that circle is current and a different last black circle exists.
		Assert.Equal(next.gameObject, Play.Catch(next.transform, touch: true));
		Assert.Equal(next, scene.currentCircle);
		Assert.NotEqual(next, scene.lastBlackCircle);
		Play.Run("frames 50");
		Assert.True(scene.transform.position.y < 0);
		// The shown score is height times ten cut to an int, e.g. height 2.37 gives "23".
		Assert.Equal(((int)(scene.height * 10)).ToString(), Play.Text("HeightText(Clone)"));
		Assert.True(scene.height > 0);
		// Rope length is compared to three decimals: touching at x 600 gives 0.5, then x 100 with
		// the left arrow gives 0.2.
		Play.Run("touch 600 640 10");
		Assert.Equal(0.5f, Play.Crane.GetComponent<CraneScript>().ropeLength, 3);
		Play.Run("touch 100 640 4", "key LeftArrow 2");
		Assert.Equal(0.2f, Play.Crane.GetComponent<CraneScript>().ropeLength, 3);
		Assert.NotEmpty(GL.lines);
	}

	[Fact]
	public void ColouredCirclesSpeedUpScoreReverseAndClearReds()
	{
		GameScene scene = StartEndless();
		CraneScript crane = Play.Crane.GetComponent<CraneScript>();
		// Spawns a circle of the type at the offset and fails unless the catch lands on exactly
		// that circle.
		void CatchNew(GameManager.CIRCLE type, Vector3 offset)
		{
			// Never returns max, since NextDouble stays below 1, whereas Unity's float Range can
			// return max itself.
			BaseCircleScript circle = Play.Spawn(type, offset);
			Assert.Equal(circle.gameObject, Play.Catch(circle.transform));
		}
		CatchNew(GameManager.CIRCLE.BLUE, new Vector3(1.5f, 0, 0));
		Assert.Equal(1.4f, crane.rotationMultiplier, 3);
		CatchNew(GameManager.CIRCLE.YELLOW, new Vector3(0, -1.2f, 0));
		// Leaving the blue undoes its speed-up and uses it up.
		Assert.Equal(1f, crane.rotationMultiplier, 3);
		// Yellow adds 50 to the score above height times ten, e.g. height 3 shows "80".
		Assert.Equal(((int)(scene.height * 10) + 50).ToString(), Play.Text("HeightText(Clone)"));
		CatchNew(GameManager.CIRCLE.GREEN, new Vector3(-1.5f, 0, 0));
		Assert.Equal(-1f, crane.rotationMultiplier, 3);
		// Green reverses the swing: the multiplier becomes -1 and rotationAxis 1.
		Assert.Equal(1, crane.rotationAxis);
		// The bomb clears only the reds that are red now, not a switching one that is black at the moment.
		BaseCircleScript switched = Play.Spawn(GameManager.CIRCLE.RED, new Vector3(2, 2, 0));
		switched.SwitchColorBR();
		// A red circle must exist before the bomb, or the later DoesNotContain check would pass
		// without proving anything.
		Assert.Contains(GameObject.FindGameObjectsWithTag("Circle"), c => c.GetComponent<BaseCircleScript>().circleType == GameManager.CIRCLE.RED);
		// High up the step is 7.5 degrees, reversed too.
		scene.height = 1000;
		CatchNew(GameManager.CIRCLE.BOMB, new Vector3(0, -1, 0));
		Assert.Equal(-7.5f, Play.SwingStep(), 3);
		Play.Run("frames 53");
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Circle"), c => c.GetComponent<BaseCircleScript>().circleType == GameManager.CIRCLE.RED);
		// This goes through the engine's equality, which treats destroyed objects as null, so it
		// checks the switched circle survived the bomb.
		Assert.True(switched != null);
		Assert.Equal(GameManager.CIRCLE.BLACK, switched.circleType);
	}

	[Fact]
	public void ACirclesFirstAppearanceShowsItsHint()
	{
		GameScene scene = StartEndless();
		UnityEngine.UI.Text[] hints = Play.All("InstructionImage(Clone)").Select(h => h.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>()).ToArray();
		// Six hints; only the first two start enabled, and the loop below shows index 2 belongs to
		// blue.
		Assert.Equal(new[] { true, true, false, false, false, false }, hints.Select(h => h.enabled));
		Assert.Equal("Catch black", hints[0].text);
		// At most 500 progress steps, so a blue that never comes fails the test instead of hanging
		// it.
		for (int i = 0; i < 500 && !hints[2].enabled; i++) scene.ProgressGame();
		Assert.Contains(GameObject.FindGameObjectsWithTag("Circle"), c => c.GetComponent<BaseCircleScript>().circleType == GameManager.CIRCLE.BLUE);
		Assert.True(hints[2].enabled);
		Vector3 shown = hints[2].transform.position;
		for (int i = 0; i < 100; i++) scene.ProgressGame();
		// Once shown, the hint keeps its world position through 100 more progress steps.
		Assert.Equal(shown, hints[2].transform.position);
	}

	[Fact]
	public void ModesSpawnTheirPatterns()
	{
		GameScene scene = StartEndless();
		// Each mode must spawn a new black circle carrying that mode.
		foreach (GameScene.GAME_MODE mode in System.Enum.GetValues(typeof(GameScene.GAME_MODE)))
		{
			BaseCircleScript before = scene.lastBlackCircle;
			scene.gameMode = mode;
			scene.ProgressGame();
			Assert.NotEqual(before, scene.lastBlackCircle);
			Assert.Equal(GameManager.CIRCLE.BLACK, scene.lastBlackCircle.circleType);
			Assert.Equal(mode, scene.lastBlackCircle.gameMode);
		}
		// The slide container and the crane-level and both rotation patterns.
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Container").Length);
		// The slide patterns' circles stay within their 1.67 reach.
		for (int i = 0; i < 20; i++)
		{
			Vector3 last = scene.lastBlackCircle.transform.position;
			scene.gameMode = i % 2 == 0 ? GameScene.GAME_MODE.SLIDE_MODE : GameScene.GAME_MODE.RED_SLIDE_MODE;
			scene.ProgressGame();
			// The reach is written as 100/60, about 1.667, with 0.001 slack for float rounding;
			// alternating modes checks both slide kinds.
			Assert.True(Vector3.Distance(last, scene.lastBlackCircle.transform.position) <= 100f / 60f + 0.001f);
		}
	}

	/// <summary>Lets the world scroll a while (a score over 20), then swings the crane into a red circle.</summary>
	static void EndOnRed()
	{
		Play.Run("frames 300");
		Play.Catch(Play.Spawn(GameManager.CIRCLE.RED, new Vector3(0, -1, 0)).transform);
	}

	[Fact]
	public void RedEndsTheGameWithScoreBestAndNewRecordAndRestartStartsAgain()
	{
		GameScene scene = StartEndless();
		EndOnRed();
		string score = Play.Text("HeightText(Clone)");
		Assert.True(int.Parse(score) > 10);
		Assert.Equal(score, Play.Text("FinishText(Clone)"));
		Assert.Equal(score, Play.Text("HighscoreTextScore(Clone)"));
		Assert.Equal("New record!", Play.Text("NewRecordText(Clone)"));
		// Prefs are checked as raw JSON text: best equals the shown score and the play counter is
		// 1 after the first game.
		Assert.Contains("\"best\":" + score, Play.Prefs());
		Assert.Contains("\"playCount1.2\":1", Play.Prefs());
		Transform panel = GameObject.FindWithTag("EndGamePanel").transform;
		foreach (string button in new[] { "HomeButton(Clone)", "LeaderboardButton(Clone)", "RestartButton(Clone)" })
			Assert.Contains(Play.All(button), b => b.transform.parent == panel);
		Play.Run("click RestartButton(Clone)", "frames 60");
		Assert.Null(GameObject.FindWithTag("EndGamePanel"));
		scene = Play.Find("GameScene").GetComponent<GameScene>();
		// A quick, lower score is no record.
		string log = Play.Log(() => Play.Catch(Play.Spawn(GameManager.CIRCLE.RED, new Vector3(0.82f, 0.57f, 0)).transform));
		Assert.True(int.Parse(Play.Text("FinishText(Clone)")) < int.Parse(score));
		// The analytics line counts the restarted game as the second play.
		Assert.Contains("Analytics gameEnd: score=" + Play.Text("FinishText(Clone)") + ", circleGameMode=normal, playCount=2", log);
		Assert.Null(Play.Find("NewRecordText(Clone)"));
		Assert.Equal(score, Play.Text("HighscoreTextScore(Clone)"));
		Play.Run("click HomeButton(Clone) 1", "frames 60");
		Assert.NotNull(Play.Find("MainMenuScene"));
		Assert.Null(GameObject.FindWithTag("EndGamePanel"));
	}

	[Fact]
	public void EveryThirdGameOverTenShowsAHouseAdThenInterstitialsAndARatePopupAfterTen()
	{
		StartEndless();
		GameManager.adCount = 11;
		EndOnRed();
		Transform panel = GameObject.FindWithTag("EndGamePanel").transform;
		Assert.NotNull(Play.Find("GameAd(Clone)"));
		Assert.Equal(panel, Play.Find("RateScreen(Clone)").transform.parent);
		Assert.Contains("\"rated1.2\":1", Play.Prefs());
		Assert.Contains("\"HoppyRunCount\":1", Play.Prefs());
		// The house ad and the rate popup close with their close buttons.
		Play.Run("click CloseButton", "click CloseButton");
		Assert.Null(Play.Find("GameAd(Clone)"));
		Assert.Null(Play.Find("RateScreen(Clone)"));
		Assert.NotNull(GameObject.FindWithTag("EndGamePanel"));

		// Once the house ad was shown this session, the interstitial takes its turns.
		GameManager.adCount = 14;
		GameManager.levelPlayCount = 1;
		Play.Run("click RestartButton(Clone)");
		string log = Play.Log(EndOnRed);
		Assert.Contains("Interstitial ad shown", log);
		Assert.Null(Play.Find("GameAd(Clone)"));
		Assert.Null(Play.Find("RateScreen(Clone)"));
		Assert.True(GameManager.interstitial.IsLoaded());
	}

	[Fact]
	public void LeaderboardSignsInThenShowsTheReportedScores()
	{
		StartEndless();
		EndOnRed();
		string first = Play.Text("FinishText(Clone)");
		string log = Play.Log("click LeaderboardButton(Clone)");
		Assert.Contains("Signed in", log);
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: ", log);
		// The first game's score is absent, so a score from before sign-in does not reach the
		// board; the second game's is listed and no second sign-in is logged.
		Assert.DoesNotContain(first, log);
		Play.Run("click RestartButton(Clone)");
		EndOnRed();
		log = Play.Log("click LeaderboardButton(Clone)");
		Assert.DoesNotContain("Signed in", log);
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: " + Play.Text("FinishText(Clone)"), log);
	}
}
