using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// this is the class representing the scene in which levels can be selected
internal class LevelScene : BaseScene
{
    // canvas buttons
    private Button[] levelButtons;
    private Button homeButton;

    // canvas containers
    private RectTransform canvasContainer;
    private RectTransform canvasContainer2;

    // level menu buttons
    private Image levelMenuImage1;
    private Image levelMenuImage2;

    // enum for checking if there is an input, when there is an input, check if it's Ended
    public enum INPUT_PHASE { MOVING, ENDED, STATIONARY, NONE };
    // indicates the input phase
    INPUT_PHASE inputPhase;

    // holds important variables, like difference in x dimension, of the input after a touch, so it can be used to set the canvas anchor
    Vector2 beganVec;
    Vector2 stationaryVec;
    Vector2 movingVec;
    Vector2 endedVec;
    float lastX;
    float differenceX;

    // variables defining how long the click lasted, for determining a click and for determining which level menu to show when player clicks on a level menu button
    float pressTime;
    float releaseTime;
    float oldDiffX;


    // Use this for initialization
    void Start()
    {
        // instantiate the home button
        homeButton = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/HomeButton"))).GetComponent<Button>();
        // SetParent keeps the world position by default, so the anchored position and scale are
        // reset right after to place the button in canvas space.
        homeButton.transform.SetParent(GameObject.Find("Canvas").transform);
        homeButton.GetComponent<Image>().color = new Color(0.2588f, 0.2588f, 0.2588f);
        (homeButton.GetComponent<RectTransform>()).anchoredPosition = new Vector2(0, 0);
        (homeButton.GetComponent<RectTransform>()).localScale = new Vector3(1.0f, 1.0f, 1.0f);
        homeButton.onClick.AddListener(() =>
        {
            OnHomeButtonClicked();
        });

        // determine the input phase
        inputPhase = INPUT_PHASE.NONE;
        // to define the difference in x, if there is no touch
        lastX = -500;

        // instantiate the two canvas containers to be used for placing empty canvasses into, which are each going to contain 48 level buttons
        canvasContainer = ((GameObject)GameObject.Instantiate(Resources.Load("EmptyCanvasContainer"))).GetComponent<RectTransform>();
        canvasContainer.SetParent(GameObject.Find("Canvas").transform);
        canvasContainer.anchoredPosition = new Vector2(0, 0);
        canvasContainer.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        canvasContainer.sizeDelta = new Vector2(0, 0);
        // The second page sits one canvas width to the right (anchors 1..2), so both pages
        // together form one strip twice the screen width.
        canvasContainer2 = ((GameObject)GameObject.Instantiate(Resources.Load("EmptyCanvasContainer"))).GetComponent<RectTransform>();
        canvasContainer2.SetParent(GameObject.Find("Canvas").transform);
        canvasContainer2.anchoredPosition = new Vector2(0, 0);
        canvasContainer2.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        canvasContainer2.sizeDelta = new Vector2(0, 0);
        canvasContainer2.anchorMin = new Vector2(1, 0);
        canvasContainer2.anchorMax = new Vector2(2, 1);

        // in case player chose to retry the same level, so can avoid the need to check input phase
        if (GameManager.retryLevel != -1)
        {
            // Levels 0 to 47 keep the first page in view. 48 and above shift both pages one width
            // left so the second page is shown at once.
            if ((GameManager.retryLevel / 48) == 0)
            {
                canvasContainer.anchorMin = new Vector2(0, 0);
                canvasContainer.anchorMax = new Vector2(1, 1);
                canvasContainer2.anchorMin = new Vector2(1, 0);
                canvasContainer2.anchorMax = new Vector2(2, 1);
            }
            else
            {
                canvasContainer.anchorMin = new Vector2(-1, 0);
                canvasContainer.anchorMax = new Vector2(0, 1);
                canvasContainer2.anchorMin = new Vector2(0, 0);
                canvasContainer2.anchorMax = new Vector2(1, 1);
            }
        }

        // for the 96 levels (48 on each level menu canvas), instantiate the buttons and put them into their respective level menu canvas containers, assigning the appropriate color by checking the levelstatus int array
        levelButtons = new Button[GameManager.levelCount];
        for (int i = 0; i < GameManager.levelCount; i++)
        {
            levelButtons[i] = ((GameObject)GameObject.Instantiate(Resources.Load("Buttons/LevelButton"))).GetComponent<Button>();
            ((levelButtons[i].transform.GetChild(0)).GetComponent<Text>()).text = i.ToString();
            if (i < 48)
            {
                levelButtons[i].transform.SetParent(canvasContainer);
            }
            else
            {
                levelButtons[i].transform.SetParent(canvasContainer2);
            }
            // Each listener must capture its own copy of the index. Capturing the loop variable
            // would make every button start level 96.
            int j = i;
            RectTransform trans = levelButtons[i].GetComponent<RectTransform>();
            // set the anchor to the right spot
            trans.anchorMax = new Vector2(0.15f + (i % 6) * 0.14f, 0.8f - (i % 48 / 6) * 0.1f);
            // With min equal to max the anchor is a single point, so the button keeps the size set
            // in its prefab.
            trans.anchorMin = trans.anchorMax;
            trans.anchoredPosition = new Vector2(0, 0);
            trans.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // assign and color the button according to the corresponding int of the levelstatus int array in the GameManager class
            switch (GameManager.levelStatus[j])
            {
                // locked
                case 0:
                    levelButtons[j].GetComponent<Image>().color = new Color(226 / 255f, 110 / 255f, 110 / 255f);
                    break;
                // not passed 
                case 1:
                    levelButtons[j].GetComponent<Image>().color = new Color(0.2588f, 0.2588f, 0.2588f);
                    levelButtons[j].onClick.AddListener(() =>
                    {
                        StartLevel(j);
                    });
                    break;
                // has passed
                case 2:
                    levelButtons[j].GetComponent<Image>().color = new Color(102 / 255f, 202 / 255f, 124 / 255f);
                    levelButtons[j].onClick.AddListener(() =>
                    {
                        StartLevel(j);
                    });
                    break;
            }
        }


        // initialize and determine color and position of the level menu buttons
        levelMenuImage1 = ((GameObject)GameObject.Instantiate(Resources.Load("LevelMenuImage1"))).GetComponent<Image>();
        levelMenuImage1.transform.SetParent(GameObject.Find("Canvas").transform);
        levelMenuImage1.rectTransform.anchoredPosition = new Vector2(0, 0);
        levelMenuImage1.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        levelMenuImage2 = ((GameObject)GameObject.Instantiate(Resources.Load("LevelMenuImage2"))).GetComponent<Image>();
        levelMenuImage2.transform.SetParent(GameObject.Find("Canvas").transform);
        levelMenuImage2.rectTransform.anchoredPosition = new Vector2(0, 0);
        levelMenuImage2.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);


        // FindWithTag returns null when no panel with this tag exists, such as on a first entry
        // from the main menu.
        GameObject endGamePanel = GameObject.FindWithTag("EndGamePanel");
        // check if there is 'win panel' or 'lose panel'
        if (endGamePanel != null)
        {
            // if there is, set the order such that it is on top of everything
            endGamePanel.transform.SetAsLastSibling();
            // The animator is stopped so it does not keep writing the scale while the tween
            // shrinks the panel to zero over one second. The panel is destroyed only after the
            // tween completes.
            endGamePanel.GetComponent<Animator>().Stop();
            endGamePanel.transform.DOScale(0, 1).OnComplete(() => {
                DestroyGamePanel(endGamePanel);
            });
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // check input
        CheckInput();
        // Once a release has been handled, inputPhase is already NONE. The snap branch therefore
        // runs every idle frame and moves the pages a little closer each time.
        switch (inputPhase)
        {
            case INPUT_PHASE.MOVING:
                Vector2 anchor1 = canvasContainer.anchorMax;
                Vector2 anchor2 = canvasContainer2.anchorMax;
                // Converts the pixel drag to anchor units: a 50 px drag moves the page by 0.1 of
                // the canvas width.
                float diff = differenceX / 500f;

                // if difference in X is greater than 0, move the level canvases towards right. Otherwise, left.
                // if max coordinates of the left container surpasses 1, show the rest of the lower numbered level canvases, and vice versa
                if (diff > 0)
                {
                    // Rubber band effect past the first page. At anchor 1.1 the step is divided by
                    // 6.6, so dragging further gives less and less movement.
                    if (anchor1.x >= 1)
                    {
                        diff /= 6 * (anchor1.x);
                    }
                }
                else if (diff < 0)
                {
                    // The same resistance past the last page. At an anchor of 0.9 the step is
                    // divided by 6 * 1.1 = 6.6.
                    if (anchor2.x <= 1)
                    {
                        diff /= 6 * (2-anchor2.x);
                    }
                }

                canvasContainer.anchorMax = new Vector2(anchor1.x + diff, 1);
                
                // prevent going over/under anchor limits
                if (canvasContainer.anchorMax.x > 1.2f)
                {
                    canvasContainer.anchorMax = new Vector2(1.2f, 1);
                }
                else if (canvasContainer.anchorMax.x < -0.2f)
                {
                    canvasContainer.anchorMax = new Vector2(-0.2f, 1);
                }

                // set the other anchors too
                canvasContainer.anchorMin = new Vector2(canvasContainer.anchorMax.x - 1, 0);
                canvasContainer2.anchorMax = new Vector2(canvasContainer.anchorMax.x + 1, 1);
                canvasContainer2.anchorMin = new Vector2(canvasContainer.anchorMin.x + 1, 0);
                break;
            // if on ended phase or without input, check which canvas the anchor is closer to and snap it
            case INPUT_PHASE.ENDED:
            case INPUT_PHASE.NONE:
                // if release is made shortly after the press, this is considered a click
                if (releaseTime - pressTime < 0.5f)
                {
                    // move the current page in the direction of the click
                    if (oldDiffX > 0)
                    {
                        ShowLevelMenu(0);
                    }
                    else if (oldDiffX < 0)
                    {
                        ShowLevelMenu(1);
                    }
                }
                else
                {
                    // if the main canvas is pulled past its right edge, snap it back
                    if (canvasContainer.anchorMax.x > 1)
                    {
                        ShowLevelMenu(0);
                    }
                    // if the next canvas is pulled past its right edge, snap it back
                    else if (canvasContainer2.anchorMax.x < 1)
                    {
                        ShowLevelMenu(1);
                    }
                    // if the main canvas is mostly on screen area, show it
                    else if (canvasContainer.anchorMax.x > 0.5f)
                    {
                        ShowLevelMenu(0);
                    }
                    // if the next canvas is mostly on screen area, show it
                    else
                    {
                        ShowLevelMenu(1);
                    }
                }
                break;
        }

    }

    // function that checks the touch input, if there is any, and determines the direction of movement and difference in x position
    private void CheckInput()
    {
        // check if there is an input, determine position data 
        if (Input.GetMouseButtonDown(0))
        {
            // In Unity, touches also drive the mouse button and position by default, so this
            // handles taps on mobile too.
            inputPhase = INPUT_PHASE.STATIONARY;
            beganVec = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            stationaryVec = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            pressTime = Time.time;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // ENDED only lasts within this call. The switch below turns it into NONE before Update
            // reads it.
            inputPhase = INPUT_PHASE.ENDED;
            endedVec = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            releaseTime = Time.time;
        }
        if (inputPhase == INPUT_PHASE.MOVING || inputPhase == INPUT_PHASE.STATIONARY)
        {
            // A non-zero axis value means the pointer moved during this frame.
            if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
            {
                inputPhase = INPUT_PHASE.MOVING;
                movingVec = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            else
            {
                inputPhase = INPUT_PHASE.STATIONARY;
            }
        }
        if (inputPhase == INPUT_PHASE.NONE)
        {
            // -1 marks that no press is in progress.
            beganVec = new Vector2(-1, -1);
            movingVec = new Vector2(-1, -1);
            endedVec = new Vector2(-1, -1);
            stationaryVec = new Vector2(-1, -1);
        }



        // based on the phase, calculate external variables
        switch (inputPhase)
        {
            case INPUT_PHASE.MOVING:
                // if there was a preceding movement, calculate the difference
                if (lastX != -500)
                {
                    differenceX = movingVec.x - lastX;
                    if (differenceX != 0)
                    {
                        // Only a non-zero delta is kept, so the tap direction survives frames
                        // where the pointer stands still.
                        oldDiffX = differenceX;
                    }
                    lastX = movingVec.x;
                }
                // if lastX still has its original value (meaning there was no preceding movement), set it to current value
                else
                {
                    lastX = movingVec.x;
                }
                break;
            case INPUT_PHASE.STATIONARY:
                differenceX = 0;
                break;
            // on ended phase, reset necessary variables
            case INPUT_PHASE.ENDED:
                inputPhase = INPUT_PHASE.NONE;
                // Restores the marker so the next drag starts fresh.
                lastX = -500;
                differenceX = 0;
                break;
        }
    }

    // start the level
    private void StartLevel(int level)
    {
        sceneManager.StartLevel(level);
    }
    // destroy the object passed to it
    private void DestroyGamePanel(GameObject go)
    {
        Destroy(go);
    }
    // function that lets player return to the main menu
    private void OnHomeButtonClicked()
    {
        sceneManager.ChangeScene(SceneManager.SCENE.MAINMENU_SCENE);
    }
    // function that shows the selected level menu canvas
    private void ShowLevelMenu(int menuIndex)
    {
        switch (menuIndex)
        {
            case 0:
                Vector2 anchor1 = canvasContainer.anchorMax;
                float diff = ((1 - canvasContainer.anchorMax.x) / 5f);
                canvasContainer.anchorMax = new Vector2(anchor1.x + diff, 1);
                canvasContainer.anchorMin = new Vector2(canvasContainer.anchorMax.x - 1, 0);
                canvasContainer2.anchorMax = new Vector2(canvasContainer.anchorMax.x + 1, 1);
                canvasContainer2.anchorMin = new Vector2(canvasContainer.anchorMin.x + 1, 0);
                // The active page indicator is opaque and the other is faded to alpha 100/255.
                this.levelMenuImage1.color = new Color(66 / 255f, 66 / 255f, 66 / 255f, 1.0f);
                this.levelMenuImage2.color = new Color(66 / 255f, 66 / 255f, 66 / 255f, 100 / 255f);
                break;
            case 1:
                anchor1 = canvasContainer2.anchorMax;
                diff = ((1 - canvasContainer2.anchorMax.x) / 5f);
                canvasContainer2.anchorMax = new Vector2(anchor1.x + diff, 1);
                canvasContainer2.anchorMin = new Vector2(canvasContainer2.anchorMax.x - 1, 0);
                // The first page is derived from the second so the two stay adjacent.
                canvasContainer.anchorMax = new Vector2(canvasContainer2.anchorMax.x - 1, 1);
                canvasContainer.anchorMin = new Vector2(canvasContainer2.anchorMin.x - 1, 0);
                this.levelMenuImage2.color = new Color(66 / 255f, 66 / 255f, 66 / 255f, 1.0f);
                this.levelMenuImage1.color = new Color(66 / 255f, 66 / 255f, 66 / 255f, 100 / 255f);
                break;
        }
    }
}
