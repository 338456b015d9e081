// Stand-in for the SmartLocalization asset (SmartLocalization): one language, English, read from the strings file
// Resources/Localization/en.json (an object of key -> text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public delegate void ChangeLanguageEventHandler(LanguageManager languageManager);

		static LanguageManager instance;
		readonly Dictionary<string, string> texts = JsonSerializer.Deserialize<Dictionary<string, string>>(
			File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "en.json")));

		public static LanguageManager Instance => instance ??= new LanguageManager();
		public static bool HasInstance => instance != null;

		/// <summary>Raised when the language changes; with one language it never is.</summary>
		public event ChangeLanguageEventHandler OnChangeLanguage;

		public string GetTextValue(string key) => texts.TryGetValue(key, out string text) ? text : null;
	}
}
