/*
 * Moves a crane that hangs on the circle it last caught. FixedUpdate spins that circle, places the
 * crane at ropeLength along the circle's rotated x-axis, and draws a two-point line between them.
 * Init must run first, because it supplies the hitObject, line renderer and collider that
 * FixedUpdate uses. When the trigger touches another circle, OnTriggerEnter2D moves the crane onto
 * it, applies that circle's effect on speed, direction, score or game end, adds its position to
 * LineDrawScript's trail, and tells the previous circle it was left.
 */
using DG.Tweening;
using UnityEngine;

public class CraneScript : MonoBehaviour
{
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
	private float rotation;
	public int rotationAxis;
	private Color lineColor;
	public GameScene gameSceneScript;
	private float rotateHeight = 1;
	private FlashImageScript flashImageScript;
	private CircleCollider2D circCollider;
	/// <summary>
	/// Signed speed factor. Blue catches multiply it by 1.4, green catches flip its sign, and
	/// leaving a blue circle divides it by 1.4.
	/// </summary>
	public float rotationMultiplier = 1;
	
	/// <summary>
	/// Parents the crane under the starting circle, builds the line, and creates the flash image on
	/// the Canvas that blue, yellow and green catches flash.
	/// </summary>
	public void Init(GameObject _hitObject)
	{
		hitObject = _hitObject;
		gameObject.transform.SetParent(hitObject.transform);
		lineScript = Camera.main.gameObject.GetComponent<LineDrawScript>();
		addLineRenderer();
		circCollider = GetComponent<CircleCollider2D>();
		ropeLength = 0;
		GameObject flashImage = (GameObject)Instantiate(Resources.Load("FlashImage"));
		flashImage.transform.SetParent(GameObject.Find("Canvas").transform);
		flashImage.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		flashImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		flashImage.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		flashImageScript = flashImage.GetComponent<FlashImageScript>();
		craneSpr = Resources.Load<Sprite>("Sprites/crane");
		craneRvrsdSpr = Resources.Load<Sprite>("Sprites/crane_reverse");

	}

	private void FixedUpdate()
	{
		lineRenderer.SetPosition(0, hitObject.transform.position);
		// The spin is set on the circle, so the crane, as its child, swings around it at radius
		// ropeLength.
		hitObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation));
		if (gameObject.transform.parent != null)
		{
			gameObject.transform.localPosition = new Vector3(ropeLength, 0, 0);
		}
		lineRenderer.SetPosition(1, gameObject.transform.position);
		// A step of 5 degrees or more becomes 7.5, in either direction. For example, a multiplier
		// of 1.96 with height 1 gives 2.94 per step, and -1 with height 20 gives -7.5.
		if (Mathf.Abs(rotationMultiplier * rotateHeight * 1.5f) < 5)
		{
			rotation += (1.5f) * rotationMultiplier * rotateHeight;
		}
		else
		{
			rotation += 7.5f * Mathf.Sign(rotationMultiplier);
		}
		// While the rope is shorter than 0.13, the collider stays off, so the crane catches
		// nothing until three ExtendRope calls have run.
		if (ropeLength < .13f)
		{
			circCollider.enabled = false;
		}
		else
		{
			circCollider.enabled = true;
		}
	}

	/// <summary>
	/// Hands the crane over to the circle it touched. The old circle is saved before hitObject
	/// changes, and CraneLeft runs only after the new circle's effects are applied, so the old
	/// circle can still be destroyed and its speed change undone.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D otherCollider)
	{
		GameObject oldCircle = hitObject;

		BaseCircleScript otherScript = otherCollider.gameObject.GetComponent<BaseCircleScript>();
		hitObject = otherCollider.gameObject;
		// Stops this circle's path tween so it holds still while the crane spins on it.
		hitObject.transform.DOPause();
		switch (otherScript.gameMode)
		{
			case GameScene.GAME_MODE.SWITCH_COLOR_MODE:
				hitObject.GetComponent<Animator>().enabled = false;
				hitObject.transform.localScale = new Vector3(1, 1, 1);
				break;
			case GameScene.GAME_MODE.CRANE_LEVEL_MODE:
			case GameScene.GAME_MODE.ROTATE_STOP_MODE:
			case GameScene.GAME_MODE.CONT_ROTATE_MODE:
				// An id of -1 marks a circle already taken. Otherwise the caught circle is lifted
				// out of its animated group, and every remaining sibling has its collider turned
				// off, then shrinks over one second and is destroyed.
				if (otherScript.id != -1)
				{
					Transform parentTransform = otherScript.transform.parent;
					parentTransform.GetComponent<Animator>().enabled = false;
					otherScript.gameMode = GameScene.GAME_MODE.NORMAL_MODE;
					otherScript.transform.SetParent(otherScript.transform.parent.parent);
					int parentCount = parentTransform.transform.childCount;
					for (int i = parentCount - 1; i >= 0; i--) {
						// j copies i so that each completion callback looks up its own index.
						int j = i;
						CircleCollider2D c = parentTransform.GetChild(i).GetComponent<CircleCollider2D>();
						if (c != null) {
							c.enabled = false;
						}
						parentTransform.GetChild(i).transform.DOScale(0f, 1f).OnComplete(delegate()
						{
							DestroyShrunk(parentTransform.GetChild(j).gameObject);
						});
					}
				}
				break;
			case GameScene.GAME_MODE.SLIDE_MODE:
				Animator component = otherScript.transform.parent.transform.GetComponent<Animator>();
				if (component != null)
				{
					component.enabled = false;
				}
				break;
		}
		this.gameSceneScript.CaughtCircle(otherScript);
		this.hitObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, this.rotation));
		// The crane becomes a child of the new circle, turned -90 degrees relative to it.
		this.gameObject.transform.SetParent(this.hitObject.transform);
		this.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
		// The lineColor field starts as transparent black, so the first catch always repaints. The
		// line takes the circle's color at 0.75 alpha, and the crane sprite takes the same color
		// fully opaque.
		if (this.lineColor != otherCollider.gameObject.GetComponent<SpriteRenderer>().color)
		{
			this.lineColor = new Color(otherCollider.gameObject.GetComponent<SpriteRenderer>().color.r, otherCollider.gameObject.GetComponent<SpriteRenderer>().color.g, otherCollider.gameObject.GetComponent<SpriteRenderer>().color.b, 0.75f);
			Color color = otherCollider.gameObject.GetComponent<SpriteRenderer>().color;
			this.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1f);
			this.lineRenderer.SetColors(this.lineColor, this.lineColor);
		}
		// Each black circle advances the game once: setting its id to -1 stops a later catch from
		// counting it again.
		if (otherScript.id != -1 && otherScript.circleType == GameManager.CIRCLE.BLACK)
		{
			otherScript.id = -1;
			this.gameSceneScript.ProgressGame();
		}
		GameManager.CIRCLE circleType = otherScript.circleType;
		switch (circleType)
		{
			case GameManager.CIRCLE.BLACK:
				this.lineScriptChanges(otherCollider.transform);
				this.gameSceneScript.lastCaughtBlack = otherScript;
				break;
			case GameManager.CIRCLE.RED:
				this.gameSceneScript.EndGame();
				break;
			case GameManager.CIRCLE.BLUE:
				this.lineScriptChanges(otherCollider.transform);
				// Speed grows only while it is below 8: 1, 1.4, 1.96 and so on up to 7.53, then
				// one more step to 10.54 and no further.
				if (this.rotationMultiplier < 8f)
					this.rotationMultiplier *= 1.4f;
				this.flashImageScript.SetColor(circleType);
				break;
			case GameManager.CIRCLE.YELLOW:
				this.lineScriptChanges(otherCollider.transform);
				this.gameSceneScript.IncreaseScore();
				this.flashImageScript.SetColor(circleType);
				break;
			case GameManager.CIRCLE.GREEN:
				this.lineScriptChanges(otherCollider.transform);
				// Toggles between axes 0 and 1, shows the matching crane sprite, and reverses the
				// spin direction.
				this.rotationAxis = (this.rotationAxis + 1) % 2;
				switch (this.rotationAxis)
				{
					case 0:
						this.GetComponent<SpriteRenderer>().sprite = this.craneSpr;
						break;
					case 1:
						this.GetComponent<SpriteRenderer>().sprite = this.craneRvrsdSpr;
						break;
				}
				this.rotationMultiplier *= -1f;
				this.flashImageScript.SetColor(circleType);
				break;
			case GameManager.CIRCLE.BOMB:
				this.lineScriptChanges(otherCollider.transform);
				// A bomb colors the line as a gradient from dark gray to red and makes the crane
				// sprite opaque gray.
				Color color1 = new Color(0.2588f, 0.2588f, 0.2588f, 0.75f);
				Color color2 = new Color(0.8863f, 0.4314f, 0.4314f, 0.75f);
				this.GetComponent<SpriteRenderer>().color = new Color(color1.r, color1.g, color1.b, 1f);
				this.lineRenderer.SetColors(color1, color2);
				this.gameSceneScript.BombFunction();
				break;
		}
		// Restarting the rope at zero also turns the collider off on the next fixed step.
		this.ropeLength = 0;
		if (oldCircle != null)
		{
			oldCircle.GetComponent<BaseCircleScript>().CraneLeft(this);
		}
		// Spin speed scales with the square root of height/10 and never drops below 1. For
		// example, a height of 40 gives 2, and a height of 5 gives about 0.71, which becomes 1.
		float rotationHeight = Mathf.Sqrt(this.gameSceneScript.height / 10f);
		if (rotationHeight >= 1f)
			this.rotateHeight = rotationHeight;
		else
			this.rotateHeight = 1f;
	}

	/// <summary>
	/// Grows 0.05 per call up to ROPELENGTH, so it reaches full length in 50 calls.
	/// </summary>
	public void ExtendRope()
	{
		if (ropeLength < GameManager.ROPELENGTH)
		{
			ropeLength += 0.05f;
			if (ropeLength > GameManager.ROPELENGTH)
			{
				ropeLength = GameManager.ROPELENGTH;
			}
		}
	}

	/// <summary>
	/// Mirrors ExtendRope, removing 0.05 per call and clamping at 0.
	/// </summary>
	public void ShortenRope()
	{
		if (ropeLength > 0)
		{
			ropeLength -= 0.05f;
			if (ropeLength < 0)
			{
				ropeLength = 0;
			}
		}
	}

	/// <summary>
	/// Builds a two-point line, 0.05 wide, in the black circles' gray at 0.75 alpha. This color
	/// goes into a local variable, not the lineColor field.
	/// </summary>
	private void addLineRenderer()
	{
		Color lineColor = new Color(0.25882354F, 0.25882354F, 0.25882354F, 0.75F);
		lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.material = (Material)Resources.Load("LineMaterial");
		lineRenderer.SetColors(lineColor, lineColor);
		lineRenderer.SetWidth(0.05f, 0.05f);
		lineRenderer.SetVertexCount(2);
	}

	/// <summary>
	/// Treats LineDrawScript's 20-slot vertex array as a ring. resetRate runs when slot 0 or slot
	/// 10 is written. When the index reaches 20, slot 19 is copied into slot 0 and writing resumes
	/// at 1, so after slot 19 the next catch goes into slot 1 and the trail stays joined.
	/// </summary>
	private void lineScriptChanges(Transform otherCollider)
	{
		lineScript.vertices[lineScript.verticeIndex] = otherCollider.position;
		if ((lineScript.verticeIndex % 10) == 0)
		{
			lineScript.resetRate();
		}
		lineScript.verticeIndex++;
		if (lineScript.verticeIndex == 20) 
		{
			lineScript.vertices[0] = lineScript.vertices[19];
			lineScript.verticeIndex = 1;
		}
	}

	/// <summary>
	/// Completion callback for the shrink tweens started in OnTriggerEnter2D.
	/// </summary>
	void DestroyShrunk(GameObject gObject) {
		Destroy(gObject);
	}
}
