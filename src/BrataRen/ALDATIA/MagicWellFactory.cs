/*
 * Builds fresh magic well state from the Data/magicwell JSON resource at tier 0, while barracks
 * and forge start at tier 1.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
    public static class MagicWellFactory
    {
        public static MagicWellData CreateNew()
        {
            TextAsset magicWellAsset = Resources.Load<TextAsset>("Data/magicwell");
            MagicWellData data = JsonConvert.DeserializeObject<MagicWellData>(magicWellAsset.text);
            data.currentTier = 0;
            
            return data;
        }
    }
}
