/*
 * Shows the credits screen over a panel image. Start wires the home button, found as the second
 * child, and creates PanelImage under the Canvas; clicking home destroys both the panel image and
 * the credits screen.
 */
using UnityEngine;
using UnityEngine.UI;

class CreditsScreenScript : MonoBehaviour
{
	private GameObject panelImage;
	private Button homeButton;

	private void Start()
	{
		homeButton = base.transform.GetChild(1).GetComponent<Button>();
		homeButton.onClick.AddListener(delegate()
		{
			this.OnHomeButtonClicked();
		});
		base.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		this.panelImage = (GameObject)Instantiate(Resources.Load("PanelImage"));
		this.panelImage.transform.SetParent(GameObject.Find("Canvas").transform);
		this.panelImage.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
		this.panelImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
		this.panelImage.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
		this.panelImage.transform.localPosition = new Vector3(0f, 0f, -250f);
		this.panelImage.transform.localRotation = Quaternion.identity;
		// Moving this screen last among its siblings draws it after, and so above, the panel
		// image.
		base.transform.SetAsLastSibling();
	}

	private void OnHomeButtonClicked()
	{
		Destroy(this.panelImage);
		Destroy(base.gameObject);
	}
}
