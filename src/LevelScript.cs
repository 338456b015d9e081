/*
 * Builds the layout of each numbered level from circle prefabs loaded through Resources and placed
 * under this object. InvokeLevel removes the previous level's children, resets the main camera's
 * line drawer, and then calls the method whose name is "Level" followed by the number, using
 * Unity's Invoke. Nearly every LevelN first calls CreateFirstCircle or CreateFirstCircleAt. That
 * call places the black starting circle, spawns the crane, and stores both in the shared
 * LevelGameScene; the level then adds more circles through the helper methods at the bottom.
 * LevelN methods that return their yellow circle can be reused by later levels, which rebuild the
 * same layout and only recolor that circle, mostly to YELLOW_BOMB.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The helpers parent every circle, container and level prefab to this transform. That parenting is
/// what lets InvokeLevel clear a whole level just by destroying this object's children.
/// </summary>
public class LevelScript : MonoBehaviour {
	/// <summary>
	/// The scene controller that level building writes into. CreateFirstCircle stores the starting
	/// circle, its position and the crane here, and Level80 and Level84 overwrite its line script's
	/// first vertex. It must be assigned before InvokeLevel runs, because InvokeLevel sets its
	/// gameState and every level writes into it.
	/// </summary>
	public LevelGameScene gameScene;
	
	/// <summary>
	/// Switches to a level in three steps: it clears the line drawing, destroys every child of this
	/// object, and asks Unity to invoke the matching LevelN method by name. For example, level 35
	/// invokes "Level35", which rebuilds Level0's layout with a YELLOW_BOMB circle. Afterwards the
	/// scene is put into GAME_PLAY.
	/// </summary>
	public void InvokeLevel(int level) {
		// Camera.main returns the camera tagged MainCamera, so that camera must carry a
		// LineDrawScript. Otherwise GetComponent yields null and this call fails before anything
		// is cleared.
		Camera.main.GetComponent<LineDrawScript>().Reset();
		//remove all old listed circles
		int numberOfChildren = transform.childCount;
		// The loop walks from the last child index down to 0, so removing a child can never shift
		// an index that is still to be visited. Unity's Destroy only takes effect at the end of
		// the frame.
		for(int i = numberOfChildren-1; i >= 0; --i) {
			Destroy(transform.GetChild(i).gameObject);
		}
		// Invoke finds the method only by its string name, so renaming a LevelN method breaks that
		// level without any compile error. A number with no matching method builds nothing. Invoke
		// also discards the return value, so the BaseCircleScript returned by a level matters only
		// to the other LevelN methods that call it directly.
		Invoke("Level" + level, 0);
		// The state is set here, for every level number, whether or not a matching LevelN method
		// exists.
		gameScene.gameState = LevelGameScene.GAME_STATE.GAME_PLAY;
	}

	/// <summary>
	/// The smallest layout is the black starting circle at (0, -3.2) plus a yellow circle 1.5 units
	/// above it at (0, -1.7). The returned yellow circle is what Level35 turns into YELLOW_BOMB.
	/// </summary>
	BaseCircleScript Level0() {
		CreateFirstCircle ();
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0, -1.7f, 0));
	}
	/// <summary>
	/// Places a red circle at (0, -2.2) between the start and the yellow circle at (0, -1.2),
	/// stacked one unit apart on the x = 0 column.
	/// </summary>
	BaseCircleScript Level1(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -2.2f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0, -1.2f, 0));
	}
	/// <summary>
	/// Builds a vertical column at x = 0 spaced one unit apart: red, black, red, then yellow at the
	/// top (0, 0.8). Level27 repeats this layout with BLUE in place of BLACK.
	/// </summary>
	BaseCircleScript Level2(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -0.2f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0, 0.8f, 0));
	}
	/// <summary>
	/// Uses the CraneLevel prefab at (0, -1.5) and recolors the circle it returns (child 0 of that
	/// prefab) to yellow.
	/// </summary>
	BaseCircleScript Level3(){
		CreateFirstCircle ();
		BaseCircleScript circle = CreateCraneLevelAt (new Vector3 (0, -1.5f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		return circle;
	}
	/// <summary>
	/// Places two three-red clusters, one below and one above a black circle at (0, -1.2). Each
	/// cluster is a pair at x = ±0.4 with a third red 0.2 units higher at x = 0. The yellow circle
	/// sits at the top, at (0, 0.8).
	/// </summary>
	BaseCircleScript Level4(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-0.4f, -2.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0.4f, -2.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0f, -2.6f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-0.4f, -0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0.4f, -0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0f, -0.6f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0, 0.8f, 0));
	}
	/// <summary>
	/// Builds three rows at y = -2.2, -1.2 and -0.2. Each row has a black circle at x = 0 flanked
	/// by two reds; the reds sit at ±0.6 in the outer rows and at ±1 in the middle row. The yellow
	/// circle sits above them at (0, 0.8).
	/// </summary>
	BaseCircleScript Level5(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0.6f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-0.6f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0f, -2.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (1f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0, -1.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0.6f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-0.6f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0f, -0.2f, 0));

		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0, 0.8f, 0));
	}
	
	/// <summary>
	/// Stacks five reds as a vertical wall on x = 0, from y = -0.6 down to -2.2 in steps of 0.4.
	/// The black circle is at (1, -1.2) on the right and the yellow circle at (-1, -1.2) on the
	/// left. Level34 and Level41 both start from this layout.
	/// </summary>
	BaseCircleScript Level6(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -0.6f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1.4f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -2.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (1f, -1.2f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (-1f, -1.2f, 0));
	}

	/// <summary>
	/// Places a green circle at (0, -1.2) and a CraneLevel at (0, 0.8) whose circle is recolored
	/// yellow.
	/// </summary>
	BaseCircleScript Level7() {
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (0, -1.2f, 0));
		BaseCircleScript circle = CreateCraneLevelAt (new Vector3 (0f, 0.8f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		// A 180-degree turn about the Y axis reverses the CraneLevel's local x direction,
		// mirroring it compared with the unrotated CraneLevel in Level3.
		circle.transform.parent.transform.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		return circle;
	}
	/// <summary>
	/// Places four circles in a two-by-two square with green and red on opposite corners: green
	/// (-1, -1.7), red (1, -1.7), green (1, -0.2), red (-1, -0.2). The yellow circle is centred
	/// above them at (0, 1.3).
	/// </summary>
	BaseCircleScript Level8(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (-1f, -1.7f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (1f, -1.7f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (1f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1f, -0.2f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0f, 1.3f, 0));
	}
	/// <summary>
	/// Stacks two green CraneLevels two units apart, the upper one mirrored, and puts a plain
	/// yellow circle above them at (0, 2.8).
	/// </summary>
	BaseCircleScript Level9() {
		CreateFirstCircle ();
		BaseCircleScript circle = CreateCraneLevelAt (new Vector3 (0, -1.2f, 0));
		circle.ChangeColor (GameManager.CIRCLE.GREEN);
		BaseCircleScript circle2 = CreateCraneLevelAt (new Vector3 (0f, 0.8f, 0));
		// This line rotates the CraneLevel's parent directly, which has the same effect as
		// circle.transform.parent.transform in Level7.
		circle2.transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180f, 0));
		circle2.ChangeColor (GameManager.CIRCLE.GREEN);
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0, 2.8f, 0));
	}
	
	/// <summary>
	/// The returned circle is the one CreateTwoRotatingCircleAt lifts out of the ContRotation
	/// container; it is recolored yellow.
	/// </summary>
	BaseCircleScript Level10() {
		CreateFirstCircle ();
		BaseCircleScript circle = CreateTwoRotatingCircleAt (new Vector3 (0, -1.7f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		return circle;
	}

	/// <summary>
	/// Places two rotating containers 1.5 units apart. Only the upper container's lifted circle is
	/// recolored to yellow and returned.
	/// </summary>
	BaseCircleScript Level11() {
		CreateFirstCircle ();
		CreateTwoRotatingCircleAt (new Vector3 (0, -1.7f, 0));
		BaseCircleScript circle = CreateTwoRotatingCircleAt (new Vector3 (0f, -0.2f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		return circle;
	}
	
	/// <summary>
	/// Does the same as CreateTwoRotatingCircleAt, written out inline, but with the RotateStopLevel
	/// prefab and its "ContainerRotation" animator state.
	/// </summary>
	BaseCircleScript Level12() {
		CreateFirstCircle ();
		GameObject circleContainer = (GameObject)Instantiate (Resources.Load ("RotateStopLevel"));
		circleContainer.GetComponent<Animator> ().Play ("ContainerRotation");
		circleContainer.transform.position = new Vector3 (0f, -1.7f, 0);
		circleContainer.transform.SetParent (transform);
		// The container is parented to this object before its first child is lifted out. Because
		// of that order, child.parent.parent is this object, so the lifted circle stays a child of
		// this object and is removed by the next InvokeLevel.
		Transform child = circleContainer.transform.GetChild (0);
		// SetParent with one argument keeps the circle's world position. The circle therefore
		// stays where the prefab placed it but no longer moves with the animated container.
		child.SetParent (child.parent.parent);
		child.GetComponent <BaseCircleScript> ().ChangeColor (GameManager.CIRCLE.YELLOW);
		return child.GetComponent <BaseCircleScript> ();
	}
	/// <summary>
	/// Repeats Level12's RotateStopLevel container twice, at y = -1.7 and y = -0.2. Only the upper
	/// container's lifted circle becomes yellow and is returned.
	/// </summary>
	BaseCircleScript Level13() {
		CreateFirstCircle ();
		GameObject circleContainer = (GameObject)Instantiate (Resources.Load ("RotateStopLevel"));
		circleContainer.GetComponent<Animator> ().Play ("ContainerRotation");
		circleContainer.transform.position = new Vector3 (0f, -1.7f, 0);
		circleContainer.transform.SetParent (transform);
		Transform child = circleContainer.transform.GetChild (0);
		child.SetParent (child.parent.parent);

		GameObject circleContainer2 = (GameObject)Instantiate (Resources.Load ("RotateStopLevel"));
		circleContainer2.GetComponent<Animator> ().Play ("ContainerRotation");
		circleContainer2.transform.position = new Vector3 (0f, -0.2f, 0);
		circleContainer2.transform.SetParent (transform);
		Transform child2 = circleContainer2.transform.GetChild (0);
		child2.SetParent (child2.parent.parent);
		child2.GetComponent <BaseCircleScript> ().ChangeColor (GameManager.CIRCLE.YELLOW);
		return child2.GetComponent <BaseCircleScript> ();
	}

	/// <summary>
	/// Follows Level12's pattern with the FastRotation prefab and its "ContainerFastRotation"
	/// state.
	/// </summary>
	BaseCircleScript Level14() {
		CreateFirstCircle ();
		GameObject circleContainer = (GameObject)Instantiate (Resources.Load ("FastRotation"));
		circleContainer.GetComponent<Animator> ().Play ("ContainerFastRotation");
		circleContainer.transform.position = new Vector3 (0f, -1.7f, 0);
		circleContainer.transform.SetParent (transform);
		Transform child = circleContainer.transform.GetChild (0);
		child.SetParent (child.parent.parent);
		child.GetComponent <BaseCircleScript> ().ChangeColor (GameManager.CIRCLE.YELLOW);
		return child.GetComponent <BaseCircleScript> ();
	}
	/// <summary>
	/// Builds two FastRotation containers stacked 1.5 units apart; the upper container's lifted
	/// circle is the yellow one that gets returned.
	/// </summary>
	BaseCircleScript Level15() {
		CreateFirstCircle ();
		GameObject circleContainer = (GameObject)Instantiate (Resources.Load ("FastRotation"));
		circleContainer.GetComponent<Animator> ().Play ("ContainerFastRotation");
		circleContainer.transform.position = new Vector3 (0f, -1.7f, 0);
		circleContainer.transform.SetParent (transform);
		Transform child = circleContainer.transform.GetChild (0);
		child.SetParent (child.parent.parent);

		GameObject circleContainer2 = (GameObject)Instantiate (Resources.Load ("FastRotation"));
		circleContainer2.GetComponent<Animator> ().Play ("ContainerFastRotation");
		circleContainer2.transform.position = new Vector3 (0f, -0.2f, 0);
		circleContainer2.transform.SetParent (transform);
		Transform child2 = circleContainer2.transform.GetChild (0);
		child2.SetParent (child2.parent.parent);
		child2.GetComponent <BaseCircleScript> ().ChangeColor (GameManager.CIRCLE.YELLOW);
		return child2.GetComponent <BaseCircleScript> ();
	}
	/// <summary>
	/// Uses the ContRotation2 prefab but plays the same "ContainerContRotation" state name that
	/// CreateTwoRotatingCircleAt plays on ContRotation.
	/// </summary>
	BaseCircleScript Level16() {
		CreateFirstCircle ();
		GameObject circleContainer = (GameObject)Instantiate (Resources.Load ("ContRotation2"));
		circleContainer.GetComponent<Animator> ().Play ("ContainerContRotation");
		circleContainer.transform.position = new Vector3 (0f, -1.7f, 0);
		circleContainer.transform.SetParent (transform);
		Transform child = circleContainer.transform.GetChild (0);
		child.SetParent (child.parent.parent);
		child.GetComponent <BaseCircleScript> ().ChangeColor (GameManager.CIRCLE.YELLOW);
		return child.GetComponent <BaseCircleScript> ();
	}

	/// <summary>
	/// Builds a grid of four rows (y = -2.2, -1.2, -0.2, 0.8) and five columns (x = -2 to 2, one
	/// unit apart) of red and black circles, with the yellow circle above the middle column at (0,
	/// 1.8). Level21 uses the same grid with GREEN wherever this level has BLACK.
	/// </summary>
	BaseCircleScript Level17() {
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-2f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (2f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (1f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (-1f, -2.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-2f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (1f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (2f, -1.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-2f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (-1f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (1f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (2f, -0.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-2f, 0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1f, 0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0f, 0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (1f, 0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (2f, 0.8f, 0));

		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0f, 1.8f, 0));
	}
	/// <summary>
	/// Puts one red circle, which slides back and forth along y = -2.2, under the yellow circle at
	/// (0, -1.2).
	/// </summary>
	BaseCircleScript Level18(){
		CreateFirstCircle ();
		CreateSlidingRedAt (new Vector3 (0f, -2.2f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0f, -1.2f, 0));
	}
	/// <summary>
	/// Places two sliding reds with a fixed black circle between them, one unit apart on x = 0, and
	/// the yellow circle above at (0, 0.8).
	/// </summary>
	BaseCircleScript Level19(){
		CreateFirstCircle ();
		CreateSlidingRedAt (new Vector3 (0f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0f, -1.2f, 0));
		CreateSlidingRedAt (new Vector3 (0f, -0.2f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0f, 0.8f, 0));
	}
	/// <summary>
	/// Builds a zigzag of alternating sliding reds and fixed blacks that climbs half a unit per
	/// step. Because CreateSlidingRedAt always swings between x = -2 and x = 2, the red at x = -2
	/// stays still on its first leg and the red at x = 2 stays still on its third leg.
	/// </summary>
	BaseCircleScript Level20(){
		CreateFirstCircle ();
		CreateSlidingRedAt (new Vector3 (-2f, -2.7f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (-1f, -2.2f, 0));
		CreateSlidingRedAt (new Vector3 (0f, -1.7f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (1f, -1.2f, 0));
		CreateSlidingRedAt (new Vector3 (2f, -0.7f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (1f, -0.2f, 0));
		CreateSlidingRedAt (new Vector3 (0f, 0.3f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (-1f, 0.8f, 0));
	}
	/// <summary>
	/// Builds the Level17 grid with GREEN wherever Level17 has BLACK; the yellow circle is again at
	/// (0, 1.8).
	/// </summary>
	BaseCircleScript Level21() {
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-2f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (2f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (1f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (-1f, -2.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-2f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (0f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (1f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (2f, -1.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-2f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (-1f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (1f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (2f, -0.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-2f, 0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1f, 0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (0f, 0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (1f, 0.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (2f, 0.8f, 0));

		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0f, 1.8f, 0));
	}
	/// <summary>
	/// Returns nothing, unlike its neighbours. That is why the YELLOW_BOMB sequence skips it:
	/// Level56 wraps Level21 and Level57 wraps Level23. It places a green circle and a yellow
	/// circle, a diagonal line of five reds from (0.33, -1.17) to (-1, -2.5), and a row of four
	/// reds at y = -1.17.
	/// </summary>
	void Level22(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (1f, -1.5f, 0f));
		CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (-1f, -1.75f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0.33f, -1.17f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0f, -1.5f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-0.33f, -1.83f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-0.66f, -2.17f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1, -2.5f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-0.17f, -1.17f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-0.67f, -1.17f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1.17f, -1.17f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (-1.67f, -1.17f, 0));

	}

	/// <summary>
	/// Places a green rotating container at (0, -1.2) and a mirrored yellow CraneLevel at (0, 0.8).
	/// </summary>
	BaseCircleScript Level23() {
		CreateFirstCircle ();
		CreateTwoRotatingCircleAt (new Vector3 (0, -1.2f, 0)).ChangeColor (GameManager.CIRCLE.GREEN);
		BaseCircleScript circle = CreateCraneLevelAt (new Vector3 (0f, 0.8f, 0));
		circle.transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		return circle;
	}
	/// <summary>
	/// Places one pulsing circle between the start and the yellow circle at (0, 0.8).
	/// </summary>
	BaseCircleScript Level24(){
		CreateFirstCircle ();
		// This circle is built directly from the BaseCircle prefab without Init, unlike those made
		// by CreateCircleAt, so it keeps whatever type the prefab itself defines.
		GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"), new Vector3(0f, -1.2f, 0f), Quaternion.identity);
		circle.transform.SetParent(transform);
		circle.GetComponent<Animator>().enabled = true;
		circle.GetComponent<Animator>().Play ("CircleShrinkGrow");
		// gameMode is set after Init would normally run, so this circle is in SWITCH_COLOR_MODE
		// instead of NORMAL_MODE. Levels 25, 26, 82 and 84 give their pulsing circles the same
		// mode.
		circle.GetComponent<BaseCircleScript> ().gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 0.8f));
	}
	/// <summary>
	/// Gives the CraneLevel's circle the shrink-grow animation and SWITCH_COLOR_MODE, then adds a
	/// yellow circle at (0, 0.8); the two-argument Vector3 sets z to 0.
	/// </summary>
	BaseCircleScript Level25(){
		CreateFirstCircle ();
		BaseCircleScript circle = CreateCraneLevelAt(new Vector3(0f, -1.2f));
		circle.GetComponent <Animator> ().enabled = true;
		circle.GetComponent<Animator>().Play ("CircleShrinkGrow");
		circle.gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 0.8f));
	}
	/// <summary>
	/// Applies Level24's pulsing treatment to the circle lifted out of a rotating container.
	/// </summary>
	BaseCircleScript Level26(){
		CreateFirstCircle ();
		Transform child = CreateTwoRotatingCircleAt (new Vector3 (0, -1.2f, 0)).transform;
		child.GetComponent<Animator> ().enabled = true;
		child.GetComponent<Animator> ().Play ("CircleShrinkGrow");
		child.GetComponent<BaseCircleScript> ().gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0f, 0.8f));
	}
	/// <summary>
	/// Builds Level2's column with a BLUE circle where Level2 has its black one.
	/// </summary>
	BaseCircleScript Level27(){
		CreateFirstCircle ();
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f, -2.2f, 0f));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0f, -1.2f, 0f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f, -0.2f, 0f));
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 0.8f, 0f));
	}
	/// <summary>
	/// Recolors a CraneLevel's circle blue and places a plain yellow circle above it.
	/// </summary>
	BaseCircleScript Level28(){
		CreateFirstCircle ();
		CreateCraneLevelAt (new Vector3 (0, -1.2f, 0)).ChangeColor (GameManager.CIRCLE.BLUE);
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 0.8f, 0f));
	}
	/// <summary>
	/// Builds Level6's layout with BLUE in place of the black circle at (1, -1.2).
	/// </summary>
	BaseCircleScript Level29(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -0.6f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1.4f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -2.2f, 0));
		
		CreateCircleAt (GameManager.CIRCLE.BLUE, new Vector3 (1f, -1.2f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (-1f, -1.2f, 0));
	}
	/// <summary>
	/// Builds Level11's two rotating containers with the lower lifted circle recolored BLUE.
	/// </summary>
	BaseCircleScript Level30() {
		CreateFirstCircle ();
		CreateTwoRotatingCircleAt (new Vector3 (0, -1.7f, 0)).ChangeColor (GameManager.CIRCLE.BLUE);
		BaseCircleScript circle = CreateTwoRotatingCircleAt (new Vector3 (0f, -0.2f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		return circle;
	}
	/// <summary>
	/// Builds Level19's layout with BLUE in place of the fixed black circle between the sliding
	/// reds.
	/// </summary>
	BaseCircleScript Level31(){
		CreateFirstCircle ();
		CreateSlidingRedAt (new Vector3 (0f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLUE, new Vector3 (0f, -1.2f, 0));
		CreateSlidingRedAt (new Vector3 (0f, -0.2f, 0));
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0f, 0.8f, 0));
	}
	/// <summary>
	/// Places a black circle at (-1, -1.2), a green circle at (-0.5, 0.8), three rows of red walls
	/// and the yellow circle at the top, (0, 2.8).
	/// </summary>
	BaseCircleScript Level32(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3(-1f, -1.2f, 0));
		//green node
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-0.5f, 0.8f, 0));
		// The rows sit at y = -2.2, -0.2 and 1.8 (i * 2). Each row covers x = 2.5 down to -2.5 in
		// steps of 0.5 and leaves exactly one gap: x = 1 in row 0, x = 0.5 in row 1 and x = -1.5
		// in row 2. That gives ten reds per row.
		for(int i=0; i<3; ++i){
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(2.5f, -2.2f+i*2, 0));
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(2f, -2.2f+i*2, 0));
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1.5f, -2.2f+i*2, 0));
			if(i != 0){
				CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1f, -2.2f+i*2, 0));
			}
			if(i != 1){
				CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.5f, -2.2f+i*2, 0));
			}
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0, -2.2f+i*2, 0));
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-0.5f, -2.2f+i*2, 0));
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1, -2.2f+i*2, 0));
			if(i != 2){
				CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1.5f, -2.2f+i*2, 0));
			}
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-2, -2.2f+i*2, 0));
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-2.5f, -2.2f+i*2, 0));


		}
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 2.8f, 0));
	}	

	/// <summary>
	/// Builds Level6's red wall with blue at (1, -1.2) and green at (-1, -1.2), plus a mirrored
	/// yellow CraneLevel at (0, 0.8). It returns nothing.
	/// </summary>
	void Level33(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -0.6f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1.4f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1.8f, 0));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -2.2f, 0));

		CreateCircleAt (GameManager.CIRCLE.BLUE, new Vector3 (1f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (-1f, -1.2f, 0));
		BaseCircleScript circle = CreateCraneLevelAt (new Vector3 (0f, 0.8f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		circle.transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
	}
	/// <summary>
	/// Rebuilds Level6 and ignores its return value, then adds an arch of five reds above it,
	/// falling from y = 0.3 at the centre to 0.15 at x = ±1.
	/// </summary>
	void Level34(){
		Level6 ();
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3(0f, 0.3f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3(0.5f, 0.25f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3(1f, 0.15f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3(-0.5f, 0.25f, 0f));
		CreateCircleAt (GameManager.CIRCLE.RED, new Vector3(-1f, 0.15f, 0f));
	}
	/// <summary>
	/// Levels 35 to 56 each rebuild level N - 35 and recolor its returned yellow circle to
	/// YELLOW_BOMB. For example, Level40 rebuilds Level5.
	/// </summary>
	void Level35(){
		Level0 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level36(){
		Level1 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level37(){
		Level2 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level38(){
		Level3 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level39(){
		Level4 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level40(){
		Level5 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level41(){
		Level6 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level42(){
		Level7 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level43(){
		Level8 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level44(){
		Level9 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level45(){
		Level10 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level46(){
		Level11 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level47(){
		Level12 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level48(){
		Level13 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level49(){
		Level14 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level50(){
		Level15 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level51(){
		Level16 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level52(){
		Level17 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level53(){
		Level18 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level54(){
		Level19 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level55(){
		Level20 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level56(){
		Level21 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}

	/// <summary>
	/// The mapping shifts by one from here onward because Level22 returns nothing: Levels 57 to 66
	/// rebuild level N - 34, so Level57 wraps Level23.
	/// </summary>
	void Level57(){
		Level23 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level58(){
		Level24 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level59(){
		Level25 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level60(){
		Level26 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level61(){
		Level27 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level62(){
		Level28 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level63(){
		Level29 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level64(){
		Level30 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	void Level65(){
		Level31 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	/// <summary>
	/// Rebuilds Level32, turns its yellow circle at (0, 2.8) into a bomb, and adds a green circle
	/// right beside it at (1, 2.8).
	/// </summary>
	void Level66(){
		Level32 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(1f, 2.8f, 0));
	}

	/// <summary>
	/// Places green circles at (-1, -1) and (1, 1) and nine reds on x = 0 in three groups of three,
	/// and puts the yellow circle at (0, 3).
	/// </summary>
	BaseCircleScript Level67() {
		CreateFirstCircle ();

		//green nodes
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-1f, -1f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(1f, 1f, 0));
		// Each pass places one red in each of three groups, half a unit apart: i = 0 gives y =
		// -2.5, -0.5 and 1.5, and i = 2 gives y = -1.5, 0.5 and 2.5.
		for(int i=0; i<3; ++i){
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0, -2.5f+i*0.5f, 0));
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0, -0.5f+i*0.5f, 0));
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0, 1.5f+i*0.5f, 0));
		}

		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 3f, 0));
	}
	
	/// <summary>
	/// Builds two columns of three CraneLevels at x = ±1.5, with the right column mirrored. The
	/// bomb is the bottom-right CraneLevel's circle; the method returns a black circle at (0, 1.8),
	/// which Level78 recolors to BLUE.
	/// </summary>
	BaseCircleScript Level68() {
		CreateFirstCircle ();
		CreateCraneLevelAt (new Vector3(-1.5f, -1.7f, 0));
		CreateCraneLevelAt (new Vector3(-1.5f, -0.2f, 0));
		CreateCraneLevelAt (new Vector3(-1.5f, 1.3f, 0));

		BaseCircleScript circle = CreateCraneLevelAt (new Vector3(1.5f, -1.7f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
		// Euler (0, 180, 45) mirrors this CraneLevel like the others in its column and also tilts
		// it 45 degrees about Z.
		circle.transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180, 45));
		CreateCraneLevelAt (new Vector3(1.5f, -0.2f, 0)).transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		CreateCraneLevelAt (new Vector3(1.5f, 1.3f, 0)).transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));

		return CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(0f, 1.8f, 0));
	}
	/// <summary>
	/// Builds Level5's three red-black-red rows with reds that swing ±0.25 around their spots
	/// through CreateSlidingRedV2At.
	/// </summary>
	BaseCircleScript Level69() {
		CreateFirstCircle ();
		CreateSlidingRedV2At (new Vector3 (0.6f, -2.2f, 0));
		CreateSlidingRedV2At (new Vector3 (-0.6f, -2.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0f, -2.2f, 0));
		
		CreateSlidingRedV2At (new Vector3 (1f, -1.2f, 0));
		CreateSlidingRedV2At (new Vector3 (-1f, -1.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0, -1.2f, 0));
		
		CreateSlidingRedV2At (new Vector3 (0.6f, -0.2f, 0));
		CreateSlidingRedV2At (new Vector3 (-0.6f, -0.2f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (0f, -0.2f, 0));
		
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0, 0.8f, 0));
	}
	
	/// <summary>
	/// Stacks three CraneLevels on x = 0: green at y = -1.7, a mirrored green at -0.7, and yellow
	/// at 0.3. It returns nothing.
	/// </summary>
	void Level70() {
		CreateFirstCircle ();
		CreateCraneLevelAt (new Vector3(0f, -1.7f, 0)).ChangeColor (GameManager.CIRCLE.GREEN);
		CreateCraneLevelAt (new Vector3(0f, 0.3f, 0)).ChangeColor (GameManager.CIRCLE.YELLOW);
		BaseCircleScript circle = CreateCraneLevelAt (new Vector3(0f, -0.7f, 0));
		circle.transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180, 0));
		circle.ChangeColor (GameManager.CIRCLE.GREEN);
	}
	/// <summary>
	/// Rebuilds Level67 with its yellow circle at (0, 3) turned into YELLOW_BOMB.
	/// </summary>
	void Level71(){
		Level67().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	/// <summary>
	/// Traces a closed loop of seventeen reds around the yellow circle at (-0.6, -0.6), with six
	/// black circles outside the loop.
	/// </summary>
	BaseCircleScript Level72(){
		CreateFirstCircle ();
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.2f,-2.2f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f,-2.6f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.5f,-1.9f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.9f,-1.5f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1.3f,-1.1f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1.5f,-0.7f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1.3f,-0.3f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.9f,0.1f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.5f,0.5f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f,0.8f));
		
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-0.5f,0.5f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-0.9f,0.1f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1.3f,-0.3f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1.5f,-0.7f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1.1f,-1.1f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-0.5f,-1.2f));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f,-0.8f));
		
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(1.2f,-2.2f));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(2.1f,-0.7f));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(1.2f,0.8f));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(-1.2f,0.8f));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(-2.1f,-0.7f));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(-0.6f,-1.8f));
		
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(-0.6f,-0.6f));
	}
	/// <summary>
	/// Follows Level68's two-column arrangement, but with rotating containers in every slot except
	/// the bottom-right one, which is a tilted, mirrored yellow CraneLevel. A black circle sits at
	/// (0, 1.8). It returns nothing.
	/// </summary>
	void Level73(){
		CreateFirstCircle ();
		CreateTwoRotatingCircleAt (new Vector3 (-1.5f, -1.7f, 0));
		CreateTwoRotatingCircleAt (new Vector3 (-1.5f, -0.2f, 0));
		CreateTwoRotatingCircleAt (new Vector3 (-1.5f, 1.3f, 0));

		BaseCircleScript circle = CreateCraneLevelAt (new Vector3 (1.5f, -1.7f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		circle.transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180, 45));
		CreateTwoRotatingCircleAt (new Vector3 (1.5f, -0.2f, 0));
		CreateTwoRotatingCircleAt (new Vector3 (1.5f, 1.3f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(0f, 1.8f, 0));
	}
	/// <summary>
	/// Builds Level32's three gapped red rows, but each row is moved as a block by a DOTween path
	/// so that its gap shifts sideways.
	/// </summary>
	void Level74() {
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.BLACK, new Vector3 (-1f, -1.2f, 0));
		//green node
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-0.5f, 0.8f, 0));

		// There is one empty container per row so that a single tween can move the whole row.
		GameObject[] containers = new GameObject[3];
		for(int i=0; i<3; ++i){
			// Every container gets the same name, "Cont1"; the level code refers to the containers
			// only through this array.
			containers[i] = new GameObject("Cont1");
			containers[i].transform.SetParent(transform);
			Transform parentContainer = containers[i].transform;

			// Each red is placed first and then reparented into its row container. SetParent keeps
			// world positions, so the row layout is the same as in Level32.
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(2.5f, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(2f, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1.5f, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			if(i != 0){
				CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1f, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			}
			if(i != 1){
				CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.5f, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			}
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-0.5f, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			if(i != 2){
				CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1.5f, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			}
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-2, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
			CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-2.5f, -2.2f+i*2, 0)).transform.SetParent(parentContainer);
		}
		
		//animate containers
		Vector3 [] path = new Vector3[] {
			new Vector3(0, 0, 0), new Vector3(-0.5f, 0, 0), new Vector3(0f, 0, 0), new Vector3(0.5f, 0, 0), new Vector3(0f, 0, 0)
		};
		// Each path goes 0.5 to one side, back to the centre, 0.5 to the other side and back;
		// path2 mirrors the first path.
		Vector3 [] path2 = new Vector3[] {
			new Vector3(0, 0, 0), new Vector3(0.5f, 0, 0), new Vector3(0f, 0, 0), new Vector3(-0.5f, 0, 0), new Vector3(0f, 0, 0)
		};
		// Each sweep lasts 4 seconds at constant speed, and SetLoops(-1) repeats it forever. Rows
		// 0 and 2 start moving left while row 1 starts moving right, so neighbouring rows always
		// move in opposite directions.
		containers [0].transform.DOLocalPath (path, 4).SetEase (Ease.Linear).SetLoops (-1);
		containers [2].transform.DOLocalPath (path, 4).SetEase (Ease.Linear).SetLoops (-1);
		containers [1].transform.DOLocalPath (path2, 4).SetEase (Ease.Linear).SetLoops (-1);

		CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 2.8f, 0));
	}
	/// <summary>
	/// Rebuilds Level69 with its yellow circle at (0, 0.8) turned into YELLOW_BOMB.
	/// </summary>
	void Level75(){
		Level69 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	/// <summary>
	/// Loads the WindmillLevel prefab centred at local (0, 1). The yellow circle is placed at that
	/// same point, above three black circles on x = 0 at y = -2, -1 and 0.
	/// </summary>
	void Level76(){
		CreateFirstCircle ();
		GameObject windmill = (GameObject)Instantiate (Resources.Load ("WindmillLevel"));
		windmill.transform.SetParent (transform);
		windmill.transform.localPosition = new Vector3 (0, 1f, 0);

		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(0f, -2f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(0f, -1f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(0f, 0, 0));
		CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 1, 0));
	}
	/// <summary>
	/// Builds Level13's two RotateStopLevel containers without recoloring either lifted circle,
	/// then adds green and blue circles at (±1.5, 1.5) and a yellow CraneLevel at (0, 3.5) turned
	/// 145 degrees about Z.
	/// </summary>
	BaseCircleScript Level77(){
		CreateFirstCircle ();
		GameObject circleContainer = (GameObject)Instantiate (Resources.Load ("RotateStopLevel"));
		circleContainer.GetComponent<Animator> ().Play ("ContainerRotation");
		circleContainer.transform.position = new Vector3 (0f, -1.7f, 0);
		circleContainer.transform.SetParent (transform);
		Transform child = circleContainer.transform.GetChild (0);
		child.SetParent (child.parent.parent);
		
		GameObject circleContainer2 = (GameObject)Instantiate (Resources.Load ("RotateStopLevel"));
		circleContainer2.GetComponent<Animator> ().Play ("ContainerRotation");
		circleContainer2.transform.position = new Vector3 (0f, -0.2f, 0);
		circleContainer2.transform.SetParent (transform);
		Transform child2 = circleContainer2.transform.GetChild (0);
		child2.SetParent (child2.parent.parent);
		child2.GetComponent <BaseCircleScript> ();

		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (1.5f, 1.5f, 0));
		CreateCircleAt (GameManager.CIRCLE.BLUE, new Vector3 (-1.5f, 1.5f, 0));
		BaseCircleScript circle = CreateCraneLevelAt (new Vector3 (0f, 3.5f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		circle.transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 0, 145));
		return circle;
	}
	/// <summary>
	/// Rebuilds Level68 and recolors the black circle it returns at (0, 1.8) to BLUE.
	/// </summary>
	void Level78(){
		Level68 ().ChangeColor (GameManager.CIRCLE.BLUE);
	}
	void Level79(){
		Level72 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	/// <summary>
	/// The start circle is moved to (-1.5, -3.2), and the rest of the layout comes entirely from
	/// the Level80 prefab.
	/// </summary>
	void Level80(){
		CreateFirstCircleAt (new Vector3(-1.5f, -3.2f, 0f));
		GameObject circle = (GameObject)Instantiate (Resources.Load ("Level80"));
		circle.transform.SetParent (this.transform);
		// The line script's first vertex is overwritten with the same point as the start circle,
		// so the drawn line begins at the moved start.
		gameScene.lineScript.vertices [0] = new Vector3 (-1.5f, -3.2f, 0);
	}
	/// <summary>
	/// Loads the Level81 prefab as the whole obstacle layout and adds a yellow circle at (0, -0.7).
	/// </summary>
	void Level81(){
		CreateFirstCircle ();
		GameObject circle = (GameObject)Instantiate (Resources.Load ("Level81"));
		circle.transform.SetParent (this.transform);
		CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0f, -0.7f, 0));
	}
	/// <summary>
	/// Builds Level73's two columns with every rotating container's lifted circle pulsing in
	/// SWITCH_COLOR_MODE. It keeps the tilted yellow CraneLevel at the bottom right and the black
	/// circle at (0, 1.8).
	/// </summary>
	void Level82(){
		CreateFirstCircle ();
		Transform child = CreateTwoRotatingCircleAt (new Vector3 (-1.5f, -1.7f, 0)).transform;
		child.GetComponent<Animator> ().enabled = true;
		child.GetComponent<Animator> ().Play ("CircleShrinkGrow");
		child.GetComponent<BaseCircleScript> ().gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;

		child = CreateTwoRotatingCircleAt (new Vector3 (-1.5f, -0.2f, 0)).transform;
		child.GetComponent<Animator> ().enabled = true;
		child.GetComponent<Animator> ().Play ("CircleShrinkGrow");
		child.GetComponent<BaseCircleScript> ().gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;

		child = CreateTwoRotatingCircleAt (new Vector3 (-1.5f, 1.3f, 0)).transform;
		child.GetComponent<Animator> ().enabled = true;
		child.GetComponent<Animator> ().Play ("CircleShrinkGrow");
		child.GetComponent<BaseCircleScript> ().gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;

		BaseCircleScript circle = CreateCraneLevelAt (new Vector3 (1.5f, -1.7f, 0));
		circle.ChangeColor (GameManager.CIRCLE.YELLOW);
		circle.transform.parent.localRotation = Quaternion.Euler (new Vector3 (0, 180, 45));


		child = CreateTwoRotatingCircleAt (new Vector3 (1.5f, -0.2f, 0)).transform;
		child.GetComponent<Animator> ().enabled = true;
		child.GetComponent<Animator> ().Play ("CircleShrinkGrow");
		child.GetComponent<BaseCircleScript> ().gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;

		child = CreateTwoRotatingCircleAt (new Vector3 (1.5f, 1.3f, 0)).transform;
		child.GetComponent<Animator> ().enabled = true;
		child.GetComponent<Animator> ().Play ("CircleShrinkGrow");
		child.GetComponent<BaseCircleScript> ().gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;
		
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(0f, 1.8f, 0));
	}
	/// <summary>
	/// Rebuilds Level77 with its yellow CraneLevel circle turned into YELLOW_BOMB.
	/// </summary>
	void Level83(){
		Level77 ().ChangeColor (GameManager.CIRCLE.YELLOW_BOMB);
	}
	/// <summary>
	/// Rebuilds Level80's prefab layout and start position, then makes every other prefab child
	/// pulse.
	/// </summary>
	void Level84(){
		CreateFirstCircleAt (new Vector3(-1.5f, -3.2f, 0f));
		GameObject circle = (GameObject)Instantiate (Resources.Load ("Level80"));
		circle.transform.SetParent (this.transform);

		//add shrinking, to every even child
		for (int i = 0; i < 12; i++) {
			// i runs from 0 to 11, so the even children 0, 2, 4, 6, 8 and 10 pulse: six circles in
			// all. The prefab needs at least eleven children and a BaseCircleScript and Animator
			// on each of them, or GetChild or GetComponent fails.
			if (i%2 == 0) {
				Transform child = circle.transform.GetChild (i);
				child.GetComponent<Animator> ().enabled = true;
				child.GetComponent<Animator> ().Play ("CircleShrinkGrow");
				child.GetComponent<BaseCircleScript> ().gameMode = GameScene.GAME_MODE.SWITCH_COLOR_MODE;
			}
		}


		gameScene.lineScript.vertices [0] = new Vector3 (-1.5f, -3.2f, 0);
	}
	/// <summary>
	/// Builds a 5 by 5 green grid, x and y stepping 0.75 from -1.5 to 1.5 and from -1.7 to 1.3.
	/// Three reds at (±0.5, 1.8) and (0, 2.3) ring the yellow circle at (0, 1.8) on three sides.
	/// </summary>
	BaseCircleScript Level85(){
		CreateFirstCircle ();
		
		//green nodes
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-1.5f, -1.7f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0f, -1.7f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(1.5f, -1.7f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0.75f, -1.7f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-0.75f, -1.7f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-1.5f, -0.95f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-0.75f, -0.95f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0f, -0.95f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0.75f, -0.95f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(1.5f, -0.95f, 0));

		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-1.5f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-0.75f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0.75f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(1.5f, -0.2f, 0));

		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-1.5f, 0.55f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-0.75f, 0.55f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0f, 0.55f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0.75f, 0.55f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(1.5f, 0.55f, 0));

		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-1.5f, 1.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(-0.75f, 1.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0f, 1.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(0.75f, 1.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.GREEN, new Vector3(1.5f, 1.3f, 0));

		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.5f, 1.8f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f, 2.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-0.5f, 1.8f, 0));

		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3 (0f, 1.8f, 0));
	}

	/// <summary>
	/// Builds Level85's grid and red ring with BLUE in place of GREEN.
	/// </summary>
	BaseCircleScript Level86(){
		CreateFirstCircle ();

		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-1.5f, -1.7f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0f, -1.7f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(1.5f, -1.7f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0.75f, -1.7f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-0.75f, -1.7f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-1.5f, -0.95f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-0.75f, -0.95f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0f, -0.95f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0.75f, -0.95f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(1.5f, -0.95f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-1.5f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-0.75f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0.75f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(1.5f, -0.2f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-1.5f, 0.55f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-0.75f, 0.55f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0f, 0.55f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0.75f, 0.55f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(1.5f, 0.55f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-1.5f, 1.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(-0.75f, 1.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0f, 1.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(0.75f, 1.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLUE, new Vector3(1.5f, 1.3f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.5f, 1.8f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f, 2.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-0.5f, 1.8f, 0));

		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3 (0f, 1.8f, 0));
	}

	/// <summary>
	/// Every MYSTERY circle created from here on is given an orgType of BLACK or RED right after
	/// creation. Here the two circles side by side at y = -1.2 get BLACK on the left and RED on the
	/// right.
	/// </summary>
	BaseCircleScript Level87(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (-1f, -1.2f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (1f, -1.2f, 0)).orgType = GameManager.CIRCLE.RED;
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3(0f, 0.8f, 0f));
	}

	/// <summary>
	/// Builds a column of four MYSTERY circles on x = 0 whose orgType alternates RED, BLACK, RED,
	/// BLACK from the bottom up, with the yellow circle above at (0, 1.8).
	/// </summary>
	BaseCircleScript Level88(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (0f, -2.2f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (0f, -1.2f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (0f, -0.2f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (0f, 0.8f, 0)).orgType = GameManager.CIRCLE.BLACK;
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3(0f, 1.8f, 0f));
	}
	
	/// <summary>
	/// Places four MYSTERY circles in a two-by-two square, with orgType RED on the left and BLACK
	/// on the right.
	/// </summary>
	BaseCircleScript Level89(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (-1f, -1.7f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (1f, -1.7f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (-1f, -0.2f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (1f, -0.2f, 0)).orgType = GameManager.CIRCLE.BLACK;
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3(0f, 1.3f, 0f));
	}
	/// <summary>
	/// Lifted rotating-container circles are recolored to MYSTERY first and then given their
	/// orgType: BLACK on the left container and RED on the right.
	/// </summary>
	BaseCircleScript Level90(){
		CreateFirstCircle ();
		BaseCircleScript circle = CreateTwoRotatingCircleAt (new Vector3 (-1.5f, -1.7f, 0));
		circle.ChangeColor (GameManager.CIRCLE.MYSTERY);
		circle.orgType = GameManager.CIRCLE.BLACK;
		BaseCircleScript circle2 = CreateTwoRotatingCircleAt (new Vector3 (1.5f, -1.7f, 0));
		circle2.ChangeColor (GameManager.CIRCLE.MYSTERY);
		circle2.orgType = GameManager.CIRCLE.RED;
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3(0f, -0.2f, 0f));
	}
	/// <summary>
	/// Builds two columns of three MYSTERY circles at x = ±1. The left column's orgType runs BLACK,
	/// RED, BLACK upward and the right column's BLACK, BLACK, RED.
	/// </summary>
	BaseCircleScript Level91(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (-1f, -1.7f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (-1f, -0.2f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (-1f, 1.3f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (1f, -1.7f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (1f, -0.2f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (1f, 1.3f, 0)).orgType = GameManager.CIRCLE.RED;
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3(0f, 2.8f, 0f));
	}
	/// <summary>
	/// Builds Level17's grid with four of its cells changed to MYSTERY, two in the bottom row and
	/// two in the third row, each with a BLACK or RED orgType.
	/// </summary>
	BaseCircleScript Level92(){
		CreateFirstCircle ();
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-2f, -2.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0, -2.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(2f, -2.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.MYSTERY, new Vector3(1f, -2.2f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt(GameManager.CIRCLE.MYSTERY, new Vector3(-1f, -2.2f, 0)).orgType = GameManager.CIRCLE.RED;
		
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-2f, -1.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1f, -1.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(0f, -1.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1f, -1.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(2f, -1.2f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-2f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.MYSTERY, new Vector3(-1f, -0.2f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f, -0.2f, 0));
		CreateCircleAt(GameManager.CIRCLE.MYSTERY, new Vector3(1f, -0.2f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(2f, -0.2f, 0));
		
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-2f, 0.8f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-1f, 0.8f, 0));
		CreateCircleAt(GameManager.CIRCLE.BLACK, new Vector3(0f, 0.8f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(1f, 0.8f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(2f, 0.8f, 0));
		
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 1.8f, 0));
	}
	/// <summary>
	/// Places four rotating containers at (±1.25, -1.7) and (±1.25, -0.2) whose lifted circles
	/// become MYSTERY, with orgType BLACK and RED placed diagonally across from each other. The
	/// variables circle and circle2 are simply reused for the second pair.
	/// </summary>
	BaseCircleScript Level93(){
		CreateFirstCircle ();
		BaseCircleScript circle = CreateTwoRotatingCircleAt (new Vector3 (-1.25f, -1.7f, 0));
		circle.ChangeColor (GameManager.CIRCLE.MYSTERY);
		circle.orgType = GameManager.CIRCLE.BLACK;
		BaseCircleScript circle2 = CreateTwoRotatingCircleAt (new Vector3 (1.25f, -1.7f, 0));
		circle2.ChangeColor (GameManager.CIRCLE.MYSTERY);
		circle2.orgType = GameManager.CIRCLE.RED;
		circle2 = CreateTwoRotatingCircleAt (new Vector3 (-1.25f, -0.2f, 0));
		circle2.ChangeColor (GameManager.CIRCLE.MYSTERY);
		circle2.orgType = GameManager.CIRCLE.RED;
		circle = CreateTwoRotatingCircleAt (new Vector3 (1.25f, -0.2f, 0));
		circle.ChangeColor (GameManager.CIRCLE.MYSTERY);
		circle.orgType = GameManager.CIRCLE.BLACK;
		
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3(0f, 1.3f, 0f));
	}
	/// <summary>
	/// Builds two red walls on x = 0 under green circles at y = -2.5 and 0.15, flanked by MYSTERY
	/// circles with orgTypes arranged crosswise, and puts the yellow circle at the top, (0, 3.25).
	/// </summary>
	BaseCircleScript Level94(){
		CreateFirstCircle ();
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (0, -2.5f, 0));
		CreateCircleAt (GameManager.CIRCLE.GREEN, new Vector3 (0, .15f, 0));
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (1f, -1.05f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (-1f, -1.05f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (1f, 1.35f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3 (-1f, 1.35f, 0)).orgType = GameManager.CIRCLE.BLACK;
		// Each pass adds one red to each wall, half a unit apart: the lower wall covers y = -1.8
		// to -0.3 and the upper wall y = 0.6 to 2.1.
		for(int i=0; i<4; ++ i){
			CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, -1.8f + i*0.5f, 0));
			CreateCircleAt (GameManager.CIRCLE.RED, new Vector3 (0, .6f + i*0.5f, 0));
		}
		return CreateCircleAt (GameManager.CIRCLE.YELLOW, new Vector3 (0, 3.25f, 0));
	}
	/// <summary>
	/// Builds Level85's grid with every cell a MYSTERY circle. Each row has exactly one BLACK
	/// orgType, in the columns x = -1.5, -0.75, 0, 0.75 and 0 from bottom to top.
	/// </summary>
	BaseCircleScript Level95(){
		CreateFirstCircle ();
		
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-1.5f, -1.7f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-0.75f, -1.7f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0f, -1.7f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0.75f, -1.7f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(1.5f, -1.7f, 0)).orgType = GameManager.CIRCLE.RED;
		
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-1.5f, -0.95f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-0.75f, -0.95f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0f, -0.95f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0.75f, -0.95f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(1.5f, -0.95f, 0)).orgType = GameManager.CIRCLE.RED;
		
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-1.5f, -0.2f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-0.75f, -0.2f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0f, -0.2f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0.75f, -0.2f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(1.5f, -0.2f, 0)).orgType = GameManager.CIRCLE.RED;
		
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-1.5f, 0.55f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-0.75f, 0.55f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0f, 0.55f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0.75f, 0.55f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(1.5f, 0.55f, 0)).orgType = GameManager.CIRCLE.RED;
		
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-1.5f, 1.3f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(-0.75f, 1.3f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0f, 1.3f, 0)).orgType = GameManager.CIRCLE.BLACK;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(0.75f, 1.3f, 0)).orgType = GameManager.CIRCLE.RED;
		CreateCircleAt (GameManager.CIRCLE.MYSTERY, new Vector3(1.5f, 1.3f, 0)).orgType = GameManager.CIRCLE.RED;
		
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0.5f, 1.8f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(0f, 2.3f, 0));
		CreateCircleAt(GameManager.CIRCLE.RED, new Vector3(-0.5f, 1.8f, 0));
		
		return CreateCircleAt(GameManager.CIRCLE.YELLOW, new Vector3 (0f, 1.8f, 0));
	}

	//SCRIPTS DECLARED UNDER THIS AREA

	BaseCircleScript CreateCircleAt(GameManager.CIRCLE type, Vector3 pos){
		// Places one circle: it loads BaseCircle, runs Init with the requested type, 1 and
		// NORMAL_MODE, and parents the circle here. pos is written as a world position after
		// parenting, so it lands exactly at pos whatever this object's transform is.
		GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"));
		BaseCircleScript bcs = circle.GetComponent<BaseCircleScript>();
		bcs.Init(type, 1, GameScene.GAME_MODE.NORMAL_MODE);
		circle.transform.SetParent(transform);
		circle.transform.position = pos;
		return bcs;
	}

	/// <summary>
	/// Places the black starting circle at (0, -3.2) and makes it the scene's current circle, last
	/// black circle, last caught black circle, first circle and anchor position. It then creates
	/// the crane bound to that circle. Each level calls it before adding anything that refers back
	/// to the scene.
	/// </summary>
	void CreateFirstCircle(){
		GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"));
		BaseCircleScript bcs = circle.GetComponent<BaseCircleScript>();
		bcs.Init(GameManager.CIRCLE.BLACK, 1, GameScene.GAME_MODE.NORMAL_MODE);
		circle.transform.SetParent(transform);
		circle.transform.position = new Vector3(0f, -3.2f, 0);
		// All four references point at the same new circle, so the scene starts every level from
		// this circle, whatever the previous level left in these fields.
		gameScene.currentCircle = bcs;
		gameScene.lastBlackCircle = bcs;
		gameScene.lastCaughtBlack = bcs;
		gameScene.firstCircle = bcs;
		gameScene.anchorCirclePosition = bcs.transform.position;

		//create crane
		GameObject crane = (GameObject)Instantiate (Resources.Load ("Crane"));
		// The crane is created from its prefab, gets LevelCraneScript added, and is initialized
		// with the start circle's GameObject; the scene reference is assigned only after Init.
		LevelCraneScript lcs = crane.AddComponent<LevelCraneScript> ();
		lcs.Init (bcs.gameObject);
		// The scene keeps the crane object and its script, and the script keeps a reference back
		// to the scene.
		lcs.gameSceneScript = gameScene;
		gameScene.crane = crane;
		gameScene.craneScript = lcs;

	}

	/// <summary>
	/// Works like CreateFirstCircle with a caller-chosen position, which is also stored as the
	/// scene's anchor. Level80 and Level84 use (-1.5, -3.2) and then set the line's first vertex to
	/// match.
	/// </summary>
	void CreateFirstCircleAt(Vector3 pos){
		GameObject circle = (GameObject)Instantiate(Resources.Load("BaseCircle"));
		BaseCircleScript bcs = circle.GetComponent<BaseCircleScript>();
		bcs.Init(GameManager.CIRCLE.BLACK, 1, GameScene.GAME_MODE.NORMAL_MODE);
		circle.transform.SetParent(transform);
		circle.transform.position = pos;
		gameScene.currentCircle = bcs;
		gameScene.lastBlackCircle = bcs;
		gameScene.lastCaughtBlack = bcs;
		gameScene.firstCircle = bcs;
		gameScene.anchorCirclePosition = bcs.transform.position;
		
		//create crane
		GameObject crane = (GameObject)Instantiate (Resources.Load ("Crane"));
		LevelCraneScript lcs = crane.AddComponent<LevelCraneScript> ();
		lcs.Init (bcs.gameObject);
		lcs.gameSceneScript = gameScene;
		gameScene.crane = crane;
		gameScene.craneScript = lcs;
		
	}

	/// <summary>
	/// Adds a red circle that slides along its own row between x = -2 and x = 2 and keeps its y
	/// fixed.
	/// </summary>
	void CreateSlidingRedAt(Vector3 pos){
		BaseCircleScript circle = CreateCircleAt (GameManager.CIRCLE.RED, pos);
		// The path is pos → (-2, y) → pos → (2, y) → pos, and the tween moves the circle through
		// these points in order. For pos = (0, -2.2) the circle goes left 2, back, right 2 and
		// back. The waypoints equal world coordinates only while this object sits at the origin
		// without scale or rotation, because the tween uses local positions.
		Vector3 [] path = new Vector3[] {
			pos, new Vector3(-2f, pos.y, 0), pos, new Vector3(2f, pos.y, 0), pos
		};
		// One full sweep takes 4 seconds at constant speed, and SetLoops(-1) repeats it without
		// end.
		circle.transform.DOLocalPath (path, 4).SetEase (Ease.Linear).SetLoops (-1);
	}
	/// <summary>
	/// Works like CreateSlidingRedAt, but the swing is only 0.25 either side of the circle's own x.
	/// </summary>
	void CreateSlidingRedV2At(Vector3 pos){
		BaseCircleScript circle = CreateCircleAt (GameManager.CIRCLE.RED, pos);
		// For pos = (0.6, -2.2) the circle moves between x = 0.35 and x = 0.85.
		Vector3 posV1 = new Vector3(pos.x-0.25f, pos.y, pos.z);
		Vector3 posV2 = new Vector3(pos.x+0.25f, pos.y, pos.z);
		Vector3 [] path = new Vector3[] {
			pos, posV1, pos, posV2, pos
		};
		circle.transform.DOLocalPath (path, 4).SetEase (Ease.Linear).SetLoops (-1);
	}

	/// <summary>
	/// Instantiates the CraneLevel prefab at pos under this object and returns the BaseCircleScript
	/// on its first child. Callers rotate that circle's parent to mirror or tilt the whole prefab.
	/// </summary>
	BaseCircleScript CreateCraneLevelAt(Vector3 pos){
		GameObject craneLevel = (GameObject)Instantiate (Resources.Load ("CraneLevel"));
		craneLevel.transform.position = pos;
		craneLevel.transform.SetParent (this.transform);
		// The prefab's first child must carry a BaseCircleScript; the callers recolor or animate
		// that circle.
		return craneLevel.transform.GetChild (0).GetComponent<BaseCircleScript> ();
	}
	/// <summary>
	/// Instantiates the ContRotation prefab at pos, starts its "ContainerContRotation" animation,
	/// parents it here and lifts its first child out of it. The container's other contents keep
	/// rotating while the returned circle stays at its spawn point.
	/// </summary>
	BaseCircleScript CreateTwoRotatingCircleAt(Vector3 pos){
		GameObject circleContainer = (GameObject)Instantiate (Resources.Load ("ContRotation"));
		circleContainer.GetComponent<Animator> ().Play ("ContainerContRotation");
		circleContainer.transform.position = pos;
		circleContainer.transform.SetParent (transform);
		Transform child = circleContainer.transform.GetChild (0);
		// Because the container was parented here first, child.parent.parent is this object.
		// SetParent keeps world position, so the lifted circle stays in place, is no longer moved
		// by the container's animation, and is still destroyed with the level.
		child.SetParent (child.parent.parent);
		return child.GetComponent <BaseCircleScript> ();
	}

}
