/*
 * Runs one round of play. Start builds a fixed black base circle, the crane, the HUD and a first
 * set of circles. UpdateScript then turns touch and arrow-key input into rope changes on the
 * crane, and scrolls this object down so the anchor circle eases toward a fixed height, adding to
 * the height score. ProgressGame spawns each new black circle, with red and item circles around
 * it, using the pattern in gameMode, and always places them relative to lastBlackCircle.
 * CaughtCircle moves the scroll anchor, IncreaseScore and BombFunction change score and circles,
 * and EndGame freezes play, saves the best score and builds the end panel, leaderboard, ad, rating
 * and analytics steps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SmartLocalization;
using GoogleMobileAds.Api;
using GooglePlayGames;

/// <summary>
/// Round state lives in fields shared by all methods: lastBlackCircle is the reference for every
/// spawn, lastCaughtBlack and currentCircle set the scroll target, and height plus score make the
/// displayed number.
/// </summary>
public class GameScene : BaseScene {
    /// <summary>
    /// UpdateScript does work only in GAME_PLAY; EndGame switches to GAME_END and only Start sets
    /// GAME_PLAY, so play resumes only when the scene starts again.
    /// </summary>
    private enum GAME_STATE {
        GAME_PLAY,
        GAME_END
    };

    /// <summary>
    /// ProgressGame picks these at random with Next(0, 8), so the eight values must stay contiguous
    /// from zero; a new value would also need a wider range there and a case in the analytics
    /// switch in EndGame.
    /// </summary>
    public enum GAME_MODE {
        NORMAL_MODE,
        RED_GROW_MODE,
        SLIDE_MODE,
        SWITCH_COLOR_MODE,
        RED_SLIDE_MODE,
        CRANE_LEVEL_MODE,
        ROTATE_STOP_MODE,
        CONT_ROTATE_MODE
    };

    /// <summary>
    /// Result of CheckInput; NONE also re-arms touch input after a catch.
    /// </summary>
    private enum INPUT_TYPE {
        NONE,
        SHRINK_CRANE,
        GROW_CRANE
    };

    private GAME_STATE gameState;
    /// <summary>
    /// Cleared by CaughtCircle and set again only when CheckInput returns NONE, so a finger still
    /// held after a catch must lift before touch input moves the rope again; arrow keys ignore this
    /// flag.
    /// </summary>
    private bool inputAvailable = true;
    /// <summary>
    /// One flag per instruction slot; a slot's hint is shown the first time a circle of that kind
    /// spawns, then its flag stays false for the rest of the scene.
    /// </summary>
    private bool[] isFirstCircle;

    private CraneScript craneScript;
    private GameObject crane;
    /// <summary>
    /// Incremented on every Init call made here, so each circle gets a distinct id, starting at 0
    /// for the base circle.
    /// </summary>
    private int circleId;

    /// <summary>
    /// Circle most recently caught, set in CaughtCircle; its local x becomes the horizontal scroll
    /// target.
    /// </summary>
    public BaseCircleScript currentCircle;
    /// <summary>
    /// Most recently spawned black circle; CalculateCircleCoordinate and the level patterns place
    /// new circles relative to it, and EndGame reports its mode.
    /// </summary>
    public BaseCircleScript lastBlackCircle;
    /// <summary>
    /// Most recently caught black circle; its y is the vertical scroll anchor unless the current
    /// circle sits lower.
    /// </summary>
    public BaseCircleScript lastCaughtBlack;
    /// <summary>
    /// Total distance scrolled downward in world units, starting at 0; shown as height × 10 plus
    /// score and compared with modeCount × 2.5 in ProgressGame.
    /// </summary>
    public float height;

    // Line
    private LineDrawScript lineScript;

    // EndGame
    private GameObject finishScreen;
    private Button restartButton;
    private Button homeButton;
    private Button leaderboardButton;

    // Score
    private Button homeButton2;

    // GameModes
    public GAME_MODE gameMode;
    /// <summary>
    /// The next mode change needs height above modeCount × 2.5, so changes happen past 2.5, 5, 7.5
    /// and so on.
    /// </summary>
    private int modeCount;

    //Images and Text
    private Image minusImage;
    private Image plusImage;
    private Text heightText;
    private Text finishText;
    private Text highScoreText;
    private Text highText;
    private Text newRecordText;
    private Text[] instructionTexts;
    private Image[] instructionImages;
    /// <summary>
    /// Bonus points from IncreaseScore, 50 per call, added on top of the height part of the shown
    /// score.
    /// </summary>
    private int score;

    /// <summary>
    /// Scroll target: x is a local x the scene shifts to center on, and y is a world height moved
    /// along with the scroll until it reaches -3.2.
    /// </summary>
    private Vector3 anchorCirclePosition;

    /// <summary>
    /// Order matters here: the instruction objects must exist before NormalMode may enable slot 0,
    /// and the base circle must be lastBlackCircle before NormalMode calls
    /// CalculateCircleCoordinate.
    /// </summary>
    private void Start(){
        InitInstructionObjects();

        gameMode = GAME_MODE.NORMAL_MODE;
        modeCount = 1;

        // Six flags, matching the six slots built by InitInstructionObjects.
        isFirstCircle = new bool[]{true, true, true, true, true, true};

        //Create Static BaseCircle
        GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"));
        BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript>();
        // The base circle takes id 0 and NORMAL_MODE and serves as current circle, last black
        // circle and last caught black at once, so the first scroll target is its own position.
        circleScript.Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);
        circle.transform.SetParent(transform);
        currentCircle = circleScript;
        lastBlackCircle = circleScript;
        lastCaughtBlack = circleScript;
        anchorCirclePosition = circleScript.transform.position;

        crane = (GameObject)Instantiate(Resources.Load("Crane"));

        //Initialize the crane
        craneScript = crane.AddComponent<CraneScript>();
        // The crane is attached to the base circle and handed this scene so its script can reach
        // the public methods here.
        craneScript.Init(circle);
        craneScript.gameSceneScript = this;

        // Spawns the first playable black circle and one or two reds above the base circle.
        NormalMode();

        lineScript = Camera.main.gameObject.GetComponent<LineDrawScript>();

        gameState = GAME_STATE.GAME_PLAY;

        // Each HUD element is created from a Resources prefab, put under the Canvas, then given
        // scale 1 and a zero anchored position; SetParent keeps the world transform by default, so
        // the local scale is reset to undo the Canvas scale.
        GameObject heightTextObject = (GameObject)Instantiate(Resources.Load("HeightText"));
        heightTextObject.transform.SetParent(GameObject.Find("Canvas").transform);
        heightTextObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);
        heightTextObject.GetComponent<RectTransform>().localScale = new Vector3 (1f, 1f, 1f);
        heightText = heightTextObject.GetComponent<Text>();

        GameObject plusImageObject = (GameObject)Instantiate(Resources.Load("PlusImage"));
        plusImage = plusImageObject.GetComponent<Image>();
        plusImageObject.transform.SetParent(GameObject.Find("Canvas").transform);
        plusImageObject.GetComponent<RectTransform>().localScale = new Vector3 (1f, 1f, 1f);
        plusImageObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);

        GameObject minusImageObject = (GameObject)Instantiate(Resources.Load("MinusImage"));
        minusImage = minusImageObject.GetComponent<Image>();
        minusImageObject.transform.SetParent(GameObject.Find("Canvas").transform);
        minusImageObject.GetComponent<RectTransform>().localScale = new Vector3 (1f, 1f, 1f);
        minusImageObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);

        //Home Button Initialization
        GameObject homeButtonObject = (GameObject)Instantiate(Resources.Load("Buttons/HomeButton"));
        homeButton2 = homeButtonObject.GetComponent<Button>();
        homeButton2.transform.SetParent(GameObject.Find("Canvas").transform);
        homeButton2.GetComponent<Image>().color = new Color(66f / 255f, 66f / 255f, 66f / 255f);
        homeButton2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        homeButton2.GetComponent<RectTransform>().localScale = new Vector3 (1f, 1f, 1f);
        homeButton2.onClick.AddListener(() => {
            OnHomeButtonClicked();
        });


        //Destroy EndGamePanel if Exists
        GameObject endGamePanel = GameObject.FindWithTag("EndGamePanel");
        // An end panel left over from a previous round, if one exists, is brought to the front,
        // its Animator is stopped so it can't fight the tween, and it is shrunk to zero over one
        // second and then destroyed.
        if (endGamePanel != null) {
            endGamePanel.transform.SetAsLastSibling();
            endGamePanel.GetComponent<Animator>().Stop();
            endGamePanel.transform.DOScale(0f, 1f).OnComplete(() => {
                DestroyGamePanel(endGamePanel);
            });
        }
    }

    /// <summary>
    /// Each call during GAME_PLAY handles input, fades the plus/minus images, scrolls the scene
    /// toward the anchor, moves visible hints along, culls fallen circles and refreshes the score
    /// text; in GAME_END it does nothing.
    /// </summary>
    public override void UpdateScript() {
        switch (gameState) {
            case GAME_STATE.GAME_PLAY:
                // Arrow keys act directly, without the inputAvailable check, so they also work
                // right after a catch.
                if (Input.GetKey(KeyCode.LeftArrow)) {
                    craneScript.ShortenRope();
                }
                if (Input.GetKey(KeyCode.RightArrow)) {
                    craneScript.ExtendRope();
                }
                // Plus/Minus Image
                if (minusImage != null) {
                    // Alpha drops as height grows: (10 - height) × 20 / 255 gives about 0.78 at
                    // height 0, about 0.39 at 5 and 0 at 10, where both images are destroyed; once
                    // destroyed, minusImage compares equal to null and this block is skipped.
                    Color color = new Color(1f, 1f, 1f, (10f - height) * 20f / 255f);
                    minusImage.color = color;
                    plusImage.color = color;
                    if (height >= 10f) {
                        Destroy(minusImage.gameObject);
                        Destroy(plusImage.gameObject);
                    }
                }
                INPUT_TYPE inputType = CheckInput();
                switch (inputType) {
                    case INPUT_TYPE.GROW_CRANE:
                        if (inputAvailable) {
                            craneScript.ExtendRope();                       
                        }
                        break;
                    case INPUT_TYPE.SHRINK_CRANE:
                        if (inputAvailable) { 
                            craneScript.ShortenRope();
                        }
                        break;
                    // Only a frame with no active touch, or with a touch that ended or was
                    // canceled, re-arms touch input.
                    case INPUT_TYPE.NONE:
                        inputAvailable = true;
                        break;
                }
                
                // Each axis closes a fixed fraction of its remaining gap per call: 1/100 in x,
                // shifting this object until transform.x equals -anchor.x, and 1/200 in y, moving
                // the anchor toward -3.2. Example: anchor.y = 0.8 gives (-3.2 - 0.8) / 200 =
                // -0.02, so the scene drops 0.02 and height grows 0.02.
                Vector2 translate = new Vector2();
                translate.x = (-anchorCirclePosition.x - transform.position.x) / 100f;
                translate.y = (-3.2f - anchorCirclePosition.y) / 200f;
                // The anchor y moves by the same step as the scene, so the next call measures the
                // remaining gap from the scrolled position.
                anchorCirclePosition.y += translate.y;
                if (lineScript != null) {
                    lineScript.ChangeVerticePosition(translate);
                }

                // Visible hints sit on the Canvas and don't scroll with this object, so each image
                // is moved by the same world offset by converting screen to world and back; once
                // its anchored y is -530 or lower the hint is hidden instead.
                for (int i = 0; i < 6; ++i) {
                    if (instructionTexts[i] != null && instructionTexts[i].enabled) {
                        if (instructionImages[i].rectTransform.anchoredPosition.y > -530f) {
                            Vector3 imagePositionInWorld = Camera.main.ScreenToWorldPoint(instructionImages[i].transform.position);
                            imagePositionInWorld = new Vector3(imagePositionInWorld.x + translate.x, imagePositionInWorld.y + translate.y, imagePositionInWorld.z);
                            instructionImages[i].transform.position = Camera.main.WorldToScreenPoint(imagePositionInWorld);
                        }
                        else {
                            instructionImages[i].enabled = false;
                            instructionTexts[i].enabled = false;
                        }
                    }
                }

                // Circle positions are checked after the scene has moved, and any circle whose
                // world y is -5.4 or lower is destroyed.
                GameObject[] circles = GameObject.FindGameObjectsWithTag("Circle");
                Vector3 pos = this.transform.position;
                transform.position = new Vector3(pos.x + translate.x, pos.y + translate.y, pos.z);  

                for (int i = 0; i < circles.Length; ++i) {
                    if (circles[i].transform.position.y <= -5.4f)
                        Destroy(circles[i].gameObject);
                }
                //Height
                height -= translate.y;
                // Shown score is height × 10, truncated, plus bonus; for example height 3.47 with
                // score 100 shows 134. EndGame parses this text back into the final score.
                heightText.text = (((int)(height * 10f)) + score).ToString();
                break;

            case GAME_STATE.GAME_END:
                break;
        }
    }

    /// <summary>
    /// Touches are read from last to first, and any touch in Ended or Canceled phase returns NONE
    /// at once. Otherwise the x of the lowest-index active touch wins, since it is assigned last.
    /// Right of the integer half of Screen.width grows the rope; left of it or exactly on it
    /// shrinks the rope.
    /// </summary>
    private INPUT_TYPE CheckInput() {
        float xPos = -1;
        for (int i = Input.touchCount - 1; i >= 0; i--) {
            switch (Input.GetTouch(i).phase) {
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
        // The starting -1 survives only when no touch is in Began, Moved or Stationary.
        if (xPos == -1) {
            return INPUT_TYPE.NONE;
        }
        if (xPos > Screen.width / 2) {
            return INPUT_TYPE.GROW_CRANE;
        }
        return INPUT_TYPE.SHRINK_CRANE;
    }

    /// <summary>
    /// Play stops first; the end panel is built before its texts are filled, because InitEndTexts
    /// creates finishText, highScoreText and newRecordText, which the following lines use.
    /// </summary>
    public void EndGame() {
        lineScript.Reset();
        gameState = GAME_STATE.GAME_END;
        // The final score is the number currently on the HUD, bonus points included.
        int thisScore = int.Parse(heightText.text);

        // GetInt returns 0 when no best is stored, so any positive first score counts as a record.
        if (thisScore > PlayerPrefs.GetInt("best")) {
            InitEndTexts(true);
            PlayerPrefs.SetInt("best", thisScore);
            newRecordText.enabled = true;
        }
        else {
            InitEndTexts(false);
        }
            
        // The score is reported only when signed in, and the result callback ignores success.
        if (GameManager.gplayLogged) {
            Social.ReportScore(thisScore, "YOUR_LEADERBOARD_ID", (bool success) => {
            });
        }

        // Read after the possible SetInt, so it shows the new record when one was just set.
        highScoreText.text = PlayerPrefs.GetInt("best").ToString();
        finishText.text = heightText.text;
        
        GameManager.sessionGameCount++;
        // Only games scoring over 10 count toward adCount, which is saved, and only those reach
        // the ad and rating prompts.
        if (thisScore > 10) {
            GameManager.adCount++;
            PlayerPrefs.SetInt("playCount1.2", GameManager.adCount);

            //Interstitial Ad
            if (GameManager.showAd && GameManager.adCount % 3 == 0) {
                int hoppyRunCount = PlayerPrefs.GetInt("HoppyRunCount");
                if (hoppyRunCount >= 5 && PlayerPrefs.GetInt("HoppyRun") != 0) {
                    StartCoroutine(DisplayAd());
                }
                else if (GameManager.hoppyShowed && GameManager.levelPlayCount % 20 != 0) {
                    StartCoroutine(DisplayAd());
                }
                else {
                    hoppyRunCount++;
                    PlayerPrefs.SetInt("HoppyRunCount", hoppyRunCount);
                    GameManager.hoppyShowed = true;

                    GameObject ad = (GameObject)Instantiate(Resources.Load("GameAd"));
                    ad.transform.SetParent(GameObject.Find("Canvas").transform);
                    RectTransform adPosition = ad.GetComponent<RectTransform>();
                    adPosition.localScale = new Vector3(1f, 1f, 1f);
                    adPosition.anchoredPosition = new Vector2(0f, 0f);
                    adPosition.sizeDelta = new Vector2(0f, 0f);
                }
            }
            //Rate PopUp
            if (!GameManager.rated && GameManager.adCount > 10) {
                GameObject ratePopUp = (GameObject)Instantiate(Resources.Load("RateScreen"));
                ratePopUp.transform.SetParent(GameObject.Find("Canvas").transform);
                ratePopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                ratePopUp.transform.SetParent(GameObject.FindWithTag("EndGamePanel").transform);
                ratePopUp.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                GameManager.rated = true;
                PlayerPrefs.SetInt("rated1.2", 1);
            }
        }

        //Analytics
        string circleGameMode = string.Empty;
        switch (lastBlackCircle.gameMode) {
            case GAME_MODE.CRANE_LEVEL_MODE:
                circleGameMode = "craneLevel";
                break;
            case GAME_MODE.NORMAL_MODE:
                circleGameMode = "normal";
                break;
            case GAME_MODE.RED_GROW_MODE:
                circleGameMode = "redGrow";
                break;
            case GAME_MODE.RED_SLIDE_MODE:
                circleGameMode = "redSlide";
                break;
            case GAME_MODE.SLIDE_MODE:
                circleGameMode = "slide";
                break;
            case GAME_MODE.SWITCH_COLOR_MODE:
                circleGameMode = "switchColor";
                break;
            case GAME_MODE.CONT_ROTATE_MODE:
                circleGameMode = "contRotate";
                break;
            case GAME_MODE.ROTATE_STOP_MODE:
                circleGameMode = "rotateStop";
                break;
        }

        Dictionary<string, object> eventParameters = new Dictionary<string, object>() {
            { "score", thisScore },
            { "circleGameMode", circleGameMode },
            { "playCount", GameManager.adCount }
        };
        Analytics.CustomEvent("gameEnd", eventParameters);
    }

    /// <summary>
    /// Mode changes at most once per call, when height passes modeCount × 2.5: with modeCount 2,
    /// height 5.1 picks a new mode and raises modeCount to 3, so the next change needs over 7.5.
    /// Next(0, 8) covers all eight modes and may pick the current one again.
    /// </summary>
    public void ProgressGame() {
        System.Random random = new System.Random();
        if (height > modeCount * 2.5f) {
            gameMode = (GAME_MODE)random.Next(0, 8);
            modeCount++;
        }

        //Launch item boxes
        int rand = UnityEngine.Random.Range(0, 15);
        switch (rand) { 
            case 0:
                //none
                break;
            case 1:
                CreateCircle(GameManager.CIRCLE.BLUE, 2.5f);
                break;
            case 2:
                CreateCircle(GameManager.CIRCLE.YELLOW, 2.5f);
                break;
            case 3:
                CreateCircle(GameManager.CIRCLE.GREEN, 2.5f);
                break;
            case 4:
                CreateCircle(GameManager.CIRCLE.BOMB, 2.5f);
                break;
        }

        // Slide, crane level, rotate-stop and continuous-rotation patterns reroll gameMode right
        // after use, so they last one spawn unless the reroll picks them again; the other modes
        // stay until the next height threshold.
        switch (gameMode) {
            case GAME_MODE.NORMAL_MODE:
                NormalMode();
                break;
            case GAME_MODE.RED_GROW_MODE:
                RedGrowMode();
                break;
            case GAME_MODE.SLIDE_MODE:
                SlideMode();
                gameMode = (GAME_MODE)random.Next(0, 8);
                break;
            case GAME_MODE.SWITCH_COLOR_MODE:
                SwitchColorMode();
                break;
            case GAME_MODE.RED_SLIDE_MODE:
                RedSlideMode();
                break;
            case GAME_MODE.CRANE_LEVEL_MODE:
                CraneLevelMode();
                gameMode = (GAME_MODE)random.Next(0, 8);
                break;
            case GAME_MODE.ROTATE_STOP_MODE:
                RotateStopMode();
                gameMode = (GAME_MODE)random.Next(0, 8);
                break;
            case GAME_MODE.CONT_ROTATE_MODE:
                ContRotationMode();
                gameMode = (GAME_MODE)random.Next(0, 8);
                break;
        }
    }

    /// <summary>
    /// Spawns a black circle, one red and, half the time, a second red. All are placed relative to
    /// the previous black circle, and lastBlackCircle moves to the new one only at the end, so the
    /// next call builds on it.
    /// </summary>
    private void NormalMode() {
        Vector3 position = CalculateCircleCoordinate(2.5f);
        GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"), position, Quaternion.identity);
        circle.transform.SetParent(transform);
        BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript>();
        circleScript.Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);
        //Instruction
        if (isFirstCircle[0]) {
            Vector3 spawnPosition = Camera.main.WorldToScreenPoint(position + new Vector3(0.1f, -0.1f, 0f));
                instructionImages[0].enabled = true;
                instructionImages[0].transform.position = spawnPosition;
                instructionTexts[0].enabled = true;
                isFirstCircle[0] = false;
        }
        CreateCircle(GameManager.CIRCLE.RED, 2.5f);
        // Range(0, 2) returns 0 or 1, so the second red appears with a chance of one half.
        if (UnityEngine.Random.Range(0, 2) == 1) {
            CreateCircle(GameManager.CIRCLE.RED, 2.5f);
        }
        lastBlackCircle = circleScript;
    }

    /// <summary>
    /// Places one circle of the given type with CalculateCircleCoordinate and returns its
    /// GameObject so callers can add animation. Black and red circles carry the current gameMode,
    /// and item types always get NORMAL_MODE. The first circle of each type turns on the hint slot
    /// at the type's integer value, so that value must be below 6.
    /// </summary>
    private GameObject CreateCircle(GameManager.CIRCLE type, float maxDistance) {
        Vector3 position = CalculateCircleCoordinate(maxDistance);
        GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"), position, Quaternion.identity);
        circle.transform.SetParent(transform);
        BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript>();
        if (type == GameManager.CIRCLE.BLACK || type == GameManager.CIRCLE.RED) {
            circleScript.Init(type, circleId++, gameMode);
        }
        else {
            circleScript.Init(type, circleId++, GAME_MODE.NORMAL_MODE);
        }
        circleScript.spriteRenderer.enabled = true;
        //Instruction
        if (isFirstCircle[(int)type]) {
            Vector3 spawnPosition = Camera.main.WorldToScreenPoint(position + new Vector3(0.1f, -0.1f, 0f));
            instructionImages[(int)type].enabled = true;
            instructionImages[(int)type].transform.position = spawnPosition;
            instructionTexts[(int)type].enabled = true;
            isFirstCircle[(int)type] = false;
        }
        // Reds spawned while in RED_GROW_MODE get their Animator enabled; other circles from here
        // leave it untouched.
        if (type == GameManager.CIRCLE.RED && gameMode == GAME_MODE.RED_GROW_MODE) {
            circle.GetComponent<Animator>().enabled = true;
        }
        return circle;
    }

    /// <summary>
    /// This picks a point above the last black circle and within maxDistance of it. The y offset is
    /// a whole number from 3 to 24 divided by 10, giving 0.3 to 2.4, and no more than maxDistance
    /// (1.6 at most for the slide patterns' 1.67), so the root stays real. The x value is limited
    /// to the half-chord sqrt(r² - dy²). For example, with r = 2.5 and dy = 1.5, the half-chord is
    /// sqrt(6.25 - 2.25) = 2, so x lies within ±2 of the black circle. The loop retries until no 2D
    /// collider lies within 0.5, and it has no retry limit.
    /// </summary>
    private Vector3 CalculateCircleCoordinate(float maxDistance) {
        Collider2D collider;
        Vector3 position;
        Transform circlePos = lastBlackCircle.transform;
        do {
            float x, y, rightX, leftX;
            float random = UnityEngine.Random.Range(3, Mathf.Min(25, (int)(maxDistance * 10f) + 1));
            y = random / 10f + circlePos.position.y;
            // Worked case: r = 100/60 ≈ 1.667 and dy = 1.0 give sqrt(2.778 - 1) ≈ 1.333 as the
            // half-chord.
            rightX = circlePos.position.x + 
                    Mathf.Sqrt((maxDistance * maxDistance) - ((y - circlePos.position.y) * (y - circlePos.position.y)));
            // leftX mirrors rightX across the black circle's x, so the interval is centered on it.
            leftX = 2 * circlePos.position.x - rightX;
            x = UnityEngine.Random.Range(leftX, rightX);
            position = new Vector3(x, y, 0f);
            collider = Physics2D.OverlapCircle(position, 0.5f);
        } while (collider != null);

        return position;
    }

    /// <summary>
    /// Requests the game scene again through sceneManager, which starts a fresh round.
    /// </summary>
    private void OnRestartButtonClicked() {
        sceneManager.ChangeScene(SceneManager.SCENE.GAME_SCENE);
    }

    /// <summary>
    /// Spawns one black circle and one red; the red's Animator is switched on by CreateCircle
    /// because gameMode is RED_GROW_MODE whenever this runs.
    /// </summary>
    private void RedGrowMode() {
        Vector3 position = CalculateCircleCoordinate(2.5f);
        //Launch BASE
        GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"), position, Quaternion.identity);
        circle.transform.SetParent(transform);
        BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript>();
        circleScript.Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);

        CreateCircle(GameManager.CIRCLE.RED, 2.5f);

        lastBlackCircle = circleScript;
    }

    /// <summary>
    /// Uses a reach of 100/60 ≈ 1.667. The black circle is parented to a Container prefab placed at
    /// the previous black circle and playing Container60, so it moves with whatever that animation
    /// does; CaughtCircle lifts it out if its parent is tagged Container. The red is parented to
    /// this object, not the container.
    /// </summary>
    private void SlideMode() {
        float maxDistance = 100f / 60f;
        GameObject container = (GameObject)Instantiate(Resources.Load("Container"));
        container.GetComponent<Animator>().Play("Container60");
        container.transform.position = lastBlackCircle.transform.position;
        container.transform.SetParent(transform);
        Vector3 position = CalculateCircleCoordinate(maxDistance);
        GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"), position, Quaternion.identity);
        circle.transform.position = position;
        circle.transform.SetParent(container.transform);
        BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript>();
        circleScript.Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);

        CreateCircle(GameManager.CIRCLE.RED, maxDistance);

        lastBlackCircle = circleScript;
    }

    /// <summary>
    /// The black circle's x is forced to 0 after placement, putting it at the horizontal center; it
    /// and both reds get their Animators enabled and play CircleShrinkGrow.
    /// </summary>
    private void SwitchColorMode() {
        float maxDistance = 2.5f;
        Vector3 position = CalculateCircleCoordinate(maxDistance);
        position.x = 0f;
        GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"), position, Quaternion.identity);
        circle.transform.SetParent(transform);
        circle.GetComponent<Animator>().enabled = true;
        circle.GetComponent<Animator>().Play("CircleShrinkGrow");
        BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript>();
        circleScript.Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);

        circle = CreateCircle(GameManager.CIRCLE.RED, maxDistance);
        circle.GetComponent<Animator>().enabled = true;
        circle.GetComponent<Animator>().Play("CircleShrinkGrow");

        circle = CreateCircle(GameManager.CIRCLE.RED, maxDistance);
        circle.GetComponent<Animator>().enabled = true;
        circle.GetComponent<Animator>().Play("CircleShrinkGrow");

        lastBlackCircle = circleScript;
    }

    /// <summary>
    /// The black circle is placed as usual within 1.667. The red is then set to exactly 1 unit
    /// above the black circle's y, keeping its own x, wrapped in a new empty GameObject named
    /// Container under this object, and started on its slide tween.
    /// </summary>
    private void RedSlideMode() {
        float maxDistance = 100f / 60f;
        Vector3 position = CalculateCircleCoordinate(maxDistance);
        GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"), position, Quaternion.identity);
        circle.transform.SetParent(transform);
        BaseCircleScript circleScript = circle.GetComponent<BaseCircleScript>();
        circleScript.Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);

        circle = CreateCircle(GameManager.CIRCLE.RED, maxDistance);
        Vector3 pos = circle.transform.position;
        pos.y = position.y + 1f;
        circle.transform.position = pos;
        GameObject container = new GameObject("Container");
        container.transform.SetParent(transform);
        circle.transform.SetParent(container.transform);
        circle.GetComponent<BaseCircleScript>().SlideTween();

        lastBlackCircle = circleScript;
    }

    /// <summary>
    /// Puts a CraneLevel prefab 1.5 to 2.0 above the previous black circle and within 0.5 to either
    /// side. Its first child must carry a BaseCircleScript, which becomes the new black circle. The
    /// y rotation is craneScript.rotationAxis × 180 degrees, so a value of 1 turns the level half
    /// round, mirroring it left to right, and 0 leaves it unturned.
    /// </summary>
    private void CraneLevelMode() {
        GameObject craneLevel = (GameObject)Instantiate(Resources.Load("CraneLevel"));

        Vector3 position = new Vector3(0f, 0f, 0f);
        position.x = lastBlackCircle.transform.position.x + Random.Range(-0.5f, 0.5f);
        position.y = lastBlackCircle.transform.position.y + Random.Range(1.5f, 2.0f);

        craneLevel.transform.position = position;
        craneLevel.transform.localRotation = Quaternion.Euler(new Vector3(0f, craneScript.rotationAxis * 180f, 0f));
        craneLevel.transform.SetParent(transform);

        craneLevel.transform.GetChild(0).GetComponent<BaseCircleScript>().Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);
        lastBlackCircle = craneLevel.transform.GetChild(0).GetComponent<BaseCircleScript>();
    }

    /// <summary>
    /// Builds the end panel under the Canvas and plays its grow animation, then makes each text and
    /// button the same way: instantiated, put under the Canvas, anchored at zero, reparented to the
    /// panel and given scale 1. Keeping them in fields lets EndGame fill finishText and
    /// highScoreText afterward; EndGame touches newRecordText only in the record case, where it is
    /// created here.
    /// </summary>
    private void InitEndTexts(bool newRecord) {
        Transform parent = GameObject.Find("Canvas").transform;
        GameObject endPanel = (GameObject)Instantiate(Resources.Load("EndGamePanel"));
        endPanel.transform.SetParent(parent);
        endPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        endPanel.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        endPanel.GetComponent<Animator>().Play("EndGamePanelGrow");

        finishText = ((GameObject)Instantiate(Resources.Load("Texts/FinishText"))).GetComponent<Text>();
        finishText.transform.SetParent(parent);
        finishText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        finishText.transform.SetParent(endPanel.transform);
        finishText.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        highScoreText = ((GameObject)Instantiate(Resources.Load("Texts/HighscoreTextScore"))).GetComponent<Text>();
        highScoreText.transform.SetParent(parent);
        highScoreText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        highScoreText.transform.SetParent(endPanel.transform);
        highScoreText.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        highText = ((GameObject)Instantiate(Resources.Load("Texts/HighscoreTextName"))).GetComponent<Text>();
        highText.transform.SetParent(parent);
        highText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        highText.transform.SetParent(endPanel.transform);
        highText.GetComponent<RectTransform>().localScale = new Vector3 (1f, 1f, 1f);
        // Label text comes from the localization key "best"; the record label below uses
        // "newRecord".
        highText.text = LanguageManager.Instance.GetTextValue("best");

        if (newRecord) {
            newRecordText = ((GameObject)Instantiate(Resources.Load("Texts/NewRecordText"))).GetComponent<Text>();
            newRecordText.transform.SetParent(parent);
            newRecordText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            newRecordText.transform.SetParent(endPanel.transform);
            newRecordText.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            newRecordText.text = LanguageManager.Instance.GetTextValue("newRecord");
        }

        homeButton = ((GameObject)Instantiate(Resources.Load("Buttons/HomeButton"))).GetComponent<Button>();
        homeButton.transform.SetParent(parent);
        homeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        homeButton.transform.SetParent(endPanel.transform);
        homeButton.GetComponent<RectTransform>().localScale = new Vector3 (1f, 1f, 1f);
        homeButton.onClick.AddListener(() => {
            OnHomeButtonClicked();
        });

        leaderboardButton = ((GameObject)Instantiate(Resources.Load("Buttons/LeaderboardButton"))).GetComponent<Button>();
        leaderboardButton.transform.SetParent(parent);
        leaderboardButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        leaderboardButton.transform.SetParent(endPanel.transform);
        leaderboardButton.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        leaderboardButton.onClick.AddListener(() => {
            OnLeaderboardButtonClicked();
        });

        restartButton = ((GameObject)Instantiate(Resources.Load("Buttons/RestartButton"))).GetComponent<Button>();
        restartButton.onClick.AddListener(() => {
            OnRestartButtonClicked();
        });
        restartButton.transform.SetParent(parent);
        restartButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        restartButton.transform.SetParent(endPanel.transform);
        restartButton.GetComponent<RectTransform>().localScale = new Vector3 (1f, 1f, 1f);
    }

    private void OnHomeButtonClicked() {
        sceneManager.ChangeScene(SceneManager.SCENE.MAINMENU_SCENE);
    }

    /// <summary>
    /// If not signed in, authentication runs first and its result goes to ShowLeaderboardScreen;
    /// otherwise the leaderboard opens directly.
    /// </summary>
    private void OnLeaderboardButtonClicked() {
        if (!GameManager.gplayLogged) {
            Social.localUser.Authenticate((bool success) => {
                ShowLeaderboardScreen(success);
            });
        }
        else {
            ShowLeaderboardScreen(true);
        }
    }

    /// <summary>
    /// The sign-in result is stored in gplayLogged, so after a failed attempt it is false and the
    /// next click authenticates again; the leaderboard UI opens only on success.
    /// </summary>
    private void ShowLeaderboardScreen(bool success) {
        GameManager.gplayLogged = success;
        if (success) {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
    }


    /// <summary>
    /// Creates six hidden hint images under the Canvas, each with a Text as its first child, then
    /// gives them localized strings and colors. Slots match circle kinds by index: NormalMode uses
    /// slot 0 for black circles, and CreateCircle uses the circle type's integer value.
    /// </summary>
    private void InitInstructionObjects() {
        instructionImages = new Image[6];
        instructionTexts = new Text[6];
        Transform parent = GameObject.Find("Canvas").transform;
        for (int i = 0; i < 6; ++i) {
            GameObject instructionImage = (GameObject)Instantiate(Resources.Load("InstructionImage"));
            instructionImage.transform.SetParent(parent);
            instructionImage.GetComponent<RectTransform>().localScale = new Vector3 (1f, 1f, 1f);
            instructionImages[i] = instructionImage.GetComponent<Image>();
            instructionImages[i].enabled = false;
            instructionTexts[i] = instructionImage.transform.GetChild(0).GetComponent<Text>();
            instructionTexts[i].enabled = false;
        }
        instructionTexts[0].text = LanguageManager.Instance.GetTextValue("target");
        instructionTexts[1].text = LanguageManager.Instance.GetTextValue("avoid");
        instructionTexts[2].text = LanguageManager.Instance.GetTextValue("faster");
        instructionTexts[3].text = LanguageManager.Instance.GetTextValue("points");
        instructionTexts[4].text = LanguageManager.Instance.GetTextValue("inverse");
        instructionTexts[5].text = LanguageManager.Instance.GetTextValue("bomb");

        // Each slot's image and text share one color at alpha 0.78; slots 0 and 5 use the same
        // dark gray.
        instructionImages[0].color = new Color(66f / 255f, 66f / 255f, 66f / 255f, 0.78f);
        instructionTexts[0].color = new Color(66f / 255f, 66f / 255f, 66f / 255f, 0.78f);

        instructionImages[1].color = new Color(226f / 255f, 110f / 255f, 110f / 255f, 0.78f);
        instructionTexts[1].color = new Color(226f / 255f, 110f / 255f, 110f / 255f, 0.78f);
        
        instructionImages[2].color = new Color(87f / 255f, 143f / 255f, 191f / 255f, 0.78f);
        instructionTexts[2].color = new Color(87f / 255f, 143f / 255f, 191f / 255f, 0.78f);
        
        instructionImages[3].color = new Color(253f / 255f, 176f / 255f, 80f / 255f, 0.78f);
        instructionTexts[3].color = new Color(253f / 255f, 176f / 255f, 80f / 255f, 0.78f);
        
        instructionImages[4].color = new Color(102f / 255f, 202f / 255f, 124f / 255f, 0.78f);
        instructionTexts[4].color = new Color(102f / 255f, 202f / 255f, 124f / 255f, 0.78f);

        instructionImages[5].color = new Color(66f / 255f, 66f / 255f, 66f / 255f, 0.78f);
        instructionTexts[5].color = new Color(66f / 255f, 66f / 255f, 66f / 255f, 0.78f);
    }

    /// <summary>
    /// Shrinks and removes every circle that is red in both orgType and circleType, so a circle
    /// that started red but now has another type, or the reverse, is kept.
    /// </summary>
    public void BombFunction() {
        GameObject[] circles = GameObject.FindGameObjectsWithTag("Circle");
        for (int i = circles.Length - 1; i >= 0; --i) {
            // cur copies i because the tween callback runs later, and a lambda capturing the
            // for-loop variable itself would see its final value.
            int cur = i;
            BaseCircleScript circleScript = circles[cur].GetComponent<BaseCircleScript>();
            if (circleScript.orgType == GameManager.CIRCLE.RED && circleScript.circleType == GameManager.CIRCLE.RED) {
                Animator anim = circleScript.GetComponent<Animator>();
                // The Animator is turned off so an animation can't override the scale while
                // DOScale shrinks the circle to zero over one second.
                if (anim != null) {
                    anim.enabled = false;
                }
                circleScript.transform.DOScale(0f, 1f).OnComplete(() => {
                    DestroyCircle(circles[cur]);
                });
            }
        }
    }

    /// <summary>
    /// The null check covers a circle destroyed before its tween finished, for example one culled
    /// below -5.4 in UpdateScript.
    /// </summary>
    private void DestroyCircle(GameObject circle) {
        if (circle != null)
            Destroy(circle);
    }

    /// <summary>
    /// Uses the same formula as UpdateScript; for example height 2.0 with score 50 after this call
    /// shows 70.
    /// </summary>
    public void IncreaseScore() {
        score += 50;
        heightText.text = (((int)(height * 10f)) + score).ToString();
    }

    /// <summary>
    /// Shows the shared interstitial if it is loaded. Otherwise it replaces it with a fresh one,
    /// requests an ad, waits two seconds and shows it only if it loaded by then; if not, nothing is
    /// shown this time and the loading ad stays in GameManager.interstitial for a later call. Close
    /// and load-failure handlers are attached just before showing so LoadNewAd can prepare the next
    /// ad.
    /// </summary>
    private IEnumerator DisplayAd() {
        
        if (GameManager.interstitial != null && GameManager.interstitial.IsLoaded()) {
            GameManager.interstitial.OnAdClosed += LoadNewAd;
            GameManager.interstitial.OnAdFailedToLoad += LoadNewAd;
            GameManager.interstitial.Show();
        }
        else {
            if (GameManager.interstitial != null) {
                GameManager.interstitial.Destroy();
            }

            GameManager.interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");

            AdRequest request = new AdRequest.Builder().Build();

            GameManager.interstitial.LoadAd(request);
            yield return new WaitForSeconds(2);
            if (GameManager.interstitial.IsLoaded()) {
                GameManager.interstitial.OnAdClosed += LoadNewAd;
                GameManager.interstitial.OnAdFailedToLoad += LoadNewAd;
                GameManager.interstitial.Show();
            }
        }
    }

    /// <summary>
    /// Both handlers are detached first so they don't pile up across ads; the used interstitial is
    /// then destroyed and a replacement starts loading, so a later DisplayAd can find one ready if
    /// loading has finished.
    /// </summary>
    private void LoadNewAd(object sender, System.EventArgs args) {
        GameManager.interstitial.OnAdClosed -= LoadNewAd;
        GameManager.interstitial.OnAdFailedToLoad -= LoadNewAd;
        GameManager.interstitial.Destroy();
        GameManager.interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");
        AdRequest request = new AdRequest.Builder()
                .Build();
        GameManager.interstitial.LoadAd(request);
    }

    private void DestroyGamePanel(GameObject obj) {
        Destroy(obj);
    }

    /// <summary>
    /// Records the caught circle, locks touch input until the touch ends, and recomputes the scroll
    /// anchor. Only black circles update lastCaughtBlack. Anchor y is that black circle's world y,
    /// or the caught circle's own y if lower, so the scene scrolls until the lower of the two
    /// reaches -3.2.
    /// </summary>
    public void CaughtCircle(BaseCircleScript circle) {
        inputAvailable = false;
        currentCircle = circle;
        switch (circle.circleType) {
            case GameManager.CIRCLE.BLACK:
                lastCaughtBlack = circle;
                break;
        }

        // A circle whose parent is tagged Container is moved up to the container's parent so it
        // stops following the container's animation; the caught circle must have a parent here.
        if (currentCircle.transform.parent.CompareTag("Container")) {
            currentCircle.transform.SetParent(currentCircle.transform.parent.parent);            
        }

        anchorCirclePosition.y = lastCaughtBlack.transform.position.y;
        // Read after the reparenting, so the x is relative to the circle's new parent.
        anchorCirclePosition.x = currentCircle.transform.localPosition.x;
        if (currentCircle.transform.position.y < anchorCirclePosition.y) {
            anchorCirclePosition.y = currentCircle.transform.position.y;
        }
    }

    /// <summary>
    /// Same placement and rotation rules as CraneLevelMode, using the RotateStopLevel prefab
    /// playing ContainerRotation; its first child becomes the new black circle.
    /// </summary>
    private void RotateStopMode() {
        GameObject rotateStopLevel = (GameObject)Instantiate(Resources.Load("RotateStopLevel"));
        rotateStopLevel.GetComponent<Animator>().Play("ContainerRotation");

        Vector3 position = new Vector3(0f, 0f, 0f);
        position.x = lastBlackCircle.transform.position.x + Random.Range(-0.5f, 0.5f);
        position.y = lastBlackCircle.transform.position.y + Random.Range(1.5f, 2.0f);

        rotateStopLevel.transform.position = position;
        rotateStopLevel.transform.localRotation = Quaternion.Euler(new Vector3(0f, craneScript.rotationAxis * 180f, 0f));
        rotateStopLevel.transform.SetParent(transform);

        rotateStopLevel.transform.GetChild(0).GetComponent<BaseCircleScript>().Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);
        lastBlackCircle = rotateStopLevel.transform.GetChild(0).GetComponent<BaseCircleScript>();
    }

    /// <summary>
    /// Same placement and rotation rules as CraneLevelMode, using the ContRotation prefab playing
    /// ContainerContRotation; its first child becomes the new black circle.
    /// </summary>
    private void ContRotationMode() {
        GameObject contRotateStopLevel = (GameObject)Instantiate(Resources.Load("ContRotation"));
        contRotateStopLevel.GetComponent<Animator>().Play("ContainerContRotation");

        Vector3 position = new Vector3(0f, 0f, 0f);
        position.x = lastBlackCircle.transform.position.x + Random.Range(-0.5f, 0.5f);
        position.y = lastBlackCircle.transform.position.y + Random.Range(1.5f, 2.0f);

        contRotateStopLevel.transform.position = position;
        contRotateStopLevel.transform.localRotation = Quaternion.Euler(new Vector3(0f, craneScript.rotationAxis * 180f, 0f));
        contRotateStopLevel.transform.SetParent(transform);

        contRotateStopLevel.transform.GetChild(0).GetComponent<BaseCircleScript>().Init(GameManager.CIRCLE.BLACK, circleId++, gameMode);
        lastBlackCircle = contRotateStopLevel.transform.GetChild(0).GetComponent<BaseCircleScript>();
    }

    /// <summary>
    /// Removes the Image and Text components of the slot for that circle type and leaves their
    /// GameObjects. Once destroyed, the array entries compare equal to null, so later calls do
    /// nothing and UpdateScript skips the slot.
    /// </summary>
    public void DestroyInstruction(GameManager.CIRCLE circleType) {
        int index = (int)circleType;
        if (instructionImages[index] != null) {
            Destroy(instructionImages[index]);
            Destroy(instructionTexts[index]);
        }
    }
}
