using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	static readonly Color locked = new Color(226 / 255f, 110 / 255f, 110 / 255f), open = new Color(0.2588f, 0.2588f, 0.2588f), done = new Color(102 / 255f, 202 / 255f, 124 / 255f);

	static string Status(string start) => "\"LevelStatus\":\"" + start.PadRight(96, '0') + "\"";

	static LevelGameScene StartLevel(int level, string status = "1")
	{
		Play.Start("{" + Status(status) + "}");
		Play.Run("click PlayButton1(Clone)", $"click LevelButton(Clone) {level}");
		return Play.Find("LevelGameScene").GetComponent<LevelGameScene>();
	}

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
		Assert.Contains(Status("21"), Play.Prefs());
		Assert.Contains("\"LevelPlayCount\":1", Play.Prefs());
		Assert.Equal(1, scene.levelCount);
		Assert.Equal("1", Play.Text("HeightText(Clone)"));
		Play.Run("frames 1");
		// Level 1: a red circle between the start and the target.
		Assert.Equal(new Vector3(0, -2.2f, 0).ToString(), Circle(GameManager.CIRCLE.RED).position.ToString());
	}

	[Fact]
	public void RedEndsTheLevelWithItsPanelAndRestartPlaysItAgain()
	{
		LevelGameScene scene = StartLevel(1, "21");
		Play.Run("frames 1");
		Play.Catch(Circle(GameManager.CIRCLE.RED));
		Assert.Equal(LevelGameScene.GAME_STATE.GAME_END, scene.gameState);
		Transform panel = GameObject.FindWithTag("EndGamePanel").transform;
		Assert.Equal("1", Play.Text("FinishText(Clone)"));
		foreach (string button in new[] { "HomeButton(Clone)", "LevelMenuButton(Clone)", "RestartButton(Clone)", "LeaderboardButton(Clone)", "UnlockButton(Clone)" })
			Assert.Contains(Play.All(button), b => b.transform.parent == panel);
		Assert.Null(Play.Find("SkipButton(Clone)"));
		Assert.Contains("\"LevelPlayCount\":1", Play.Prefs());
		Play.Run("click RestartButton(Clone)", "frames 60");
		Assert.Null(GameObject.FindWithTag("EndGamePanel"));
		Assert.Equal(LevelGameScene.GAME_STATE.GAME_PLAY, Play.Find("LevelGameScene").GetComponent<LevelGameScene>().gameState);
		Assert.Equal(2, GameManager.GetRetryCount());
	}
}
