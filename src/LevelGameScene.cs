/*
 * Runs one level-mode play session. It builds a HUD on the Canvas (a level-number text, plus and
 * minus images, and home and level-menu buttons), and on each UpdateScript call in GAME_PLAY it
 * turns held arrow keys and screen touches into ExtendRope or ShortenRope calls on craneScript.
 * Level contents are built by a LevelScript component it adds to itself. StartLevel sets
 * currentLevel and starts that level. LevelCompleted records progress in GameManager, saves it,
 * and then either starts the next level or shows a final congratulations panel. EndGame shows a
 * failure panel with restart, unlock and sometimes skip buttons, and all three paths share
 * GameManager's static counters for ads, ratings and level status.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using SmartLocalization;
using UnityEngine.SocialPlatforms;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using System.Collections.Generic;

/// <summary>
/// UpdateScript overrides a BaseScene hook, and the sceneManager used by the button handlers is
/// inherited from BaseScene, since it is not declared here.
/// </summary>
public class LevelGameScene : BaseScene
{
    /// <summary>
    /// Set to NONE in Awake, to GAME_PLAY in Start and to GAME_END by EndGame. Only GAME_PLAY reads
    /// input, and GAME_END also keeps EndGame from running twice.
    /// </summary>
    public GAME_STATE gameState;

    public LevelCraneScript craneScript;
    public GameObject crane;
    public BaseCircleScript currentCircle;

    public BaseCircleScript lastBlackCircle;
    public BaseCircleScript lastCaughtBlack;
    public BaseCircleScript firstCircle;

    public LineDrawScript lineScript;

    /// <summary>
    /// Gates every rope change. This class only ever sets it to true: when an arrow key is
    /// released, or when CheckInput reports no active touch.
    /// </summary>
    public bool inputAvailable = true;

    GameObject finishScreen;
    Button restartButton;
    Button homeButton;
    Button levelButton;
    Button leaderboardButton;

    Button unlockAllButton;
    Button skipButton;

    /// <summary>
    /// HUD copies of the home and level-menu buttons, created in Start and separate from the
    /// buttons placed on end-of-game panels.
    /// </summary>
    Button homeButton2;
    Button levelButton2;

    Image minusImage;
    Image plusImage;

    public Vector3 anchorCirclePosition;

    /// <summary>
    /// Index into GameManager.levelStatus. StartLevel sets it and LevelCompleted advances it.
    /// </summary>
    public int currentLevel;

    LevelScript levelScript;

    Text heightText;
    Text levelEndText;

    PurchaseListener purchaseListener;

    void Awake()
    {
        levelScript = gameObject.AddComponent<LevelScript>();
        // Gives LevelScript a reference back to this scene, so it can reach the crane and circle
        // fields set up for a level.
        levelScript.gameScene = this;

        gameState = GAME_STATE.NONE;

        // Created in Awake rather than Start, so heightText already exists if StartLevel is called
        // before this component's Start runs.
        GameObject heightTextObject = (GameObject)Instantiate(Resources.Load("HeightText"));
        heightTextObject.transform.SetParent(GameObject.Find("Canvas").transform);
        // SetParent without a second argument keeps the world transform, so the position and scale
        // are reset afterwards to place the text at its prefab anchors at normal size.
        heightTextObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0.0f, 0.0f, 0.0f);
        heightTextObject.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        heightText = heightTextObject.GetComponent<Text>();
    }

    void Start()
    {
        // Needs an object tagged SceneManager that carries a PurchaseListener, which the unlock
        // button uses later.
        purchaseListener = GameObject.FindWithTag("SceneManager").GetComponent<PurchaseListener>();
        lineScript = Camera.main.gameObject.GetComponent<LineDrawScript>();

        // Input is read only from here on, so nothing moves the crane between Awake and Start.
        gameState = GAME_STATE.GAME_PLAY;

        GameObject plusO = (GameObject)Instantiate(Resources.Load("PlusImage"));
        plusImage = plusO.GetComponent<Image>();
        plusImage.transform.SetParent(GameObject.Find("Canvas").transform);
        plusImage.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        plusImage.GetComponent<RectTransform>().anchoredPosition = new Vector3(0.0f, 0.0f, 0.0f);

        GameObject minusO = (GameObject)Instantiate(Resources.Load("MinusImage"));
        minusImage = minusO.GetComponent<Image>();
        minusImage.transform.SetParent(GameObject.Find("Canvas").transform);
        minusImage.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        minusImage.GetComponent<RectTransform>().anchoredPosition = new Vector3(0.0f, 0.0f, 0.0f);

            GameObject home2GO = (GameObject)Instantiate(Resources.Load("Buttons/HomeButton"));
            homeButton2 = home2GO.GetComponent<Button>();
            homeButton2.transform.SetParent(GameObject.Find("Canvas").transform);
            homeButton2.GetComponent<Image>().color = new Color(0.2588f, 0.2588f, 0.2588f);
            homeButton2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            homeButton2.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // The HUD buttons use the same handlers as the panel buttons, which clear the line
            // drawing before changing scene.
            homeButton2.onClick.AddListener(() =>
            {
                OnHomeButtonClicked();
            }
            );
            GameObject level2GO = (GameObject)Instantiate(Resources.Load("Buttons/LevelMenuButton"));
            levelButton2 = level2GO.GetComponent<Button>();
            levelButton2.transform.SetParent(GameObject.Find("Canvas").transform);
            levelButton2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            levelButton2.GetComponent<Image>().color = new Color(0.2588f, 0.2588f, 0.2588f);
            levelButton2.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            levelButton2.onClick.AddListener(() =>
            {
                OnLevelButtonClicked();
            }
            );

        // This local shadows the finishScreen field. Any object tagged EndGamePanel that already
        // exists when Start runs is brought in front of the new HUD, its Animator is stopped so it
        // cannot fight the DOTween scale, and it shrinks to zero over one second before being
        // destroyed.
        GameObject finishScreen = GameObject.FindWithTag("EndGamePanel");
        if (finishScreen != null)
        {
            finishScreen.transform.SetAsLastSibling();
            finishScreen.GetComponent<Animator>().Stop();
            finishScreen.transform.DOScale(0.0f, 1.0f).OnComplete(() =>
            {
                DestroyGamePanel(finishScreen);
            }
           );
        }
    }

    public override void UpdateScript()
    {
        // Keyboard and touch are both checked on the same call, so a held key and a touch can each
        // move the rope in one update.
        switch (gameState)
        {
            case GAME_STATE.GAME_PLAY:
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    if (inputAvailable)
                    {
                        craneScript.ShortenRope();
                    }
                }
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    if (inputAvailable)
                    {
                        craneScript.ExtendRope();
                    }
                }
                if (Input.GetKeyUp(KeyCode.LeftArrow))
                {
                    inputAvailable = true;
                }
                if (Input.GetKeyUp(KeyCode.RightArrow))
                {
                    inputAvailable = true;
                }

                // With no touches present, CheckInput returns NONE, so on a keyboard-only device
                // this sets inputAvailable back to true on every update.
                INPUT_TYPE inputType = CheckInput();

                switch (inputType)
                {
                    case INPUT_TYPE.GROW_CRANE:
                        if (inputAvailable)
                        {
                            craneScript.ExtendRope();
                        }
                        break;
                    case INPUT_TYPE.SHRINK_CRANE:
                        if (inputAvailable)
                        {
                            craneScript.ShortenRope();
                        }
                        break;
                    case INPUT_TYPE.NONE:
                        inputAvailable = true;
                        break;
                }
                break;
            case GAME_STATE.GAME_END:
                break;
        }

    }
    /// <summary>
    /// Walks the touches from last index to first. An Ended or Canceled touch returns NONE at once,
    /// even if another finger is still down. Otherwise xPos keeps the x of the lowest-index active
    /// touch, because it is assigned last. Example with Screen.width 1080: a touch at x 700 is
    /// above 540 and grows the rope, while x 540 is not strictly greater and shrinks it.
    /// </summary>
    INPUT_TYPE CheckInput()
    {
        float xPos = -1;
        for (int i = Input.touchCount - 1; i >= 0; i--)
        {
            switch (Input.GetTouch(i).phase)
            {
                case TouchPhase.Began:
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    xPos = Input.GetTouch(i).position.x;
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    return INPUT_TYPE.NONE;
            }
        }

        // -1 is the marker for no active touch found.
        if (xPos == -1)
        {
            return INPUT_TYPE.NONE;
        }
        else
        {
            // Screen.width / 2 is integer division, so a width of 1081 splits at 540.
            if (xPos > Screen.width / 2)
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
    /// A levelStatus of 2 marks a completed level (LevelCompleted sets it), so a level that was
    /// already completed shows its number in the same color LevelCompleted uses. The retry counter
    /// goes up before InvokeLevel builds the level.
    /// </summary>
    public void StartLevel(int level)
    {
        currentLevel = level;

        heightText.text = currentLevel + string.Empty;
        if (GameManager.levelStatus[currentLevel] == 2)
        {
            heightText.color = new Color(0.4f, 0.7922f, 0.4863f, 1.00f);
        }
        else
        {
            heightText.color = new Color(0.2588f, 0.2588f, 0.2588f, 1.00f);
        }
        GameManager.IncreaseRetry(currentLevel);
        levelScript.InvokeLevel(currentLevel);
    }

    public void LevelCompleted()
    {
        // bestLevel keeps the highest level finished, so a replayed lower level does not lower it,
        // and only a new best is reported below.
        GameManager.levelStatus[currentLevel] = 2;
        GameManager.bestLevel = Mathf.Max(GameManager.bestLevel, currentLevel);
        GameManager.SaveLevelStatus();

        if (currentLevel >= GameManager.bestLevel && GameManager.gplayLogged)
        {
            // The reported score is the level index plus one, so finishing level 9 reports 10. The
            // callback ignores the result.
            Social.ReportScore(currentLevel + 1, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => { });
        }

        // The index moves on before the levelCount check, so the check below keeps levelStatus
        // from being read past its last level.
        currentLevel++;
        heightText.text = currentLevel.ToString();
        if (currentLevel < GameManager.levelCount)
        {
            if (GameManager.levelStatus[currentLevel] == 2)
            {
                heightText.color = new Color(0.4f, 0.7922f, 0.4863f, 1.00f);
            }
            else
            {
                heightText.color = new Color(0.2588f, 0.2588f, 0.2588f, 1.00f);
            }
            // A level reached for the first time moves from status 0 to 1 and is saved. Levels
            // already at 1 or 2 are left as they are.
            if (GameManager.levelStatus[currentLevel] == 0)
            {
                GameManager.levelStatus[currentLevel] = 1;
                GameManager.SaveLevelStatus();
            }
            levelScript.InvokeLevel(currentLevel);
        }
        else
        {
            // The last level has been finished, so a panel with home, leaderboard and level-menu
            // buttons and a congratulations text is shown. It has no restart or skip button.
            Transform canvasTransform = GameObject.Find("Canvas").transform;

            GameObject endGamePanelGO = (GameObject)Instantiate(Resources.Load("EndGamePanel"));
            endGamePanelGO.transform.SetParent(canvasTransform);
            endGamePanelGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
            endGamePanelGO.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            Animator animator = endGamePanelGO.GetComponent<Animator>();
            animator.Play("EndGamePanelGrow");
            endGamePanelGO.GetComponent<Image>().color = new Color(0.4f, 0.7922f, 0.4863f, 1.00f);

            GameObject homeO = (GameObject)Instantiate(Resources.Load("Buttons/HomeButton"));
            homeButton = homeO.GetComponent<Button>();
            homeButton.transform.SetParent(canvasTransform);
            homeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
            // The button is first placed relative to the Canvas. Reparenting to the panel keeps
            // that world position and makes the button follow the panel's grow animation, and the
            // scale is reset to 1 so it does not keep a world-scale correction.
            homeButton.transform.SetParent(endGamePanelGO.transform);
            homeButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            homeButton.onClick.AddListener(() =>
            {
                OnHomeButtonClicked();
            }
            );

            GameObject leaderO = (GameObject)Instantiate(Resources.Load("Buttons/LeaderboardButton"));
            leaderboardButton = leaderO.GetComponent<Button>();
            leaderboardButton.transform.SetParent(canvasTransform);
            leaderboardButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
            leaderboardButton.transform.SetParent(endGamePanelGO.transform);
            leaderboardButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            leaderboardButton.onClick.AddListener(() =>
            {
                OnLeaderboardButtonClicked();
            }
            );

            GameObject levelO = (GameObject)Instantiate(Resources.Load("Buttons/LevelMenuButton"));
            levelButton = levelO.GetComponent<Button>();
            levelButton.transform.SetParent(canvasTransform);
            levelButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
            levelButton.transform.SetParent(endGamePanelGO.transform);
            levelButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            levelButton.onClick.AddListener(() =>
            {
                OnLevelButtonClicked();
            }
            );
            GameObject levelEndTextGO = (GameObject)Instantiate(Resources.Load("Texts/FinishText"));
            levelEndText = levelEndTextGO.GetComponent<Text>();
            levelEndText.transform.SetParent(canvasTransform);
            levelEndText.fontSize = 40;
            levelEndText.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            levelEndText.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            levelEndText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
            levelEndText.transform.SetParent(endGamePanelGO.transform);
            levelEndText.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // Text comes from the SmartLocalization key "congrats".
            levelEndText.text = LanguageManager.Instance.GetTextValue("congrats");
        }
        // Completions here and failures in EndGame share this persisted counter. An interstitial
        // is tried when it reaches a multiple of 5, for example when it goes from 4 to 5.
        GameManager.levelPlayCount++;
        PlayerPrefs.SetInt("LevelPlayCount", GameManager.levelPlayCount);
        if (GameManager.showAd && GameManager.levelPlayCount % 5 == 0)
        {
            StartCoroutine(DisplayAd());
        }
    }

    /// <summary>
    /// Builds the failure panel and overwrites the panel button fields each time it runs. EndGame's
    /// state guard keeps it to one call per scene.
    /// </summary>
    void InitEndGame()
    {
        Transform canvasTransform = GameObject.Find("Canvas").transform;

        GameObject endGamePanelGO = (GameObject)Instantiate(Resources.Load("EndGamePanel"));
        endGamePanelGO.transform.SetParent(canvasTransform);
        endGamePanelGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
        endGamePanelGO.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

        Animator animator = endGamePanelGO.GetComponent<Animator>();
        // Children added below are parented to this panel, so they grow with the EndGamePanelGrow
        // animation.
        animator.Play("EndGamePanelGrow");

        GameObject homeO = (GameObject)Instantiate(Resources.Load("Buttons/HomeButton"));
        homeButton = homeO.GetComponent<Button>();
        homeButton.transform.SetParent(canvasTransform);
        homeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
        homeButton.transform.SetParent(endGamePanelGO.transform);
        homeButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

        homeButton.onClick.AddListener(() =>
        {
            OnHomeButtonClicked();
        }
        );

        GameObject leaderO = (GameObject)Instantiate(Resources.Load("Buttons/LeaderboardButton"));
        leaderboardButton = leaderO.GetComponent<Button>();
        leaderboardButton.transform.SetParent(canvasTransform);
        leaderboardButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
        leaderboardButton.transform.SetParent(endGamePanelGO.transform);
        leaderboardButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

        leaderboardButton.onClick.AddListener(() =>
        {
            OnLeaderboardButtonClicked();
        }
        );

        GameObject levelO = (GameObject)Instantiate(Resources.Load("Buttons/LevelMenuButton"));
        levelButton = levelO.GetComponent<Button>();
        levelButton.transform.SetParent(canvasTransform);
        levelButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
        levelButton.transform.SetParent(endGamePanelGO.transform);
        levelButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

        levelButton.onClick.AddListener(() =>
        {
            OnLevelButtonClicked();
        }
        );
        GameObject restartO = (GameObject)Instantiate(Resources.Load("Buttons/RestartButton"));
        restartButton = restartO.GetComponent<Button>();
        restartButton.onClick.AddListener(() =>
        {
            OnRestartButtonClicked();
        }
        );
        restartButton.transform.SetParent(canvasTransform);
        restartButton.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        restartButton.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
        restartButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
        restartButton.transform.SetParent(endGamePanelGO.transform);
        restartButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // The failure text is larger than the congratulations text, and its anchors at 70% of the
        // height put it above the centred restart button.
        GameObject levelEndTextGO = (GameObject)Instantiate(Resources.Load("Texts/FinishText"));
        levelEndText = levelEndTextGO.GetComponent<Text>();
        levelEndText.transform.SetParent(canvasTransform);
        levelEndText.fontSize = 80;
        levelEndText.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.7f);
        levelEndText.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.7f);
        levelEndText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
        levelEndText.transform.SetParent(endGamePanelGO.transform);
        levelEndText.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);


        // The unlock-all button is always offered on the failure panel, whatever the skip
        // conditions below decide.
        GameObject unlockAllO = (GameObject)Instantiate(Resources.Load("Buttons/UnlockButton"));
        unlockAllButton = unlockAllO.GetComponent<Button>();
        unlockAllButton.transform.SetParent(canvasTransform);
        unlockAllButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
        unlockAllButton.transform.SetParent(endGamePanelGO.transform);
        unlockAllButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
        unlockAllButton.onClick.AddListener(() =>
        {
            OnUnlockAllButtonClicked();
        }
       );
        // The skip offer requires all of these: a next level exists, the next level is still
        // locked, the current level's retry count is above 2, levels are not all unlocked, and a
        // Unity Ads video is ready. The currentLevel + 1 < GameManager.levelCount test keeps the
        // levelStatus index in range.
        if ((currentLevel + 1) < GameManager.levelCount && GameManager.levelStatus[currentLevel + 1] == 0 && GameManager.GetRetryCount() > 2 && !GameManager.unlockAll && Advertisement.IsReady())
        {
            GameObject skipO = (GameObject)Instantiate(Resources.Load("Buttons/SkipButton"));
            skipButton = skipO.GetComponent<Button>();
            skipButton.transform.SetParent(canvasTransform);
            skipButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
            skipButton.transform.SetParent(endGamePanelGO.transform);
            skipButton.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            skipButton.onClick.AddListener(() =>
            {
                OnSkipButtonClicked();
            }
            );
        }
    }

    /// <summary>
    /// Clears the line drawing before leaving, so a stroke does not carry over to the menu scene.
    /// </summary>
    void OnHomeButtonClicked()
    {
        lineScript.Reset();
        sceneManager.ChangeScene(SceneManager.SCENE.MAINMENU_SCENE);
    }
    void OnLevelButtonClicked()
    {
        lineScript.Reset();
        sceneManager.ChangeScene(SceneManager.SCENE.LEVEL_SCENE);
    }

    /// <summary>
    /// Replays the same level index through the scene manager.
    /// </summary>
    void OnRestartButtonClicked()
    {
        Debug.Log("On Restart Level:" + currentLevel);
        sceneManager.StartLevel(currentLevel);
    }

    /// <summary>
    /// The early return makes repeated calls harmless. InitEndGame must run before levelEndText is
    /// set, because that is where the failure text object is created.
    /// </summary>
    public void EndGame()
    {
        if (gameState == GAME_STATE.GAME_END)
        {
            return;
        }
        lineScript.Reset();
        gameState = GAME_STATE.GAME_END;
        InitEndGame();
        levelEndText.text = currentLevel + string.Empty;

        // The rating screen is shown at most once. Setting GameManager.rated and the "rated1.2"
        // PlayerPrefs key stops it from appearing again. It is parented through the EndGamePanel
        // tag, which the panel created by InitEndGame is expected to carry.
        if (!GameManager.rated && GameManager.bestLevel > 24)
        {
            GameObject ratePanelGO = (GameObject)Instantiate(Resources.Load("RateScreen"));
            ratePanelGO.transform.SetParent(GameObject.Find("Canvas").transform);
            ratePanelGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 0.0f);
            ratePanelGO.transform.SetParent(GameObject.FindWithTag("EndGamePanel").transform);
            ratePanelGO.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);

            GameManager.rated = true;
            PlayerPrefs.SetInt("rated1.2", 1);
        }

        GameManager.levelPlayCount++;
        PlayerPrefs.SetInt("LevelPlayCount", GameManager.levelPlayCount);

        // On every fifth play, GameAd is shown instead of an interstitial when these all hold:
        // HoppyRunCount is below 5 or HoppyRun is 0 (PlayerPrefs.GetInt returns 0 for a missing
        // key), and either GameManager.hoppyShowed is still false or the count is a multiple of
        // 20. Example: at count 20 with hoppyShowed true and HoppyRunCount 3, GameAd is shown and
        // the count is saved as 4. At count 25, the interstitial path runs.
        if (GameManager.showAd && (GameManager.levelPlayCount % 5) == 0)
        {
            int runCount = PlayerPrefs.GetInt("HoppyRunCount");
            if (runCount < 5 || PlayerPrefs.GetInt("HoppyRun") == 0)
            {
                if (!GameManager.hoppyShowed || (GameManager.levelPlayCount % 20 == 0))
                {
                    runCount++;
                    PlayerPrefs.SetInt("HoppyRunCount", runCount);

                    GameManager.hoppyShowed = true;
                    GameObject go = (GameObject)Instantiate(Resources.Load("GameAd"));
                    go.transform.SetParent(GameObject.Find("Canvas").transform);
                    RectTransform rt = go.GetComponent<RectTransform>();
                    rt.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    rt.anchoredPosition = new Vector2(0.0f, 0.0f);
                    // With a zero sizeDelta, the rect is exactly the area its prefab anchors span.
                    rt.sizeDelta = new Vector2(0.0f, 0.0f);
                }
                else
                {
                    StartCoroutine(DisplayAd());
                }
            }
            else
            {
                StartCoroutine(DisplayAd());
            }
        }
    }

    /// <summary>
    /// If not signed in, it authenticates first and then shows the leaderboard only when that
    /// succeeds.
    /// </summary>
    void OnLeaderboardButtonClicked()
    {
        if (!GameManager.gplayLogged)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                ShowLeaderboardScreen(success);
            }
            );
        }
        else
        {
            ShowLeaderboardScreen(true);
        }
    }

    void ShowLeaderboardScreen(bool success)
    {
        // Storing the result also controls whether LevelCompleted reports scores.
        GameManager.gplayLogged = success;
        if (success)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
        }
    }

    /// <summary>
    /// Called from the DOTween completion callback in Start once the old panel has shrunk.
    /// </summary>
    void DestroyGamePanel(GameObject go)
    {
        Destroy(go);
    }

    /// <summary>
    /// Turns the first circle yellow, then applies level-specific effects: for the listed levels,
    /// the Container object is mirrored by a 180-degree Y rotation, and level 80 spawns an extra
    /// green BaseCircle under this object at (0, -0.2).
    /// </summary>
    public void BombFunction()
    {
        firstCircle.ChangeColor(GameManager.CIRCLE.YELLOW);
        switch (currentLevel)
        {
            case 38:
            case 57:
            case 59:
            case 62:
                {
                    GameObject containerGO = GameObject.FindWithTag("Container");
                    containerGO.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
                }
                break;
            case 80:
                {
                    GameObject go = (GameObject)Instantiate(Resources.Load("BaseCircle"));
                    BaseCircleScript circleScript = go.GetComponent<BaseCircleScript>();
                    circleScript.Init(GameManager.CIRCLE.GREEN, 1, GameScene.GAME_MODE.NORMAL_MODE);
                    go.transform.SetParent(this.transform);
                    go.transform.position = new Vector3(0.0f, -0.2f);
                }
                break;
        }
    }

    void DestroyCircle(GameObject go)
    {
        Destroy(go);
    }

    /// <summary>
    /// Runs as a coroutine so the two-second wait does not block the game. A loaded interstitial is
    /// shown at once. Otherwise any old instance is destroyed, a new one is requested, and it is
    /// shown only if it has loaded after two seconds. If it has not, it stays loading for the next
    /// call.
    /// </summary>
    IEnumerator DisplayAd()
    {
        if (GameManager.interstitial != null && GameManager.interstitial.IsLoaded())
        {
            // The handlers are attached only when an ad is shown, and LoadNewAd removes them
            // again.
            GameManager.interstitial.OnAdClosed += LoadNewAd;
            GameManager.interstitial.OnAdFailedToLoad += LoadNewAd;
            GameManager.interstitial.Show();
        }
        else
        {
            if (GameManager.interstitial != null)
            {
                GameManager.interstitial.Destroy();
            }
            GameManager.interstitial = new InterstitialAd("AD_UNIT_ID_PLACEHOLDER");
            AdRequest request = new AdRequest.Builder().Build();
            GameManager.interstitial.LoadAd(request);

            yield return new WaitForSeconds(2.0f);

            if (GameManager.interstitial.IsLoaded())
            {
                GameManager.interstitial.OnAdClosed += LoadNewAd;
                GameManager.interstitial.OnAdFailedToLoad += LoadNewAd;
                GameManager.interstitial.Show();
            }
        }
    }

    /// <summary>
    /// Runs after the ad closes or fails to load. It detaches from the old instance before
    /// destroying it, so handlers do not pile up, then starts loading a replacement so the next
    /// DisplayAd can usually show it right away.
    /// </summary>
    void LoadNewAd(object sender, System.EventArgs args)
    {
        GameManager.interstitial.OnAdClosed -= LoadNewAd;
        GameManager.interstitial.OnAdFailedToLoad -= LoadNewAd;
        GameManager.interstitial.Destroy();
        GameManager.interstitial = new InterstitialAd("AD_UNIT_ID_PLACEHOLDER");
        AdRequest request = new AdRequest.Builder().Build();
        GameManager.interstitial.LoadAd(request);
    }

    void OnUnlockAllButtonClicked()
    {
        purchaseListener.BuyProduct(false);
    }
    void OnSkipButtonClicked()
    {
        // Readiness is checked again because the video could have become unavailable since the
        // panel was built.
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(string.Empty, options);
        }
    }

    /// <summary>
    /// A finished or a skipped video both set the next level to status 1, save it and start that
    /// level. They differ only in the analytics event name. On Failed, nothing changes and the
    /// failure panel stays.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    Analytics.CustomEvent("gameOver", new Dictionary<string, object> { { "videoAd", "UnityFin" } });

                    // currentLevel + 1 is within the 96 levels, because the skip button is created
                    // only when that index is below 96.
                    GameManager.levelStatus[currentLevel + 1] = 1;
                    GameManager.SaveLevelStatus();

                    sceneManager.StartLevel(currentLevel + 1);
                    break;
                }
            case ShowResult.Skipped:
                {
                    GameManager.levelStatus[currentLevel + 1] = 1;
                    GameManager.SaveLevelStatus();

                    Analytics.CustomEvent("VideoAd", new Dictionary<string, object> { { "videoAd", "UnitySkip" } });
                    sceneManager.StartLevel(currentLevel + 1);
                    break;
                }
            case ShowResult.Failed:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Public because gameState is a public field of this type.
    /// </summary>
    public enum GAME_STATE
    {
        GAME_PLAY,
        GAME_END,
        NONE,

    }
    /// <summary>
    /// Result of CheckInput: GROW_CRANE for the right half of the screen, SHRINK_CRANE for the left
    /// half, and NONE for no touch or a touch that has ended.
    /// </summary>
    enum INPUT_TYPE
    {
        NONE,
        SHRINK_CRANE,
        GROW_CRANE,
    }
}
