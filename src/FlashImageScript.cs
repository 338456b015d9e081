/*
 * Flashes a UI image in a colour and fades it out: SetColor shows it at full opacity in one of
 * three colours and brings it to the front. Each physics step then lowers alpha by 0.025 until it
 * reaches zero, 40 steps later, and hides the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashImageScript : MonoBehaviour {
	float alpha;
	Image image;

	// Use this for initialization
	void Start () {
		alpha = 0f;
		image = gameObject.GetComponent<Image>();
	}

	void FixedUpdate(){
		if (alpha > 0f) {
			alpha -= 0.025f;
			if (alpha <= 0f){
				alpha=0f;
				image.enabled = false;
			}
			Color clr = image.color;
			image.color = new Color (clr.r, clr.g, clr.b, alpha);
		}
	}

	public void SetColor (GameManager.CIRCLE colorType) {
		alpha = 1f;
		switch (colorType) {
		case GameManager.CIRCLE.BLUE:
			image.color = new Color (87f/255f, 143f/255f, 191f/255f, alpha);
			break;
		case GameManager.CIRCLE.GREEN:
			image.color = new Color (102f/255f, 202f/255f, 124f/255f, alpha);
			break;
		case GameManager.CIRCLE.YELLOW:
			image.color = new Color (253f/255f, 176f/255f, 80f/255f, alpha);
			break;
		}
		transform.SetAsLastSibling ();
		image.enabled = true;
	}
}
