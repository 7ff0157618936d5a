/*
 * Builds fresh forge state from the Data/forge JSON resource and sets it to tier 1, regardless of
 * the tier in the file.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
    public static class ForgeFactory
    {
        public static ForgeData CreateNew()
        {
            TextAsset forgeAsset = Resources.Load<TextAsset>("Data/forge");
            ForgeData data = JsonConvert.DeserializeObject<ForgeData>(forgeAsset.text);
            data.currentTier = 1;
            
            return data;
        }
    }
}
