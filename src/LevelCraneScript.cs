/*
 * Drives a crane that swings on a rope around the circle it last touched. Init parents it to a
 * start circle, adds a two-point LineRenderer rope and finds or creates the shared flash image.
 * Each physics step rotates that circle, places the crane ropeLength out along the circle's local
 * x axis, redraws the rope and advances the angle. ExtendRope and ShortenRope change the length
 * within 0 to ROPELENGTH. A trigger contact moves the crane onto the touched circle, resets the
 * rope and applies that circle type's effect.
 */
using UnityEngine;

public class LevelCraneScript : MonoBehaviour {

	/// <summary>
	/// Signed speed factor whose sign sets the swing direction; green circles negate it and blue
	/// ones scale it by 1.4.
	/// </summary>
	public float rotationMultiplier = 1f;
	private float rotateHeight = 1f;
	public GameObject scriptObject;
	private LineRenderer lineRenderer;
	public Material lineMaterial;
	private Sprite craneSpr;
	private Sprite craneRvrsdSpr;

	public GameObject hitObject;
	public GameObject lineDrawObject;
	public LineDrawScript lineScript;
	private Vector3 rotationCoord;
	public float ropeLength;
	/// <summary>
	/// Angle in degrees written to the current circle each step; it carries over when the crane
	/// moves to a new circle.
	/// </summary>
	private float rotation;
	/// <summary>
	/// Toggled between 0 and 1 by green circles to choose the normal or reversed crane sprite.
	/// </summary>
	public int rotationAxis;
	private Color lineColor;
	private FlashImageScript flashImageScript;

	public LevelGameScene gameSceneScript;

	private CircleCollider2D circCollider;

	/// <summary>
	/// Must run before the first FixedUpdate, which uses the rope and parent set here. An existing
	/// flash clone is reused, otherwise one is loaded from Resources, and it is placed under Canvas
	/// with scale 1, zero position and zero sizeDelta.
	/// </summary>
	public void Init (GameObject _hitObject) {
		hitObject = _hitObject;
		gameObject.transform.SetParent (hitObject.transform);

		lineScript = Camera.main.gameObject.GetComponent<LineDrawScript>();
		addLineRenderer ();
		circCollider = gameObject.GetComponent<CircleCollider2D> ();
		ropeLength = 0f;

		GameObject flashObj = GameObject.Find ("FlashImage(Clone)");
		if (flashObj == null) {
			flashObj = (GameObject)Instantiate (Resources.Load ("FlashImage"));
		}
		flashObj.transform.SetParent (GameObject.Find ("Canvas").transform);
		flashObj.GetComponent <RectTransform> ().localScale = new Vector3 (1f,1f,1f);
		flashObj.GetComponent <RectTransform> ().anchoredPosition = new Vector2 (0f,0f);
		flashObj.GetComponent <RectTransform> ().sizeDelta = new Vector2 (0f,0f);
		flashImageScript = flashObj.GetComponent<FlashImageScript> ();
		craneSpr = Resources.Load<Sprite> ("Sprites/crane");
		craneRvrsdSpr = Resources.Load<Sprite> ("Sprites/crane_reverse");
	}

	void FixedUpdate () {
		if (gameSceneScript.gameState == LevelGameScene.GAME_STATE.GAME_END) {
			return;
		}

		// Point 0 is the circle's centre and point 1 the crane, read after the crane is moved so
		// the line matches this step.
		lineRenderer.SetPosition (0,hitObject.transform.position);

		hitObject.transform.rotation = Quaternion.Euler (new Vector3 (0f,0f,rotation));

		if (gameObject.transform.parent != null) {
			gameObject.transform.localPosition = new Vector3 (ropeLength,0,0);
		}

		lineRenderer.SetPosition (1,gameObject.transform.position);

		// A step of 5 degrees or more becomes 7.5 in either direction; e.g. multiplier 2.74 gives
		// 4.11, and 3.84 or -3.84 gives 7.5 or -7.5.
		if (Mathf.Abs(rotationMultiplier * rotateHeight * 1.5f) < 5f) {
			rotation += 1.5f * rotationMultiplier * rotateHeight;
		} else {
			rotation += 7.5f * Mathf.Sign(rotationMultiplier);
		}

		// The collider stays off while the crane is within 0.13 of its circle's centre, including
		// right after a contact resets ropeLength to 0.
		if (ropeLength < 0.13f) {
			circCollider.enabled = false;
		} else {
			circCollider.enabled = true;
		}
	}

	void OnTriggerEnter2D(Collider2D otherCollider){
		if (gameSceneScript.gameState == LevelGameScene.GAME_STATE.GAME_END) {
			return;
		}
		// Input is turned off on every contact outside GAME_END, before the circle type is
		// checked.
		gameSceneScript.inputAvailable = false;
		GameObject prevObject = hitObject;
		BaseCircleScript circScript = otherCollider.gameObject.GetComponent<BaseCircleScript> ();
		hitObject = otherCollider.gameObject;

		// For the listed levels the new circle's Animator is stopped and its scale reset to 1. The
		// previous circle's Animator restarts if that circle is in SWITCH_COLOR_MODE.
		switch (gameSceneScript.currentLevel) {
		case 24:
		case 25:
		case 26:
		case 58:
		case 59:
		case 60:
		case 82:
		case 84:
			Animator anim = hitObject.GetComponent<Animator> ();
			if (anim!=null) {
				anim.enabled = false;
				hitObject.transform.localScale = new Vector3 (1, 1, 1);
			}
			if (prevObject.GetComponent <BaseCircleScript> ().gameMode == GameScene.GAME_MODE.SWITCH_COLOR_MODE) {
				anim = prevObject.GetComponent<Animator> ();
				if (anim!=null) {
					anim.enabled = true;
				}
			}
			break;
		}

		// The new circle takes the current angle before the crane is parented, so the swing
		// continues in the same direction.
		hitObject.transform.rotation = Quaternion.Euler (new Vector3 (0,0,rotation));
		gameObject.transform.SetParent (hitObject.transform);
		gameObject.transform.localRotation = Quaternion.Euler (new Vector3(0,0,-90));

		// Rope and crane copy the circle's colour only when it differs from the rope colour, with
		// the rope at 0.75 alpha and the crane opaque.
		if (lineColor != otherCollider.gameObject.GetComponent<SpriteRenderer> ().color) {
			lineColor = new Color(otherCollider.gameObject.GetComponent<SpriteRenderer> ().color.r,
				otherCollider.gameObject.GetComponent<SpriteRenderer> ().color.g,
				otherCollider.gameObject.GetComponent<SpriteRenderer> ().color.b,
				0.75f);
			Color _clr = otherCollider.gameObject.GetComponent<SpriteRenderer> ().color;
			gameObject.GetComponent<SpriteRenderer> ().color = new Color (_clr.r, _clr.g, _clr.b, 1f);
			lineRenderer.SetColors (lineColor, lineColor);
		}

		if (circScript.id!=-1 && circScript.circleType == GameManager.CIRCLE.BLACK) {
			circScript.id = -1;
		}

		// Black, blue, green, yellow-bomb and black-origin mystery circles record the contact via
		// lineScriptChanges. Red and red-origin mystery circles end the game, and yellow completes
		// the level.
		switch (circScript.circleType) {
		case GameManager.CIRCLE.BLACK:
			lineScriptChanges (otherCollider.transform);
			break;
		case GameManager.CIRCLE.RED:
			gameSceneScript.EndGame ();
			break;
		case GameManager.CIRCLE.BLUE:
			lineScriptChanges (otherCollider.transform);
			// Each blue hit multiplies speed by 1.4 until the multiplier reaches 8 either way; e.g.
			// 1, 1.4, 1.96, 2.74, 3.84, 5.38, 7.53, 10.54.
			if (Mathf.Abs(rotationMultiplier) < 8f) {
				rotationMultiplier *= 1.4f;
			}
			flashImageScript.SetColor (circScript.circleType);
			break;
		case GameManager.CIRCLE.YELLOW:
			flashImageScript.SetColor (circScript.circleType);
            gameSceneScript.LevelCompleted ();
			break;
		case GameManager.CIRCLE.GREEN:
			lineScriptChanges (otherCollider.transform);
			// Green flips the sprite and negates the multiplier, so the swing reverses at the same
			// speed.
			rotationAxis = (rotationAxis + 1) % 2;
			switch (rotationAxis) {
			case 0:
				gameObject.GetComponent<SpriteRenderer> ().sprite = craneSpr;
				break;
			case 1:
				gameObject.GetComponent<SpriteRenderer> ().sprite = craneRvrsdSpr;
				break;			
			}
			rotationMultiplier *= -1;
			flashImageScript.SetColor (circScript.circleType);
			break;
		case GameManager.CIRCLE.YELLOW_BOMB:
			lineScriptChanges (otherCollider.transform);
			// A yellow bomb gives a rope shaded from black to yellow, then calls BombFunction.
			Color _clrBlack = new Color (66f/255f,66f/255f,66f/255f,0.75f);
			Color _clrYellow = new Color (253f/255f, 176f/255f, 80f/255f, 0.75f);
			gameObject.GetComponent<SpriteRenderer> ().color = new Color (_clrBlack.r, _clrBlack.g, _clrBlack.b, 1f);
			lineRenderer.SetColors (_clrBlack, _clrYellow);
			gameSceneScript.BombFunction ();
			break;
		case GameManager.CIRCLE.MYSTERY:
			// A mystery circle acts by orgType. Black continues with a black-to-red rope and red
			// ends the game. Any other type gets only the shared steps.
			if (circScript.orgType == GameManager.CIRCLE.BLACK) {
				Color _clrBlack2 = new Color (66f/255f,66f/255f,66f/255f,0.75f);
				Color _clrRed2 = new Color (226f/255f, 110f/255f, 110f/255f, 0.75f);
				gameObject.GetComponent<SpriteRenderer> ().color = new Color (_clrBlack2.r, _clrBlack2.g, _clrBlack2.b, 1f);
				lineRenderer.SetColors (_clrBlack2, _clrRed2);
				lineScriptChanges (otherCollider.transform);
			} else if (circScript.orgType == GameManager.CIRCLE.RED){
				gameSceneScript.EndGame ();
			}
			break;
		} 
		// Every contact, including one that ends the game, restarts the rope at length 0 on the
		// new circle.
		ropeLength = 0f;
	}

	/// <summary>
	/// Grows by 0.05 per call and clamps to ROPELENGTH, so e.g. 2.48 becomes 2.5, not 2.53.
	/// </summary>
	public void ExtendRope () {
		if (ropeLength < GameManager.ROPELENGTH) {
			ropeLength += 0.05f;
			if (ropeLength > GameManager.ROPELENGTH) {
				ropeLength = GameManager.ROPELENGTH;
			}
		}
	}

	/// <summary>
	/// Shrinks by 0.05 per call and clamps at 0, so e.g. 0.03 becomes 0.
	/// </summary>
	public void ShortenRope () {
		if (ropeLength > 0f) {
			ropeLength -= 0.05f;
			if (ropeLength < 0f) {
				ropeLength = 0f;
			}
		}
	}

	/// <summary>
	/// The rope starts in the same grey-black used for bombs, at 0.75 alpha and 0.05 wide, with its
	/// two points set in FixedUpdate.
	/// </summary>
	void addLineRenderer () {
		Color _clrBlack = new Color (66f/255f, 66f/255f,66f/255f,0.75f);
		lineRenderer = gameObject.AddComponent <LineRenderer>();
		lineRenderer.material = (Material)Resources.Load ("LineMaterial");
		lineRenderer.SetColors (_clrBlack,_clrBlack);
		lineRenderer.SetWidth( 0.05f, 0.05f );
		lineRenderer.SetVertexCount (2);
	}

	/// <summary>
	/// Treats LineDrawScript's vertices as a 20-slot ring. Reaching index 20 copies vertices[19]
	/// into slot 0 and resumes at 1, keeping the trail continuous. resetRate runs before the
	/// increment when the index is a multiple of 10: at 10 on every lap and at 0 only on the first.
	/// </summary>
	void lineScriptChanges (Transform otherCollider) {
		lineScript.vertices[lineScript.verticeIndex] = otherCollider.position;
		if (lineScript.verticeIndex % 10 == 0) {					
			lineScript.resetRate ();
		}
		lineScript.verticeIndex++;
		if (lineScript.verticeIndex == 20) {
			lineScript.vertices [0] = lineScript.vertices [19];
			lineScript.verticeIndex = 1;
		}
	}

	/// <summary>
	/// Uses Unity's Destroy, which removes the object after the current frame's update rather than
	/// immediately.
	/// </summary>
	void DestroyShrunk (GameObject gObject) {
		Destroy (gObject);
	}
}
