/*
 * Drives the interactive tutorial as a linear state machine. Start loads localized instructions,
 * spawns a black circle with a TutorialCraneScript crane attached, and builds the instruction
 * text, a hidden blink hint and an exit button under the Canvas. Each physics step, FixedUpdate
 * reads touch or key input and, by state, either waits for a tap or lets the player change the
 * rope. ProgressTutorial advances one state and sets up its visuals, and the crane calls it or
 * EndTutorial on circle contact. EndTutorial shows an end panel and returns to the main menu after
 * a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;
using SmartLocalization;

public class TutorialScript : BaseScene
{
	/// <summary>
	/// Result of CheckInput: holding the right half of the screen grows the rope, and holding the
	/// left half shrinks it.
	/// </summary>
	private enum INPUT_TYPE {NONE, SHRINK_CRANE, GROW_CRANE}
	/// <summary>
	/// Order matters: ProgressTutorial increments the state and uses its int value to index
	/// instructionTexts, so both lists must keep the same ten entries in the same order. No call in
	/// this class or the crane script advances past AVOID_RED; that state ends only through
	/// EndTutorial.
	/// </summary>
	public enum TUTORIAL_STATE {WELCOME, BEFORE_LEARN, EXTEND, WELL_DONE, SHORTEN, GREAT, SHOW_TARGET, CATCH_TARGET, WELL_DONE2, AVOID_RED}
	public Text instructionText;
	public Image finishScreen;
	public GameObject blackCircle, redCircle, tempBlack, tempRed;
	private string[] instructionTexts;
	public string language = "en";
	public int tutorialIndex;
	/// <summary>
	/// tapped is set by a touch that began or by releasing Space, and is cleared at the end of each
	/// fixed step; gameOver is also read by the crane to stop moving.
	/// </summary>
	public bool tapped, gameOver, spcl;
	/// <summary>
	/// Frame number of the last step that saw a tap, so that one tap counts in only one fixed step.
	/// </summary>
	private int tapFrame;
	public TUTORIAL_STATE tutorialState;
	private GameObject blinkImage;
	private TutorialCraneScript craneScript;
	private GameObject crane;

	// Use this for initialization
	void Start ()
	{
		// The red tap hint is appended only to the texts for states that wait for a tap (indices
		// 0, 1, 3, 5, 6 and 8), matching the no-input cases in FixedUpdate. WELL_DONE2 reuses the
		// inst4 text.
		string touch = SmartLocalization.LanguageManager.Instance.GetTextValue ("tap");
		instructionTexts = new string[] {
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst1") +"\n<size=15><color=#ff0000>" + touch  + "</color></size>", 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst2") +"\n<size=15><color=#ff0000>" + touch  + "</color></size>", 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst3"), 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst4") +"\n<size=15><color=#ff0000>" + touch  + "</color></size>", 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst5"), 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst6") +"\n<size=15><color=#ff0000>" + touch  + "</color></size>", 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst7") +"\n<size=15><color=#ff0000>" + touch  + "</color></size>", 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst8"), 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst4") +"\n<size=15><color=#ff0000>" + touch  + "</color></size>", 
			SmartLocalization.LanguageManager.Instance.GetTextValue ("inst10") 

		};

		tutorialState = TUTORIAL_STATE.WELCOME;
		//make circle
		GameObject circle = GameObject.Instantiate(Resources.Load ("BaseCircle")) as GameObject;
		BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript> ();
		circleScript.Init (GameManager.CIRCLE.BLACK, 0, GameScene.GAME_MODE.NORMAL_MODE);
		circle.transform.SetParent (this.transform);


		//make crane
		crane = GameObject.Instantiate(Resources.Load ("Crane")) as GameObject;
		craneScript = crane.AddComponent<TutorialCraneScript>();
		craneScript.Init (circle);
		// Set after Init, but this is early enough, since the crane's FixedUpdate cannot run until
		// this Start has returned.
		craneScript.mainScript = this;

		// Maps the device language to a short code, with English for any language not listed.
		switch (Application.systemLanguage) {
		case SystemLanguage.Dutch:
			language = "nl";
			break;
		case SystemLanguage.French:
			language = "fr";
			break;
		case SystemLanguage.German:
			language = "de";
			break;
		case SystemLanguage.Indonesian:
			language = "id";
			break;
		case SystemLanguage.Italian:
			language = "it";
			break;
		case SystemLanguage.Portuguese:
			language = "pt";
			break;
		case SystemLanguage.Russian:
			language = "ru";
			break;
		case SystemLanguage.Spanish:
			language = "es";
			break;
		case SystemLanguage.Turkish:
			language = "tr";
			break;
		default:
			language = "en";
			break;
		}


		instructionText = (GameObject.Instantiate (Resources.Load ("Texts/InstructionText")) as GameObject).GetComponent<Text> ();
		instructionText.transform.SetParent (GameObject.Find ("Canvas").transform);
		instructionText.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		instructionText.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		instructionText.text = instructionTexts[(int)TUTORIAL_STATE.WELCOME];
		
		// The blink hint starts hidden with its animator off and is shown for EXTEND with its
		// prefab anchoring. Its width is half the screen in canvas units, for example a 1080-pixel
		// screen at scale factor 2 gives 540 / 2 = 270.
		blinkImage = GameObject.Instantiate (Resources.Load ("BlinkImage")) as GameObject;
		blinkImage.GetComponent<Animator> ().enabled = false;
		blinkImage.GetComponent<Image> ().enabled = false;
		blinkImage.transform.SetParent (GameObject.Find ("Canvas").transform);
		blinkImage.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		blinkImage.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
		blinkImage.GetComponent<RectTransform> ().sizeDelta = new Vector2 ((Screen.width / 2f) / GameObject.Find ("Canvas").GetComponent<Canvas> ().scaleFactor, 0);

		Button exitButton = (GameObject.Instantiate (Resources.Load ("Buttons/TutorialExitButton")) as GameObject).GetComponent<Button> ();
		exitButton.transform.SetParent (GameObject.Find ("Canvas").transform);
		exitButton.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		exitButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		// The exit button works in every state and goes through the same ending as touching red.
		exitButton.onClick.AddListener(delegate () {
			EndTutorial();
		});
	}
	
	void FixedUpdate ()
	{
		//Get input
		INPUT_TYPE input = CheckInput();
		//get input from keybord for debugging
		if(Input.GetKey (KeyCode.LeftArrow))
		{
			// Arrow keys change the rope in any state, not just where touch input is accepted.
			craneScript.ShortenRope();
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{ 
			craneScript.ExtendRope();
		}
		if(Input.GetKeyUp(KeyCode.Space))
		{
			tapped = true;
		}
		if(tapped)
		{
			// Input changes once a frame, and a frame may run several fixed steps: only the first
			// of them takes the frame's tap.
			tapped = tapFrame != Time.frameCount;
			// Example: three fixed steps in frame 100 that each see a began touch. The first step
			// keeps tapped because tapFrame was older and then stores 100. The later steps compute
			// 100 != 100, which is false.
			tapFrame = Time.frameCount;
		}

		switch(tutorialState) 
		{
		//CASES WHERE NO INPUT IS REQUIRED
		case TUTORIAL_STATE.WELCOME: case TUTORIAL_STATE.BEFORE_LEARN: case TUTORIAL_STATE.WELL_DONE: case TUTORIAL_STATE.GREAT:
		case TUTORIAL_STATE.SHOW_TARGET: case TUTORIAL_STATE.WELL_DONE2:
			if(tapped) 
			{
				tapped = false;
				ProgressTutorial();
			}
			break;
		//CASES WHERE INPUT IS REQUIRED
		//extend the crane
		case TUTORIAL_STATE.EXTEND: 
			//test extend crane
			if(input == INPUT_TYPE.GROW_CRANE)
			{
				craneScript.ExtendRope();
			}

			// ExtendRope clamps to exactly ROPELENGTH, so this check is met on the step that
			// reaches the cap.
			if(craneScript.ropeLength >= TutorialCraneScript.ROPELENGTH)
			{
				ProgressTutorial();
			}
			break;
		//shorten the crane
		case TUTORIAL_STATE.SHORTEN:
			if(input == INPUT_TYPE.SHRINK_CRANE)
			{
				craneScript.ShortenRope();
			}
			if(craneScript.ropeLength <= 0)
			{
				ProgressTutorial();
			}
			break;

		// Free play: the rope can change either way, and progress comes from the crane's contacts
		// (black in CATCH_TARGET, red in either state).
		case TUTORIAL_STATE.CATCH_TARGET:
		case TUTORIAL_STATE.AVOID_RED:
			if(input == INPUT_TYPE.SHRINK_CRANE)
			{
				craneScript.ShortenRope();
			}
			else if(input == INPUT_TYPE.GROW_CRANE)
			{
				craneScript.ExtendRope();
			}
			break;
		}

		// Drops any tap the current state did not use, so it cannot advance a later state.
		tapped = false;
	}

	/// <summary>
	/// Scans touches from last to first, so when several are held, the x of the lowest-index one
	/// wins. Any touch that ended or was cancelled returns NONE at once and clears tapped, even if
	/// other fingers are still down. The split uses integer half-width: on a 1080-wide screen, x =
	/// 600 grows the rope, and x = 540 or less shrinks it.
	/// </summary>
	INPUT_TYPE CheckInput()
	{
		//float point to determine the location of input
		float screenX = -1;
		//iterate through all the touch points in the screen
		for (int i = Input.touchCount - 1; i >= 0; i--)
		{
			//switch the input state
			switch(Input.GetTouch(i).phase)
			{
			//if the screen is first touched
			case TouchPhase.Began: 
				tapped = true;
				screenX = Input.GetTouch(i).position.x;
				break;
			//if the screen is touched in the past but ongoing at the moment
			case TouchPhase.Stationary:
			case TouchPhase.Moved:
				screenX = Input.GetTouch(i).position.x;
				break;
			//if the input has ended
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				tapped = false;
				return INPUT_TYPE.NONE;
			}
		}

		// -1 marks that no touch was down.
		if(screenX == -1) 
		{
			return INPUT_TYPE.NONE;
		}
		else 
		{
			if(screenX > (Screen.width / 2))
			{
				return INPUT_TYPE.GROW_CRANE;
			}
			else
			{
				return INPUT_TYPE.SHRINK_CRANE;
			}
		}
	}

	/// <summary>
	/// Must only be called with a state that has a successor, since the new value indexes
	/// instructionTexts. After switching the text, it sets up the new state: EXTEND shows the blink
	/// hint; WELL_DONE and GREAT hide it; SHORTEN re-anchors it to the left edge with the same
	/// half-screen width before showing it; SHOW_TARGET spawns the practice targets.
	/// </summary>
	public void ProgressTutorial()
	{

		print (tutorialState);
		tutorialState++;
		instructionText.text = instructionTexts[(int)tutorialState];
		instructionText.GetComponent<Animator>().Play(string.Empty);
		switch (tutorialState){
			case TUTORIAL_STATE.WELL_DONE: case TUTORIAL_STATE.GREAT:
			blinkImage.GetComponent<Image>().enabled = false;
			blinkImage.GetComponent<Animator>().enabled = false;
				break;

			// A black target one unit below this object and a red one one unit above, both
			// children of this object.
			case TUTORIAL_STATE.SHOW_TARGET:
				GameObject circle = GameObject.Instantiate(Resources.Load ("BaseCircle")) as GameObject;
			BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript>();
				circleScript.Init(GameManager.CIRCLE.BLACK, 0, GameScene.GAME_MODE.NORMAL_MODE);
			circle.transform.SetParent(this.transform);
				circle.transform.localPosition = new Vector3(0, -1, 0);


			circle = GameObject.Instantiate(Resources.Load ("BaseCircle")) as GameObject;
			circleScript = circle.GetComponent<BaseCircleScript> ();
				circleScript.Init(GameManager.CIRCLE.RED, 0, GameScene.GAME_MODE.NORMAL_MODE);
			circle.transform.SetParent (this.transform);
				circle.transform.localPosition = new Vector3(0, 1, 0);

			break;

			case TUTORIAL_STATE.EXTEND:
				blinkImage.GetComponent<Image>().enabled = true;
				blinkImage.GetComponent<Animator> ().enabled = true;
				break;
			
			case TUTORIAL_STATE.SHORTEN:
				// Anchoring it to the left edge, full height, with the pivot on the left, places
				// the half-width hint over the left half of the screen, which is the shrink side
				// in CheckInput.
				blinkImage.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
				blinkImage.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
				blinkImage.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
				blinkImage.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);
				blinkImage.GetComponent<RectTransform> ().sizeDelta = new Vector2 ((Screen.width / 2f) / GameObject.Find ("Canvas").GetComponent<Canvas> ().scaleFactor, 0);
				blinkImage.GetComponent<Image>().enabled = true;
				blinkImage.GetComponent<Animator> ().enabled = true;
			break;
		}
	}

	public void EndTutorial()
	{
		// Ends once: a second exit press or red hit before the scene changes does nothing.
		if (gameOver)
		{
			return;
		}
		// Stops the crane, which reads this flag.
		gameOver = true;
		// The end panel is placed under the Canvas and plays its grow animation while SwitchScene
		// waits.
		GameObject endGamePanel = GameObject.Instantiate(Resources.Load("EndGamePanel")) as GameObject;
		endGamePanel.transform.SetParent(GameObject.Find ("Canvas").transform);
		endGamePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		endGamePanel.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		endGamePanel.GetComponent<Animator>().Play("EndGamePanelGrow");

		StartCoroutine(SwitchScene());
	}
	
	/// <summary>
	/// Waits one second, then finds the panel by its EndGamePanel tag, so the prefab must carry
	/// that tag. It brings the panel to the front and plays its shrink animation, clears the
	/// camera's line drawing, and asks the sceneManager field from BaseScene for the main menu.
	/// </summary>
	private IEnumerator SwitchScene()
	{
		yield return new WaitForSeconds(1);
		GameObject endGamePanel = GameObject.FindWithTag("EndGamePanel");
		if(endGamePanel != null)
		{
			endGamePanel.transform.SetAsLastSibling();
			endGamePanel.GetComponent<Animator>().Play("EndPanelShrink");
		}
		Camera.main.GetComponent<LineDrawScript> ().Reset ();
		sceneManager.ChangeScene (SceneManager.SCENE.MAINMENU_SCENE);
	}
}
