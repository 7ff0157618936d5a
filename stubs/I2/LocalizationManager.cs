// Stand-in for the I2 Localization plug-in: languages and terms from Resources/I2Languages.json; a term with no translation comes back as its key.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		private class Source
		{
			public List<string> languages = new List<string>();
			public Dictionary<string, Dictionary<string, string>> terms = new Dictionary<string, Dictionary<string, string>>();
		}

		private static Source source;
		// The plug-in keeps the player's choice of language in PlayerPrefs.
		private const string LANGUAGE_KEY = "I2 Language";

		public static string CurrentLanguage
		{
			get
			{
				Load();
				string language = PlayerPrefs.GetString(LANGUAGE_KEY, "");
				return source.languages.Contains(language) ? language : source.languages.Count > 0 ? source.languages[0] : null;
			}
			set
			{
				PlayerPrefs.SetString(LANGUAGE_KEY, value);
				PlayerPrefs.Save();
			}
		}

		public static List<string> GetAllLanguages()
		{
			Load();
			return new List<string>(source.languages);
		}

		internal static string GetTranslation(string term)
		{
			Load();
			Dictionary<string, string> translations;
			string text;
			if (term != null && source.terms.TryGetValue(term, out translations) && CurrentLanguage != null && translations.TryGetValue(CurrentLanguage, out text))
			{
				return text;
			}
			return term;
		}

		// The first language of the file is the starting one.
		private static void Load()
		{
			if (source != null)
			{
				return;
			}
			TextAsset asset = Resources.Load<TextAsset>("I2Languages");
			source = (asset != null ? JsonConvert.DeserializeObject<Source>(asset.text) : null) ?? new Source();
		}
	}

	public static class ScriptLocalization
	{
		public static string Get(string term)
		{
			return LocalizationManager.GetTranslation(term);
		}
	}
}
