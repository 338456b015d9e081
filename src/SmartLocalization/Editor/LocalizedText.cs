/*
 * Fills the required Text with the string for localizedKey and refills it on each language change.
 * Start subscribes and applies the text once, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	[RequireComponent(typeof(Text))]
	public class LocalizedText : MonoBehaviour
	{
		Text textObject;
		public string localizedKey = "INSERT_KEY_HERE";

		void Start()
		{
			textObject = GetComponent<Text>();
			LanguageManager languageManager = LanguageManager.Instance;
			languageManager.OnChangeLanguage += OnChangeLanguage;
			OnChangeLanguage(languageManager);
		}

		void OnDestroy()
		{
			// Checks HasInstance first so that teardown reaches the manager through Instance only
			// when one exists.
			if (LanguageManager.HasInstance)
			{
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

		void OnChangeLanguage(LanguageManager languageManager)
		{
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
		}
	}
}
