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
		private static string currentLanguage;

		public static string CurrentLanguage
		{
			get { Load(); return currentLanguage; }
			set { Load(); currentLanguage = value; }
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
			if (term != null && source.terms.TryGetValue(term, out translations) && currentLanguage != null && translations.TryGetValue(currentLanguage, out text))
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
			currentLanguage = source.languages.Count > 0 ? source.languages[0] : null;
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
