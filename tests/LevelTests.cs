/*
 * Drives the level mode end to end through the Play harness: each test writes a prefs file with a
 * 96-digit level status, clicks through the menus or calls scene methods directly, then checks the
 * scene's state, the UI objects, the static GameManager fields and the prefs written back.
 * StartLevel and LoseThreeTimes are the shared setups, and Catch is what moves the crane onto a
 * chosen circle. Most tests run one frame after a level starts before looking up its circles. The
 * tests share static GameManager state, which is why the harness disables test parallelization for
 * the assembly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Expected button colours in the level menu: locked for status 0, open for 1, done for 2; with
	/// status "21" the first three buttons show done, open, locked.
	/// </summary>
	static readonly Color locked = new Color(226 / 255f, 110 / 255f, 110 / 255f), open = new Color(0.2588f, 0.2588f, 0.2588f), done = new Color(102 / 255f, 202 / 255f, 124 / 255f);

	/// <summary>
	/// Builds the prefs member for the level status, one digit per level, padded with '0' to all 96
	/// levels; Status("21") gives "21" and 94 zeros, meaning level 0 done, level 1 open and the
	/// rest locked. Because it is also used with Assert.Contains on the prefs file, it matches only
	/// when the whole 96-digit string was written.
	/// </summary>
	static string Status(string start) => "\"LevelStatus\":\"" + start.PadRight(96, '0') + "\"";

	/// <summary>
	/// The level must be open in the given status, since a locked button does not start its level;
	/// Find would then return null and GetComponent would throw. The default "1" opens only level
	/// 0.
	/// </summary>
	static LevelGameScene StartLevel(int level, string status = "1")
	{
		Play.Start("{" + Status(status) + "}");
		Play.Run("click PlayButton1(Clone)", $"click LevelButton(Clone) {level}");
		return Play.Find("LevelGameScene").GetComponent<LevelGameScene>();
	}

	/// <summary>
	/// First throws when no circle of that type exists, so callers let the level build for a frame
	/// before looking one up.
	/// </summary>
	static Transform Circle(GameManager.CIRCLE type) =>
		GameObject.FindGameObjectsWithTag("Circle").First(c => c.GetComponent<BaseCircleScript>().circleType == type).transform;

	[Fact]
	public void LevelMenuColoursTheButtonsAndTurnsPagesBySwipeOrTap()
	{
		Play.Start("{" + Status("21") + "}");
		Play.Run("click PlayButton1(Clone)");
		GameObject[] buttons = Play.All("LevelButton(Clone)");
		Assert.Equal(96, buttons.Length);
		Assert.Equal("95", buttons[95].transform.GetChild(0).GetComponent<Text>().text);
		Assert.Equal(new[] { done, open, locked }, buttons.Take(3).Select(b => b.GetComponent<Image>().color));
		// The second page's container starts one screen to the right (anchorMax.x of 2); a turn to
		// that page moves it to 1 and a turn back restores 2.
		RectTransform page2 = Play.All("EmptyCanvasContainer(Clone)")[1].GetComponent<RectTransform>();
		Assert.Equal(2f, page2.anchorMax.x, 2);
		Play.Run("swipe 600 100 40", "frames 60");
		Assert.Equal(1f, page2.anchorMax.x, 2);
		Assert.Equal(1f, Play.Find("LevelMenuImage2(Clone)").GetComponent<Image>().color.a);
		// A quick flick counts as a tap towards its direction.
		Play.Run("swipe 300 400 5", "frames 60");
		Assert.Equal(2f, page2.anchorMax.x, 2);
		// A locked level does not start.
		Play.Run("click LevelButton(Clone) 2");
		Assert.Null(Play.Find("LevelGameScene"));
		Play.Run("click HomeButton(Clone)");
		Assert.NotNull(Play.Find("MainMenuScene"));
	}

	[Fact]
	public void TheRetriedLevelsPageOpensFirst()
	{
		Play.Start("{" + Status("1") + "}");
		// Level 48 opens the menu on the second page while 47 stays on the first, so the page
		// boundary lies between them; going home and back rebuilds the menu with the new
		// retryLevel.
		GameManager.retryLevel = 48;
		Play.Run("click PlayButton1(Clone)");
		Assert.Equal(1f, Play.All("EmptyCanvasContainer(Clone)")[1].GetComponent<RectTransform>().anchorMax.x, 2);
		GameManager.retryLevel = 47;
		Play.Run("click HomeButton(Clone)", "click PlayButton1(Clone)");
		Assert.Equal(2f, Play.All("EmptyCanvasContainer(Clone)")[1].GetComponent<RectTransform>().anchorMax.x, 2);
	}

	[Fact]
	public void CatchingTheTargetCompletesTheLevelSavesItAndLoadsTheNext()
	{
		LevelGameScene scene = StartLevel(0);
		Assert.Equal("0", Play.Text("HeightText(Clone)"));
		Play.Catch(Circle(GameManager.CIRCLE.YELLOW));
		// Winning level 0 marks it done and opens level 1 ("21"), counts one play and moves the
		// scene on to level 1.
		Assert.Contains(Status("21"), Play.Prefs());
		Assert.Contains("\"LevelPlayCount\":1", Play.Prefs());
		Assert.Equal(1, scene.currentLevel);
		Assert.Equal("1", Play.Text("HeightText(Clone)"));
		Play.Run("frames 1");
		// Level 1: a red circle between the start and the target.
		Assert.Equal(new Vector3(0, -2.2f, 0).ToString(), Circle(GameManager.CIRCLE.RED).position.ToString());
		// Restart reads the prefs file again, so these values prove the status was saved and not
		// just held in memory.
		Play.Restart();
		Assert.Equal(new[] { 2, 1, 0 }, GameManager.levelStatus.Take(3));
	}

	[Fact]
	public void UnlockAllOpensEveryLevelThatIsNotDone()
	{
		Play.Start("{\"UnlockAll\":1,\"LevelStatus\":\"2020\"}");
		Assert.True(GameManager.unlockAll);
		// bestLevel follows the highest done level (2 here) even across the gap at level 1; every
		// 0 becomes 1 while each 2 stays, including levels beyond the four stored digits.
		Assert.Equal(2, GameManager.bestLevel);
		Assert.Equal(new[] { 2, 1, 2, 1, 1 }, GameManager.levelStatus.Take(5));
		Assert.Equal(1, GameManager.levelStatus[95]);
	}

	[Fact]
	public void RedEndsTheLevelWithItsPanelAndRestartPlaysItAgain()
	{
		LevelGameScene scene = StartLevel(1, "21");
		Play.Run("frames 1");
		Play.Catch(Circle(GameManager.CIRCLE.RED));
		Assert.Equal(LevelGameScene.GAME_STATE.GAME_END, scene.gameState);
		Transform panel = GameObject.FindWithTag("EndGamePanel").transform;
		// Level 1 loses on the red circle on its first try, so no skip button is offered yet, and
		// the loss still counts as a play.
		Assert.Equal("1", Play.Text("FinishText(Clone)"));
		foreach (string button in new[] { "HomeButton(Clone)", "LevelMenuButton(Clone)", "RestartButton(Clone)", "LeaderboardButton(Clone)", "UnlockButton(Clone)" })
			Assert.Contains(Play.All(button), b => b.transform.parent == panel);
		Assert.Null(Play.Find("SkipButton(Clone)"));
		Assert.Contains("\"LevelPlayCount\":1", Play.Prefs());
		Play.Run("click RestartButton(Clone)", "frames 60");
		Assert.Null(GameObject.FindWithTag("EndGamePanel"));
		Assert.Equal(LevelGameScene.GAME_STATE.GAME_PLAY, Play.Find("LevelGameScene").GetComponent<LevelGameScene>().gameState);
		// One loss followed by one restart leaves the retry count at 2.
		Assert.Equal(2, GameManager.GetRetryCount());
	}

	[Fact]
	public void TheYellowBombTurnsTheFirstCircleIntoTheTarget()
	{
		// "1".PadLeft(36, '2') is 35 twos then a 1, so levels 0 to 34 are done and level 35 is
		// open.
		LevelGameScene scene = StartLevel(35, "1".PadLeft(36, '2'));
		Play.Run("frames 1");
		Transform bomb = Circle(GameManager.CIRCLE.YELLOW_BOMB);
		Assert.Equal(bomb.gameObject, Play.Catch(bomb));
		// Catching the bomb leaves the crane on it and turns the level's first circle into the
		// yellow target, which is then caught to finish the level.
		Assert.Equal(GameManager.CIRCLE.YELLOW, scene.firstCircle.circleType);
		Play.Catch(scene.firstCircle.transform);
		Assert.Equal(36, scene.currentLevel);
		Assert.Equal(2, GameManager.levelStatus[35]);
	}

	[Fact]
	public void MysteryCirclesActAsTheTypeTheyHide()
	{
		// Levels 0 to 86 done and 87 open; the two hidden circles are sorted by their hidden type
		// so the black one is caught first and only the red one ends the game.
		LevelGameScene scene = StartLevel(87, "1".PadLeft(88, '2'));
		Play.Run("frames 1");
		BaseCircleScript[] mystery = GameObject.FindGameObjectsWithTag("Circle").Select(c => c.GetComponent<BaseCircleScript>())
			.Where(c => c.circleType == GameManager.CIRCLE.MYSTERY).OrderBy(c => c.orgType).ToArray();
		Assert.Equal(new[] { GameManager.CIRCLE.BLACK, GameManager.CIRCLE.RED }, mystery.Select(c => c.orgType));
		Assert.Equal(mystery[0].gameObject, Play.Catch(mystery[0].transform));
		Assert.Equal(LevelGameScene.GAME_STATE.GAME_PLAY, scene.gameState);
		Assert.Equal(mystery[1].gameObject, Play.Catch(mystery[1].transform));
		Assert.Equal(LevelGameScene.GAME_STATE.GAME_END, scene.gameState);
	}

	[Fact]
	public void BluesAfterAGreenSpeedTheReversedSwingUpToTheSameCaps()
	{
		StartLevel(0);
		Play.Run("frames 1");
		foreach (GameManager.CIRCLE type in new[] { GameManager.CIRCLE.GREEN }.Concat(Enumerable.Repeat(GameManager.CIRCLE.BLUE, 8)))
		{
			// Each new circle is placed one unit to the right of the crane's current circle, the
			// way the game spawns one; Catch returning that object confirms each catch landed on
			// it.
			BaseCircleScript circle = Play.Spawn(type, new Vector3(1, 0, 0));
			Assert.Equal(circle.gameObject, Play.Catch(circle.transform));
		}
		// After the green and eight blues the multiplier is negative, so the swing runs the other
		// way; the multiplier and the measured per-frame step are checked against separate values.
		Assert.Equal(-10.54f, Play.Crane.GetComponent<LevelCraneScript>().rotationMultiplier, 2);
		Assert.Equal(-7.5f, Play.SwingStep(), 3);
	}

	[Fact]
	public void AfterTheLastLevelACongratulationsPanelShows()
	{
		LevelGameScene scene = StartLevel(95, "1".PadLeft(96, '2'));
		Play.Run("frames 1");
		// LevelCompleted is called directly instead of catching a target, since only its handling
		// of the last level is under test.
		scene.LevelCompleted();
		Assert.Equal("Congratulations! You completed all levels!", Play.Text("FinishText(Clone)"));
		Assert.Equal(GameObject.FindWithTag("EndGamePanel").transform, Play.Find("FinishText(Clone)").transform.parent);
		// "2".PadLeft(96, '2') is 96 twos: every level done, including the last.
		Assert.Contains(Status("2".PadLeft(96, '2')), Play.Prefs());
	}

	[Fact]
	public void EveryFifthPlayShowsAnAdAndTheRatePanelComesOncePastLevel24()
	{
		LevelGameScene scene = StartLevel(0);
		// Starting from 4 plays, this win makes the fifth, which logs the interstitial ad.
		GameManager.levelPlayCount = 4;
		Assert.Contains("Interstitial ad shown", Play.Log(() => Play.Catch(Circle(GameManager.CIRCLE.YELLOW))));
		Assert.Contains("\"LevelPlayCount\":5", Play.Prefs());
		// A loss on the tenth play shows the house ad first, and past level 24 the rate panel.
		GameManager.levelPlayCount = 9;
		GameManager.bestLevel = 25;
		Play.Run("frames 1");
		Play.Catch(Circle(GameManager.CIRCLE.RED));
		Assert.NotNull(Play.Find("GameAd(Clone)"));
		Assert.Equal(GameObject.FindWithTag("EndGamePanel").transform, Play.Find("RateScreen(Clone)").transform.parent);
		// rated is set once the rate panel shows, which is why the loss after the restart brings
		// no rate panel.
		Assert.True(GameManager.rated);
		// Two CloseButton clicks are needed, one for each overlay.
		Play.Run("click CloseButton", "click CloseButton");
		Assert.Null(Play.Find("GameAd(Clone)"));
		Assert.Null(Play.Find("RateScreen(Clone)"));
		Play.Run("click RestartButton(Clone)", "frames 1");
		Play.Catch(Circle(GameManager.CIRCLE.RED));
		Assert.Null(Play.Find("RateScreen(Clone)"));
	}

	[Fact]
	public void HudButtonsLeaveForTheMenus()
	{
		StartLevel(0);
		Play.Run("click LevelMenuButton(Clone)");
		Assert.NotNull(Play.Find("LevelScene"));
		Assert.Equal(96, Play.All("LevelButton(Clone)").Length);
		Play.Run("click LevelButton(Clone) 0", "click HomeButton(Clone)");
		Assert.NotNull(Play.Find("MainMenuScene"));
		Assert.Null(Play.Find("LevelGameScene"));
	}

	static LevelGameScene LoseThreeTimes(int level, string status)
	{
		// Loses by catching the red circle three times, restarting after the first two losses
		// only, so the third loss leaves the end panel up; the scene is looked up again after the
		// losses.
		LevelGameScene scene = StartLevel(level, status);
		for (int play = 0; play < 3; play++)
		{
			Play.Run("frames 1");
			Play.Catch(Circle(GameManager.CIRCLE.RED));
			if (play < 2) Play.Run("click RestartButton(Clone)");
		}
		return Play.Find("LevelGameScene").GetComponent<LevelGameScene>();
	}

	[Fact]
	public void UnlockAllIsRefusedAsUnpaid()
	{
		LoseThreeTimes(1, "21");
		// The store is not set to paid here, so the purchase logs a failure and unlockAll, level
		// 2's lock and the saved UnlockAll stay as they were.
		Assert.Contains("failed", Play.Log("click UnlockButton(Clone)"));
		Assert.False(GameManager.unlockAll);
		Assert.Equal(0, GameManager.levelStatus[2]);
		Assert.Contains("\"UnlockAll\":0", Play.Prefs());
	}

	[Theory]
	[InlineData(ShowResult.Finished)]
	[InlineData(ShowResult.Skipped)]
	public void AVideoAfterThreeRetriesUnlocksAndStartsTheNextLevel(ShowResult result)
	{
		LoseThreeTimes(1, "21");
		Advertisement.SetResultForTests(result);
		// A finished and a skipped video both count; level 2 becomes open but not done ("211") and
		// starts playing.
		Play.Run("click SkipButton(Clone)", "frames 60");
		LevelGameScene scene = Play.Find("LevelGameScene").GetComponent<LevelGameScene>();
		Assert.Equal(2, scene.currentLevel);
		Assert.Equal(LevelGameScene.GAME_STATE.GAME_PLAY, scene.gameState);
		Assert.Contains(Status("211"), Play.Prefs());
	}

	[Fact]
	public void NoSkipIsOfferedBeforeTheThirdTryForAnOpenNextLevelOrWithAllUnlocked()
	{
		StartLevel(1, "21");
		Play.Run("frames 1");
		// First case: a single loss offers no skip.
		Play.Catch(Circle(GameManager.CIRCLE.RED));
		Assert.Null(Play.Find("SkipButton(Clone)"));
		// Second case: level 2 is already open ("211"), so three losses offer no skip.
		LoseThreeTimes(1, "211");
		Assert.Null(Play.Find("SkipButton(Clone)"));
		LoseThreeTimes(1, "21");
		Play.Run("click RestartButton(Clone)", "frames 1");
		// Third case: after three losses and a restart, unlockAll is set before the fourth loss,
		// and no skip is offered.
		GameManager.unlockAll = true;
		Play.Catch(Circle(GameManager.CIRCLE.RED));
		Assert.Null(Play.Find("SkipButton(Clone)"));
	}

	[Fact]
	public void AFailedVideoChangesNothing()
	{
		LevelGameScene scene = LoseThreeTimes(1, "21");
		Advertisement.SetResultForTests(ShowResult.Failed);
		// A failed video keeps the end panel state and leaves level 2 locked.
		Play.Run("click SkipButton(Clone)");
		Assert.Equal(LevelGameScene.GAME_STATE.GAME_END, scene.gameState);
		Assert.Equal(0, GameManager.levelStatus[2]);
	}

	[Fact]
	public void EveryLevelBuildsItsLayoutWithACrane()
	{
		Play.Start("{" + Status("1") + "}");
		// SceneManager here is the game's own component, whose StartLevel is called directly so
		// locked levels can be built too.
		SceneManager sceneManager = Play.Find("SceneManager").GetComponent<SceneManager>();
		for (int level = 0; level < GameManager.levelCount; level++)
		{
			sceneManager.StartLevel(level);
			// Two frames let each level lay out its circles and put the crane on the first one
			// before the checks.
			Play.Run("frames 2");
			LevelGameScene scene = Play.Find("LevelGameScene").GetComponent<LevelGameScene>();
			Assert.Equal(level, scene.currentLevel);
			Assert.Equal(scene.firstCircle.transform, Play.Crane.parent);
			Assert.True(GameObject.FindGameObjectsWithTag("Circle").Length > 1);
			Assert.Equal(LevelGameScene.GAME_STATE.GAME_PLAY, scene.gameState);
		}
	}
}
