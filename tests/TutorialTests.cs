/*
 * Walks the tutorial through its states with the harness's touch, key and catch commands. Step
 * runs commands and then checks the state and the start of the instruction text. Touches at x 100
 * and x 600 fall in the left and right halves that the instructions name, and the last number is
 * the count of steps. CatchFrom waits for a given swing angle, so each catch approaches its target
 * from a known direction.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static TutorialScript StartTutorial()
	{
		Play.Start();
		// One frame lets the tutorial build its object before it is looked up.
		Play.Run("click TutorialButton(Clone)", "frames 1");
		return Play.Find("TutorialScript").GetComponent<TutorialScript>();
	}

	/// <summary>Waits until the swing points at the given angle (degrees), then reaches for the target.</summary>
	static GameObject CatchFrom(float swingAngle, Transform target)
	{
		// Turns the angle into a unit vector and steps single frames until the crane's rotated x
		// axis lies within 0.02 of it; the loop has no frame limit.
		Vector3 aim = Quaternion.Euler(0, 0, swingAngle) * new Vector3(1, 0, 0);
		while (Vector3.Distance(Play.Crane.parent.rotation * new Vector3(1, 0, 0), aim) > 0.02f)
			Play.Run("frames 1");
		return Play.Catch(target);
	}

	/// <summary>
	/// Runs the commands first, so the checks see the state they leave; with no commands it only
	/// checks the current state.
	/// </summary>
	static void Step(TutorialScript tutorial, TutorialScript.TUTORIAL_STATE state, string text, params string[] commands)
	{
		Play.Run(commands);
		Assert.Equal(state, tutorial.tutorialState);
		Assert.StartsWith(text, Play.Text("InstructionText(Clone)"));
	}

	[Fact]
	public void TheTenStepsRunFromTapsRopeAndCatchesToTheEndPanelAndTheMainMenu()
	{
		TutorialScript tutorial = StartTutorial();
		TutorialCraneScript crane = Play.Crane.GetComponent<TutorialCraneScript>();
		Assert.Equal("Welcome!\n<size=15><color=#ff0000>tap to continue</color></size>", Play.Text("InstructionText(Clone)"));
		// Taps advance the opening text states, whichever half they touch.
		Step(tutorial, TutorialScript.TUTORIAL_STATE.BEFORE_LEARN, "The crane swings", "touch 100 640 1");
		Step(tutorial, TutorialScript.TUTORIAL_STATE.EXTEND, "Touch the right half", "key Space 1");
		Assert.True(Play.Find("BlinkImage(Clone)").GetComponent<UnityEngine.UI.Image>().enabled);
		// The lifted touch is no input: ten held steps lengthen the rope ten times.
		Step(tutorial, TutorialScript.TUTORIAL_STATE.EXTEND, "Touch the right half", "touch 600 640 10");
		// Ten right-half steps give a rope of 0.5.
		Assert.Equal(0.5f, crane.ropeLength, 3);
		Step(tutorial, TutorialScript.TUTORIAL_STATE.WELL_DONE, "Well done!", "touch 600 640 50");
		Step(tutorial, TutorialScript.TUTORIAL_STATE.SHORTEN, "Touch the left half", "touch 600 640 1");
		Step(tutorial, TutorialScript.TUTORIAL_STATE.SHORTEN, "Touch the left half", "touch 600 640 5");
		Assert.Equal(2.5f, crane.ropeLength, 3);
		Step(tutorial, TutorialScript.TUTORIAL_STATE.GREAT, "Great!", "touch 100 640 60");
		Step(tutorial, TutorialScript.TUTORIAL_STATE.SHOW_TARGET, "This is the target", "touch 100 640 1");
		// Child 1 is the black target below the centre and child 2 the red circle above it.
		Transform black = tutorial.transform.GetChild(1), red = tutorial.transform.GetChild(2);
		Assert.Equal(GameManager.CIRCLE.BLACK, black.GetComponent<BaseCircleScript>().circleType);
		Assert.True(black.position.y < 0 && red.position.y > 0);
		Step(tutorial, TutorialScript.TUTORIAL_STATE.CATCH_TARGET, "Catch the black circle.", "touch 100 640 1");
		// At 210 degrees the swing points down and left, where the black circle lies.
		Assert.Equal(black.gameObject, CatchFrom(210, black));
		Step(tutorial, TutorialScript.TUTORIAL_STATE.WELL_DONE2, "Well done!");
		Step(tutorial, TutorialScript.TUTORIAL_STATE.AVOID_RED, "Avoid red circles", "touch 100 640 1");
		// A black catch advances only in CATCH_TARGET.
		Transform first = tutorial.transform.GetChild(0);
		// Catching the first circle again leaves the state at AVOID_RED.
		Assert.Equal(first.gameObject, CatchFrom(30, first));
		Assert.Equal(TutorialScript.TUTORIAL_STATE.AVOID_RED, tutorial.tutorialState);
		Assert.Equal(red.gameObject, CatchFrom(30, red));
		Assert.NotNull(GameObject.FindWithTag("EndGamePanel"));
		// The crane stops, so touches until the scene changes end nothing more.
		Quaternion swing = red.rotation;
		Play.Run("touch 600 640 20");
		Assert.Equal(swing, red.rotation);
		Assert.Single(GameObject.FindGameObjectsWithTag("EndGamePanel"));
		// 31 frames are enough for the scene to switch to the main menu.
		Play.Run("frames 31");
		Assert.NotNull(Play.Find("MainMenuScene"));
		Assert.Null(Play.Find("TutorialScript"));
		Assert.Equal(1, Play.Find("Main Camera").GetComponent<LineDrawScript>().verticeIndex);
		// The end panel outlasts the scene change and is gone after another 50 frames.
		Play.Run("frames 50");
		Assert.Null(GameObject.FindWithTag("EndGamePanel"));
	}

	[Fact]
	public void TheExitButtonEndsTheTutorial()
	{
		StartTutorial();
		Play.Run("click TutorialExitButton(Clone)");
		// The exit button shows the end panel first, and the main menu appears only after 50
		// frames.
		Assert.NotNull(GameObject.FindWithTag("EndGamePanel"));
		Assert.Null(Play.Find("MainMenuScene"));
		Play.Run("frames 50");
		Assert.NotNull(Play.Find("MainMenuScene"));
	}
}
