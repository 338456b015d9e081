using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Experimental.Director;
using DG.Tweening;

// Represents the main menu scene, in which the user can navigate to other important screens, just after launching the app
public class MainMenuScene : BaseScene
{
    // canvas buttons
    private Button playButton1;
    private Button playButton2;
    private Button tutorialButton;
    private Button musicButton;
    private Button adButton;
    private Button exitButton;
    private Button creditsButton;
    private Button hoppyButton;
    private Image nameImage;

    // purchase listener component
    private PurchaseListener purchaseListener;
    // array of main menu buttons sprites
    private Sprite[] mainMenuAtlas;


    // Use this for initialization
    void Start ()
    {
        // initialize purchase listener component
        purchaseListener = GameObject.FindWithTag("SceneManager").GetComponent<PurchaseListener>();

        // reference variable for the canvas transform
        Transform canvasTransform = GameObject.Find("Canvas").transform;

        // instantiate the big play button (starts the level scene), set its onclick function
        playButton1 = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/PlayButton1"))).GetComponent<Button>();
        // SetParent keeps the world position by default, so every instantiated element below has
        // its anchored position and scale reset in canvas space.
        playButton1.transform.SetParent(canvasTransform);
        (playButton1.GetComponent<RectTransform>()).anchoredPosition = new Vector2(0, 0);
        (playButton1.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        playButton1.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnPlayButtonClicked(0);
        });

        // instantiate the second play button (asks about the tutorial or starts the game scene), set its onclick function
        playButton2 = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/PlayButton2"))).GetComponent<Button>();
        playButton2.transform.SetParent(canvasTransform);
        (playButton2.GetComponent<RectTransform>()).anchoredPosition = new Vector2(0, 0);
        (playButton2.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        playButton2.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnPlayButtonClicked(1);
        });

        // instantiate the tutorial button, set its onclick function
        tutorialButton = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/TutorialButton"))).GetComponent<Button>();
        tutorialButton.transform.SetParent(canvasTransform);
        (tutorialButton.GetComponent<RectTransform>()).anchoredPosition = new Vector2(0, 125);
        (tutorialButton.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        tutorialButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnTutorialButtonClicked();
        });

        // instantiate the music button, set its onclick function
        musicButton = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/MusicButton"))).GetComponent<Button>();
        musicButton.transform.SetParent(canvasTransform);
        (musicButton.GetComponent<RectTransform>()).anchoredPosition = new Vector2(-108.25f, 62.5f);
        (musicButton.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        musicButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnMusicButtonClicked();
        });

        // instantiate the exit button, set its onclick function
        exitButton = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/ExitButton"))).GetComponent<Button>();
        exitButton.transform.SetParent(canvasTransform);
        (exitButton.GetComponent<RectTransform>()).anchoredPosition = new Vector2(0, -125);
        (exitButton.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        exitButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnExitButtonClicked();
        });

        // instantiate the credits button, set its onclick function
        creditsButton = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/CreditsButton"))).GetComponent<Button>();
        creditsButton.transform.SetParent(canvasTransform);
        (creditsButton.GetComponent<RectTransform>()).anchoredPosition = new Vector2(-108.25f, -62.5f);
        (creditsButton.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        creditsButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnCreditsButtonClicked();
        });

        // instantiate the hoppy button, set its onclick function
        hoppyButton = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/HoppyButton"))).GetComponent<Button>();
        hoppyButton.transform.SetParent(canvasTransform);
        (hoppyButton.GetComponent<RectTransform>()).anchoredPosition = new Vector2(108.25f, -62.5f);
        (hoppyButton.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        hoppyButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnHoppyButtonClicked();
        });

        // variable to hold the spritestate of the music button
        // The current state is copied so that only the pressed sprite changes. SpriteState is a
        // struct, so it has to be assigned back to the button to take effect.
        SpriteState s = musicButton.spriteState;

        // read all the sprites in the main menu atlas
        mainMenuAtlas = Resources.LoadAll<Sprite>("Sprites/mainmenuatlas");

        // set the sprites of the music button based on GameManager's musicOn component, which is stored on the last sesion in the playerprefs too.
        if (GameManager.musicOn)
        {
            // Music on uses sprite 9 with sprite 8 when pressed. Music off uses sprite 7 with
            // sprite 6 when pressed.
            musicButton.GetComponent<Image>().sprite = mainMenuAtlas[9];
            s.pressedSprite = mainMenuAtlas[8];
            musicButton.GetComponent<Button>().spriteState = s;
        }
        else
        {
            musicButton.GetComponent<Image>().sprite = mainMenuAtlas[7];
            s.pressedSprite = mainMenuAtlas[6];
            musicButton.GetComponent<Button>().spriteState = s;
        }

        // instantiate the ad button, set its onclick function
        adButton = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/AdButton"))).GetComponent<Button>();
        adButton.transform.SetParent(canvasTransform);
        (adButton.GetComponent<RectTransform>()).anchoredPosition = new Vector2(108.25f, 62.5f);
        (adButton.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        adButton.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnAdButtonClicked();
        });

        // instantiate the name image (logo)
        nameImage = ((GameObject)GameObject.Instantiate(Resources.Load("NameImage"))).GetComponent<Image>();
        nameImage.transform.SetParent(canvasTransform);
        (nameImage.GetComponent<RectTransform>()).anchoredPosition = new Vector2(0, 0);
        (nameImage.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // for player comes to the main menu from the end game panel, destroy it with animation
        GameObject endGamePanel = GameObject.FindWithTag("EndGamePanel");
        // check if there is 'win panel' or 'lose panel'
        if (endGamePanel != null)
        {
            // if there is, set the order such that it is on top of everything
            endGamePanel.transform.SetAsLastSibling();
            endGamePanel.GetComponent<Animator>().Stop();
            // The animator is stopped so it does not fight the one second scale-down tween. The
            // panel is destroyed only when the tween finishes.
            endGamePanel.transform.DOScale(0, 1).OnComplete(() => {
                DestroyGamePanel(endGamePanel);
            });
        }
    }

    // just override the basescene's functions. No other implementation.
    public override void UpdateScript()
    {
      
    }
    public override void RenderScript()
    {

    }

    // on canvas button clicks
    // starts the level scene, or for the second play button asks about the tutorial or starts the game scene
    private void OnPlayButtonClicked(int type)
    {
        switch (type)
        {
            case 0: sceneManager.ChangeScene(SceneManager.SCENE.LEVEL_SCENE);
                break;
            case 1:
                // When askTutorial is set, an overlay asks first and the scene does not change
                // here.
                if (GameManager.askTutorial)
                {
                    GameObject tutorialAskScreen = (GameObject)GameObject.Instantiate(Resources.Load("TutorialAskScreen"));
                    tutorialAskScreen.transform.SetParent(GameObject.Find("Canvas").transform);
                    tutorialAskScreen.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    tutorialAskScreen.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                }
                else
                {
                    // if the tutorial is not to be asked about, do the necessary cleaning and start the game scene
                    Destroy(playButton2.gameObject);
                    Destroy(nameImage.gameObject);
                    Destroy(adButton.gameObject);
                    Destroy(tutorialButton.gameObject);
                    Destroy(musicButton.gameObject);
                    sceneManager.ChangeScene(SceneManager.SCENE.GAME_SCENE);
                }
                break;
        }
    }
    // starts the tutorial scene
    private void OnTutorialButtonClicked()
    {
        sceneManager.ChangeScene(SceneManager.SCENE.TUTORIAL_SCENE);

    }
    // function for removing ads from the game, by in-app purchases
    private void OnAdButtonClicked()
    {
        purchaseListener.BuyProduct(true);
    }
    // turns on or off the music
    private void OnMusicButtonClicked()
    {
        // The toggle is written straight to PlayerPrefs as 1 or 0 under "MusicOn". Whatever code
        // reads it at startup must use the same key.
        GameManager.musicOn = !GameManager.musicOn;

        // saves the music state to the playerprefs
        PlayerPrefs.SetInt("MusicOn", GameManager.musicOn ? 1 : 0);

        // variable to hold the spritestate of the music button
        SpriteState s = musicButton.spriteState;

        // set the sprites of the music button based on GameManager's musicOn component, which is stored on the last sesion in the playerprefs too.
        if (GameManager.musicOn)
        {
            musicButton.GetComponent<Image>().sprite = mainMenuAtlas[9];
            s.pressedSprite = mainMenuAtlas[8];
            musicButton.GetComponent<Button>().spriteState = s;
        }
        else
        {
            musicButton.GetComponent<Image>().sprite = mainMenuAtlas[7];
            s.pressedSprite = mainMenuAtlas[6];
            musicButton.GetComponent<Button>().spriteState = s;
        }
    }
    // ends the game
    private void OnExitButtonClicked()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    // shows a panel about the credits of the game, such as sound, sprite and music sources that are used in the game
    private void OnCreditsButtonClicked()
    {
        GameObject creditsScreen = (GameObject)GameObject.Instantiate(Resources.Load("CreditsScreen"));
        creditsScreen.transform.SetParent(GameObject.Find("Canvas").transform);
        creditsScreen.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        creditsScreen.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }
    // opens the link for the Hoppy game page on google play
    private void OnHoppyButtonClicked()
    {
        // The market scheme opens the store app on Android. It depends on a handler for that
        // scheme being installed.
        Application.OpenURL("market://details?id=com.SolteRix.HoppyRace");
    }

    // destroys the object passed to it
    private void DestroyGamePanel(GameObject obj)
    {
        Destroy(obj);
    }
}
