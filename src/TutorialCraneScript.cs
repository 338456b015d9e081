/*
 * Rope-and-hook crane for the tutorial. It hangs from the circle it last touched, sets that
 * circle's rotation each physics step, and sits ropeLength out along the circle's local x axis, so
 * the hook sweeps a circle whose radius ExtendRope and ShortenRope change. A LineRenderer draws
 * the rope from circle to hook. When the hook's trigger enters another circle it reports red or
 * black contact to TutorialScript, hands the position to the camera's LineDrawScript, re-parents
 * to that circle, takes its colour and resets the rope to zero. Init must run before the first
 * FixedUpdate, and mainScript must be set.
 */
using UnityEngine;

public class TutorialCraneScript : MonoBehaviour
{
	/// <summary>
	/// Upper limit of the rope; TutorialScript leaves the EXTEND state once ropeLength reaches this
	/// value.
	/// </summary>
	public const float ROPELENGTH = 2.5f;
	public GameObject scriptObject;
	private LineRenderer lineRenderer;
	public Material lineMaterial;
	public Sprite craneSpr, craneRvrsdSpr;
	public GameObject hitObject;
	public GameObject lineDrawObject;
	private LineDrawScript lineScript;
	public TutorialScript mainScript;
	private Vector3 rotationCoord;
	public float rotationMultiplier = 1f;
	public float ropeLength;
	/// <summary>
	/// Accumulated angle in degrees, never reset, so after a re-attach the new circle continues
	/// from the same angle.
	/// </summary>
	private float rotation;
	private Color lineColor;

	/// <summary>
	/// Creates the line renderer that FixedUpdate needs and starts with a zero-length rope, so the
	/// hook begins on top of the circle it is attached to.
	/// </summary>
	public void Init(GameObject _hitObject) {
		hitObject = _hitObject;
		transform.SetParent (hitObject.transform);
		lineScript = Camera.main.gameObject.GetComponent <LineDrawScript>();
		addLineRenderer ();

		ropeLength = 0;
	}

	/// <summary>
	/// Does nothing once the tutorial's gameOver is set, which freezes the crane. The line's first
	/// point is written before the circle turns and the second after the hook is placed, so the
	/// rope ends on the hook's current position.
	/// </summary>
	void FixedUpdate ()
	{
		if (!mainScript.gameOver) 
		{
			lineRenderer.SetPosition (0, hitObject.transform.position);

			hitObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotation));

			if(transform.parent != null)
				transform.localPosition = new Vector3(ropeLength, 0, 0);
			
			lineRenderer.SetPosition (1, transform.position);

			// The step grows with the multiplier until it would reach 5 degrees, then jumps to a
			// fixed 7.5: a multiplier of 1 gives 1.5 degrees per step, and 4 gives 6, which is at
			// least 5, so 7.5 is used.
			if (rotationMultiplier * 1.5f < 5) {
				rotation += 1.5f * rotationMultiplier;
			} else {
				rotation += 7.5f;
			}

			// With a rope of 0.1 or less the hook sits on or near the centre of the circle it
			// holds, so its trigger is switched off there.
			if(ropeLength <= 0.1f) {
				GetComponent<CircleCollider2D>().enabled = false;
			}
			else {
				GetComponent<CircleCollider2D>().enabled = true;
			}
		} 
	}

	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		//1 = red
		//0 = black
		BaseCircleScript circleScript = otherCollider.gameObject.GetComponent<BaseCircleScript> ();
		// Every collider the hook enters must carry BaseCircleScript. Red ends the tutorial at
		// once; black only advances it during CATCH_TARGET, and in every case the hook still
		// attaches to the circle below.
		if (circleScript.circleType == GameManager.CIRCLE.RED) {
			mainScript.EndTutorial ();
		} 
		else {
			if(circleScript.circleType == GameManager.CIRCLE.BLACK && mainScript.tutorialState == TutorialScript.TUTORIAL_STATE.CATCH_TARGET)
			{
				mainScript.ProgressTutorial();
			}
		}
		
		lineScriptChanges (otherCollider.transform);
		hitObject = otherCollider.gameObject;
		transform.SetParent (hitObject.transform);
		// Turns the hook a quarter turn relative to its new parent.
		transform.localRotation = Quaternion.Euler ( new Vector3(0, 0, -90));
		// The hook takes the circle's full colour, while the rope uses the same RGB at 0.75 alpha.
		if(lineColor != otherCollider.gameObject.GetComponent<SpriteRenderer>().color) {
			lineColor = new Color (otherCollider.gameObject.GetComponent<SpriteRenderer> ().color.r, otherCollider.gameObject.GetComponent<SpriteRenderer>().color.g, 
			                       otherCollider.gameObject.GetComponent<SpriteRenderer> ().color.b, 0.75f);

			GetComponent<SpriteRenderer>().color = otherCollider.gameObject.GetComponent<SpriteRenderer>().color;
			lineRenderer.SetColors(lineColor, lineColor);
		}
		// A new catch always starts from a zero rope, so the player must extend again.
		ropeLength = 0;
	}

	/// <summary>
	/// Adds 0.05 per call and clamps at ROPELENGTH; from zero that is about 50 fixed steps of held
	/// input to reach 2.5, and the clamp makes ropeLength equal ROPELENGTH exactly.
	/// </summary>
	public void ExtendRope()
	{
		if(ropeLength < ROPELENGTH) {
			ropeLength += 0.05f;
			if(ropeLength > ROPELENGTH) {
				ropeLength = ROPELENGTH;
			}
		}
	}

	/// <summary>
	/// Removes 0.05 per call and clamps at 0, so the tutorial's check for a length of zero or less
	/// is reached.
	/// </summary>
	public void ShortenRope()
	{
		if (ropeLength > 0)
		{
			ropeLength -= 0.05f;
			if(ropeLength < 0) {
				ropeLength = 0;
			}
		} 
	}

	private void addLineRenderer()
	{
		// Dark grey at 75% alpha; a catch replaces it with the caught circle's colour.
		Color c = new Color (66.0f / 255.0f, 66.0f / 255.0f, 66.0f / 255.0f, 0.75f); //The default line color

		lineRenderer = gameObject.AddComponent<LineRenderer>();
		
		
		lineRenderer.material = Resources.Load("LineMaterial") as Material;
		lineRenderer.SetColors(c, c);
		lineRenderer.SetWidth(0.05f, 0.05f);
		// Two points: index 0 at the held circle, index 1 at the hook.
		lineRenderer.SetVertexCount(2);
	}

	/// <summary>
	/// Writes the caught circle's position into LineDrawScript's 20-slot ring of vertices.
	/// resetRate is called when the slot written is a multiple of 10. When the index reaches 20,
	/// slot 19 is copied to slot 0 and writing resumes at 1, so the path stays joined; for example,
	/// writing slot 19 moves the index to 20, then slot 0 becomes slot 19's point and the next
	/// catch goes to slot 1. After the first wrap, index 0 is never written directly again, so only
	/// slot 10 triggers resetRate.
	/// </summary>
	private void lineScriptChanges(Transform otherCollider)
	{
		//change list values for next indexes
		lineScript.vertices [lineScript.verticeIndex] = otherCollider.position;
		if (lineScript.verticeIndex % 10 == 0) {
			lineScript.resetRate();
		}
		//go to next index for next vertice
		lineScript.verticeIndex++;

		//if it reaches 20, copy the last vertice to index 0 and continue from index 1
		if (lineScript.verticeIndex == 20) {
			lineScript.vertices [0] = lineScript.vertices[19];
			lineScript.verticeIndex = 1;
		}
	}
}
