/*
 * Checks the main menu and the stored settings: each test starts on fresh or given prefs, clicks
 * menu buttons, then asserts on the static GameManager fields, the music AudioSource, the created
 * UI objects and the prefs file written back. Purchases are checked both on the default unpaid
 * store, where they are refused, and after SetPaidForTests(true), where both products take effect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheMainMenuAndWritesTheDefaultSettings()
	{
		Play.Start();
		foreach (string button in new[] { "PlayButton1", "PlayButton2", "TutorialButton", "MusicButton", "ExitButton", "CreditsButton", "HoppyButton", "AdButton" })
			Assert.NotNull(Play.Find(button + "(Clone)").GetComponent<Button>());
		Assert.NotNull(Play.Find("NameImage(Clone)"));
		// A start with no prefs writes the defaults: music on, the tutorial question enabled, ads
		// shown, level 0 open and level 1 locked.
		Assert.Contains("\"MusicOn\":1", Play.Prefs());
		Assert.Contains("\"askTutorial\":1", Play.Prefs());
		Assert.True(GameManager.showAd);
		Assert.Equal(1, GameManager.levelStatus[0]);
		Assert.Equal(0, GameManager.levelStatus[1]);
	}

	[Fact]
	public void SettingsAreReadBackFromThePrefs()
	{
		Play.Start("{\"MusicOn\":0,\"askTutorial\":0,\"rad\":1,\"LevelStatus\":\"2221\",\"UnlockAll\":0}");
		Assert.False(GameManager.musicOn);
		Assert.False(GameManager.askTutorial);
		// "rad":1 turns ads off, and a stored MusicOn of 0 keeps the menu music from starting.
		Assert.False(GameManager.showAd);
		Assert.Equal(2, GameManager.bestLevel);
		// A short stored string unlocks only the first missing level, and only after a completed one.
		Assert.Equal(new[] { 2, 2, 2, 1, 0 }, GameManager.levelStatus.Take(5));
		Assert.False(Play.Find("SceneManager").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void MusicButtonTogglesTheMusicPersistsItAndSwapsTheSprites()
	{
		Play.Start();
		AudioSource music = Play.Find("SceneManager").GetComponent<AudioSource>();
		Sprite[] atlas = Resources.LoadAll<Sprite>("Sprites/mainmenuatlas");
		Assert.True(music.isPlaying);
		Play.Run("click MusicButton(Clone)");
		Assert.False(music.isPlaying);
		Assert.Contains("\"MusicOn\":0", Play.Prefs());
		Button button = Play.Find("MusicButton(Clone)").GetComponent<Button>();
		// Sprites are compared by name against fixed positions in the loaded atlas: turning music
		// off shows one sprite with another as the pressed sprite, and turning it back on shows a
		// third.
		Assert.Equal(atlas[7].name, button.GetComponent<Image>().sprite.name);
		Assert.Equal(atlas[6].name, button.spriteState.pressedSprite.name);
		Play.Run("click MusicButton(Clone)");
		Assert.True(music.isPlaying);
		Assert.Equal(atlas[9].name, button.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void CreditsOpenOverABackdropAndTheirHomeButtonClosesBoth()
	{
		Play.Start();
		Play.Run("click CreditsButton(Clone)", "frames 1");
		Assert.NotNull(Play.Find("PanelImage(Clone)"));
		// The credits screen is the Canvas's last child, so it is drawn above the menu and the
		// backdrop.
		Assert.Equal("CreditsScreen(Clone)", GameObject.Find("Canvas").transform.GetChild(GameObject.Find("Canvas").transform.childCount - 1).gameObject.name);
		// "HomeButton" without "(Clone)" is the button inside the credits screen, not the menu's
		// own.
		Play.Run("click HomeButton");
		Assert.Null(Play.Find("CreditsScreen(Clone)"));
		Assert.Null(Play.Find("PanelImage(Clone)"));
		Assert.NotNull(Play.Find("PlayButton1(Clone)"));
	}

	[Fact]
	public void ExitQuitsAndTheStoreLinkOpensTheStorePage()
	{
		Play.Start();
		// The store button's URL is written to the log instead of being opened, and exit only sets
		// Host.QuitRequested.
		Assert.Contains("OpenURL market://details?id=", Play.Log("click HoppyButton(Clone)"));
		Play.Run("click ExitButton(Clone)");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void RemoveAdsIsRefusedAsUnpaidAndAdsStay()
	{
		Play.Start();
		// On the default unpaid store the purchase logs a failure, ads stay on and "rad":0 is
		// written.
		Assert.Contains("failed", Play.Log("click AdButton(Clone)"));
		Assert.True(GameManager.showAd);
		Assert.Contains("\"rad\":0", Play.Prefs());
	}

	[Fact]
	public void PaidPurchasesRemoveAdsAndUnlockAllLevels()
	{
		Play.Start();
		UnityEngine.Purchasing.UnityPurchasing.SetPaidForTests(true);
		PurchaseListener store = Play.Find("SceneManager").GetComponent<PurchaseListener>();
		// true buys the ad removal and false buys the unlock of all levels.
		store.BuyProduct(true);
		Assert.False(GameManager.showAd);
		Assert.Contains("\"rad\":1", Play.Prefs());
		// Level 0 is marked done first to show the unlock keeps done levels while every other
		// level becomes open.
		GameManager.levelStatus[0] = 2;
		store.BuyProduct(false);
		Assert.True(GameManager.unlockAll);
		Assert.Contains("\"UnlockAll\":1", Play.Prefs());
		Assert.Equal(2, GameManager.levelStatus[0]);
		Assert.All(GameManager.levelStatus.Skip(1), s => Assert.Equal(1, s));
		Assert.Contains("\"LevelStatus\":\"21111", Play.Prefs());
	}

	[Fact]
	public void SecondPlayButtonAsksAboutTheTutorialOnceThenStartsTheEndlessGame()
	{
		Play.Start();
		Play.Run("click PlayButton2(Clone)");
		Assert.NotNull(Play.Find("TutorialAskScreen(Clone)"));
		// Answering no stores askTutorial as 0 and starts the endless GameScene, so the second
		// press below skips the question.
		Play.Run("click NoButton", "frames 1");
		Assert.NotNull(Play.Find("GameScene"));
		Assert.Null(Play.Find("TutorialAskScreen(Clone)"));
		Assert.Contains("\"askTutorial\":0", Play.Prefs());
		Play.Run("click HomeButton(Clone)", "click PlayButton2(Clone)", "frames 1");
		Assert.Null(Play.Find("TutorialAskScreen(Clone)"));
		Assert.NotNull(Play.Find("GameScene"));
	}

	[Fact]
	public void YesToTheTutorialQuestionOpensTheTutorial()
	{
		Play.Start();
		// Answering yes opens the tutorial and also clears askTutorial.
		Play.Run("click PlayButton2(Clone)", "click YesButton", "frames 1");
		Assert.NotNull(Play.Find("TutorialScript"));
		Assert.False(GameManager.askTutorial);
	}
}
