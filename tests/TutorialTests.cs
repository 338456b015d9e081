using UnityEngine;
using Xunit;

public class TutorialTests
{
	static TutorialScript StartTutorial()
	{
		Play.Start();
		Play.Run("click TutorialButton(Clone)", "frames 1");
		return Play.Find("TutorialScript").GetComponent<TutorialScript>();
	}

	/// <summary>Waits until the swing points at the given angle (degrees), then reaches for the target.</summary>
	static GameObject CatchFrom(float swingAngle, Transform target)
	{
		Vector3 aim = Quaternion.Euler(0, 0, swingAngle) * new Vector3(1, 0, 0);
		while (Vector3.Distance(Play.Crane.parent.rotation * new Vector3(1, 0, 0), aim) > 0.02f)
			Play.Run("frames 1");
		return Play.Catch(target);
	}

	[Fact]
	public void TheTenStepsRunFromTapsRopeAndCatchesToTheEndPanelAndTheMainMenu()
	{
		TutorialScript tutorial = StartTutorial();
		Assert.StartsWith("Welcome!", Play.Text("InstructionText(Clone)"));
		Play.Run("touch 100 640 1", "touch 100 640 1");
		Assert.Equal(TutorialScript.TUTORIAL_STATE.EXTEND, tutorial.tutorialState);
		Assert.True(Play.Find("BlinkImage(Clone)").GetComponent<UnityEngine.UI.Image>().enabled);
		Play.Run("touch 600 640 40");
		Assert.Equal(TutorialScript.TUTORIAL_STATE.EXTEND, tutorial.tutorialState);
		Play.Run("touch 600 640 20");
		Assert.Equal(TutorialScript.TUTORIAL_STATE.WELL_DONE, tutorial.tutorialState);
		Play.Run("touch 600 640 1", "touch 100 640 60");
		Assert.Equal(TutorialScript.TUTORIAL_STATE.GREAT, tutorial.tutorialState);
		Play.Run("touch 100 640 1");
		Assert.Equal(TutorialScript.TUTORIAL_STATE.SHOW_TARGET, tutorial.tutorialState);
		Play.Run("touch 100 640 1");
		Assert.Equal(TutorialScript.TUTORIAL_STATE.CATCH_TARGET, tutorial.tutorialState);
		Assert.Equal("Catch the black circle.", Play.Text("InstructionText(Clone)"));
		Transform black = tutorial.transform.GetChild(1), red = tutorial.transform.GetChild(2);
		Assert.Equal(black.gameObject, CatchFrom(210, black));
		Assert.Equal(TutorialScript.TUTORIAL_STATE.WELL_DONE2, tutorial.tutorialState);
		Play.Run("touch 100 640 1");
		Assert.Equal(TutorialScript.TUTORIAL_STATE.AVOID_RED, tutorial.tutorialState);
		Assert.Equal(red.gameObject, CatchFrom(30, red));
		Assert.NotNull(GameObject.FindWithTag("EndGamePanel"));
		// The crane stops, so touches until the scene changes end nothing more.
		Quaternion swing = red.rotation;
		Play.Run("touch 600 640 20");
		Assert.Equal(swing, red.rotation);
		Assert.Single(GameObject.FindGameObjectsWithTag("EndGamePanel"));
		Play.Run("frames 31");
		Assert.NotNull(Play.Find("MainMenuScene"));
		Assert.Null(Play.Find("TutorialScript"));
		Play.Run("frames 50");
		Assert.Null(GameObject.FindWithTag("EndGamePanel"));
	}

	[Fact]
	public void TheExitButtonEndsTheTutorial()
	{
		StartTutorial();
		Play.Run("click TutorialExitButton(Clone)");
		Assert.NotNull(GameObject.FindWithTag("EndGamePanel"));
		Assert.Null(Play.Find("MainMenuScene"));
		Play.Run("frames 50");
		Assert.NotNull(Play.Find("MainMenuScene"));
	}
}
