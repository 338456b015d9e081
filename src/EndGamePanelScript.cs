/*
 * Holds an empty DisableElements and a DestroyPanel that removes this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGamePanelScript : MonoBehaviour 
{
	public void DisableElements()
	{
	}

	public void DestroyPanel()
	{
		Destroy(gameObject);
	}
}
