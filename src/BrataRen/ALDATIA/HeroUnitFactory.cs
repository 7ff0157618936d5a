/*
 * Reads the hero unit list from Data/herounits. To rebuild saved heroes it copies only each saved
 * level onto a fresh default list.
 */
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy {
	public static class HeroUnitFactory
	{
		
		public static HeroUnitData[] CreateDefault()
		{
			TextAsset heroUnitAsset = Resources.Load<TextAsset>("Data/herounits");
			return JsonConvert.DeserializeObject<HeroUnitData[]>(heroUnitAsset.text);
			
		}
		public static HeroUnitData[] LoadFromSavedData(string json)
		{
			HeroUnitData[] defaultHeroUnits = CreateDefault ();
			HeroUnitData[] savedHeroUnits = JsonConvert.DeserializeObject<HeroUnitData[]>(json);
			
			for (int i = 0 ; i < defaultHeroUnits.Length ; i ++) {
				// Single throws unless exactly one saved hero has this default hero's id, so a
				// save that misses or repeats a hero fails the whole load.
				defaultHeroUnits [i].level =  savedHeroUnits.Single(hu => hu.id == defaultHeroUnits [i].id).level;
			}
			
			
			return defaultHeroUnits;
			
		}
	}
}
