using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public static class WallFactory
	{
		// Starts at tier 1 like the barracks and the forge.
		public static WallData CreateNew()
		{
			TextAsset wallAsset = Resources.Load<TextAsset>("Data/wall");
			WallData data = JsonConvert.DeserializeObject<WallData>(wallAsset.text);
			data.currentTier = 1;

			return data;
		}
	}
}
