/*
 * Loads the tutorial list by parsing the Resources text asset Data/tutorials as JSON on every
 * call.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public static class TutorialFactory
	{
		public static TutorialData[] Create()
		{
			TextAsset tutorialAsset = Resources.Load<TextAsset>("Data/tutorials");
			return JsonConvert.DeserializeObject<TutorialData[]>(tutorialAsset.text);
		}
	}
}
