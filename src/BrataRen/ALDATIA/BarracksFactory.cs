/*
 * Builds fresh barracks state by deserializing the Data/barracks JSON resource with Newtonsoft and
 * setting it to tier 1, whatever tier the JSON holds.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
    public static class BarracksFactory
    {
        public static BarracksData CreateNew()
        {
            TextAsset barracksAsset = Resources.Load<TextAsset>("Data/barracks");
            BarracksData data = JsonConvert.DeserializeObject<BarracksData>(barracksAsset.text);
            data.currentTier = 1;
            
            return data;
        }
    }
}
