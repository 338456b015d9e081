/*
 * Drives one circle sprite. Init records its mode, id and type and paints it with a per-type color
 * or a loaded sprite, and FixedUpdate then fades it in from transparent. Crane and game code later
 * recolor it through ChangeColor or SwitchColorBR, loop it along a path with DOTween, and call
 * CraneLeft when the crane moves on to another circle. circleType is the current type, which those
 * calls read and change; orgType keeps the type given to Init.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class BaseCircleScript : MonoBehaviour
{
	public GameManager.CIRCLE circleType;
	public int id;
	public GameManager.CIRCLE orgType;
	public GameScene.GAME_MODE gameMode;
	/// <summary>
	/// Starts at 0 and climbs in FixedUpdate. Init and ChangeColor both build their colors with it,
	/// so a recolor during the fade keeps the current transparency.
	/// </summary>
	private float alpha;
	public SpriteRenderer spriteRenderer;

	private void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Called after spawning; because alpha is still 0, the circle starts invisible. BOMB,
	/// YELLOW_BOMB and MYSTERY swap in a loaded sprite with a white tint so it shows in its own
	/// colors, while the other types keep the current sprite and only change tint.
	/// </summary>
	public void Init(GameManager.CIRCLE _type, int _id, GameScene.GAME_MODE _gameMode)
	{
		gameMode = _gameMode;
		id = _id;
		circleType = _type;
		orgType = _type;
		switch (circleType)
		{
		case GameManager.CIRCLE.BLACK:
			GetComponent<SpriteRenderer>().color = new Color(0.2588f, 0.2588f, 0.2588f, alpha);
			break;
		case GameManager.CIRCLE.BLUE:
			GetComponent<SpriteRenderer>().color = new Color(0.3412f, 0.5608f, 0.7490f, alpha);
			break;
		case GameManager.CIRCLE.GREEN:
			GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.7922f, 0.4863f, alpha);
			break;
		case GameManager.CIRCLE.RED:
			GetComponent<SpriteRenderer>().color = new Color(0.8863f, 0.4314f, 0.4314f, alpha);
			break;
		case GameManager.CIRCLE.YELLOW:
			GetComponent<SpriteRenderer>().color = new Color(0.9922f, 0.6902f, 0.3137f, alpha);
			break;
		case GameManager.CIRCLE.BOMB:
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/bombCircle");
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			break;
		case GameManager.CIRCLE.YELLOW_BOMB:
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/yellowBombCircle");
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			break;
		case GameManager.CIRCLE.MYSTERY:
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/mysteryCircle");
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			break;
		}
	}
	
	/// <summary>
	/// Adds 0.05 per fixed step and clamps at 1, so a new circle is fully shown after 20 steps. It
	/// reads the renderer's current color so that only alpha changes.
	/// </summary>
	private void FixedUpdate()
	{
		if (alpha < 1)
		{
			alpha += 0.05f;
			if (alpha > 1)
			{
				alpha = 1;
			}
			Color tempColor = spriteRenderer.color;
			spriteRenderer.color = new Color(tempColor.r, tempColor.g, tempColor.b, alpha);
		}
	}

	/// <summary>
	/// Toggles between BLACK and RED. Going back to BLACK uses the darker gray only if Init made
	/// the circle black; otherwise a lighter 0.4 gray marks a converted circle. These colors give
	/// no alpha, so they are fully opaque.
	/// </summary>
	public void SwitchColorBR()
	{
		if (circleType == GameManager.CIRCLE.BLACK)
		{
			circleType = GameManager.CIRCLE.RED;
			GetComponent<SpriteRenderer>().color = new Color(0.8863f, 0.4314f, 0.4314f);
		}
		else
		{
			circleType = GameManager.CIRCLE.BLACK;
			if (orgType == GameManager.CIRCLE.BLACK)
			{
				GetComponent<SpriteRenderer>().color = new Color(0.2588f, 0.2588f, 0.2588f);
			}
			else
			{
				GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.4f, 0.4f);
			}
		}
	}

	/// <summary>
	/// The crane calls this on the circle it just left. A BLUE circle divides the tagged crane's
	/// speed by 1.4, the factor a blue catch multiplies it by. BLUE, YELLOW, GREEN and BOMB circles
	/// are removed, while the other types stay. DestroyInstruction runs for every type, and because
	/// Destroy is deferred to the end of the frame, circleType is still readable there.
	/// </summary>
	public void CraneLeft(CraneScript craneScript)
	{
		switch (circleType)
		{
		case GameManager.CIRCLE.BLUE:
			GameObject.FindWithTag("Crane").GetComponent<CraneScript>().rotationMultiplier /= 1.4f;
			Destroy(gameObject);
			break;
		case GameManager.CIRCLE.YELLOW:
		case GameManager.CIRCLE.GREEN:
		case GameManager.CIRCLE.BOMB:
			Destroy(gameObject);
			break;
		}
		craneScript.gameSceneScript.DestroyInstruction(circleType);
	}

	/// <summary>
	/// Loops the circle forever along a smoothed path that dips 0.5 down and 1 to each side of its
	/// start before returning. Each loop takes 4 seconds at constant speed.
	/// </summary>
	public void ArcTween()
	{
		Vector3 position = gameObject.transform.position;
		Vector3[] path = new Vector3[]
		{
			position,
			new Vector3(position.x - 1, position.y - .5f, 0),
			position,
			new Vector3(position.x + 1, position.y - .5f, 0),
			position
		};
		gameObject.transform.DOLocalPath(path, 4f, PathType.CatmullRom, PathMode.TopDown2D, 10, null).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Like ArcTween, but a straight sweep 2 units left and right, at 6 seconds per loop.
	/// </summary>
	public void SlideTween()
	{
		Vector3 position = gameObject.transform.position;
		Vector3[] path = new Vector3[]
		{
			position,
			new Vector3(position.x - 2, position.y, 0),
			position,
			new Vector3(position.x + 2, position.y, 0),
			position
		};
		gameObject.transform.DOLocalPath(path, 6f, PathType.Linear, PathMode.TopDown2D, 10, null).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Uses the same table as Init but leaves id and orgType untouched, so SwitchColorBR still
	/// knows the original type.
	/// </summary>
	public void ChangeColor(GameManager.CIRCLE newType)
	{
		circleType = newType;
		switch (circleType)
		{
		case GameManager.CIRCLE.BLACK:
			GetComponent<SpriteRenderer>().color = new Color(0.2588f, 0.2588f, 0.2588f, alpha);
			break;
		case GameManager.CIRCLE.BLUE:
			GetComponent<SpriteRenderer>().color = new Color(0.3412f, 0.5608f, 0.7490f, alpha);
			break;
		case GameManager.CIRCLE.GREEN:
			GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.7922f, 0.4863f, alpha);
			break;
		case GameManager.CIRCLE.RED:
			GetComponent<SpriteRenderer>().color = new Color(0.8863f, 0.4314f, 0.4314f, alpha);
			break;
		case GameManager.CIRCLE.YELLOW:
			GetComponent<SpriteRenderer>().color = new Color(0.9922f, 0.6902f, 0.3137f, alpha);
			break;
		case GameManager.CIRCLE.BOMB:
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/bombCircle");
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			break;
		case GameManager.CIRCLE.YELLOW_BOMB:
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/yellowBombCircle");
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			break;
		case GameManager.CIRCLE.MYSTERY:
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/mysteryCircle");
			GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
			break;
		}
	}
}
