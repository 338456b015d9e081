/*
 * Dialog that asks whether to play the tutorial. Start wires its yes and no buttons, spawns a
 * PanelImage overlay under the Canvas at full size and pushed back in z, and moves the dialog to
 * the end of its sibling list. Either answer destroys the overlay and the dialog, stores
 * askTutorial as 0 in PlayerPrefs and clears GameManager.askTutorial, then asks the tagged
 * SceneManager for the tutorial scene on yes or the game scene on no.
 */
using UnityEngine;
using UnityEngine.UI;

class TutorialAskScreen : MonoBehaviour {

	private GameObject panelImage;
	private Button yesButton, noButton;

	// Use this for initialization
	void Start ()
	{
		//initialize
		yesButton = transform.GetChild (1).GetComponent<Button> ();
		// Children 1 and 2 of this object must be the yes and no buttons in that order; child 0 is
		// not read here.
		noButton = transform.GetChild (2).GetComponent<Button> ();

		yesButton.onClick.AddListener(delegate () {
			OnYesButtonClicked();
		});

		noButton.onClick.AddListener(delegate () {
			OnNoButtonClicked();
		});

		GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);

		panelImage = GameObject.Instantiate(Resources.Load("PanelImage")) as GameObject;
		panelImage.transform.SetParent(GameObject.Find ("Canvas").transform);
		panelImage.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		panelImage.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		// A zero sizeDelta makes the overlay exactly match the area its anchors span.
		panelImage.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, 0);

		panelImage.transform.localPosition = new Vector3 (0, 0, -250);
		panelImage.transform.localRotation = Quaternion.identity;


		transform.SetAsLastSibling ();

	}

	void OnYesButtonClicked ()
	{
		// Destroy takes effect at the end of the frame, so the remaining lines of this handler
		// still run.
		Destroy (panelImage);
		Destroy (this.gameObject);
		PlayerPrefs.SetInt ("askTutorial", 0);
		GameManager.askTutorial = false;
		SceneManager sceneManager = GameObject.FindWithTag ("SceneManager").GetComponent<SceneManager> ();
		sceneManager.ChangeScene (SceneManager.SCENE.TUTORIAL_SCENE);
	}

	void OnNoButtonClicked ()
	{
		Destroy (panelImage);
		Destroy (this.gameObject);
		PlayerPrefs.SetInt ("askTutorial", 0);
		GameManager.askTutorial = false;
		SceneManager sceneManager = GameObject.FindWithTag ("SceneManager").GetComponent<SceneManager> ();
		sceneManager.ChangeScene (SceneManager.SCENE.GAME_SCENE);
	}
}
