/*
 * Reads the store catalog from the Resources text asset at Data/store and deserializes its JSON
 * array into StoreItem objects.
 */
using BrataRen.Framework.Services;
using UnityEngine;

namespace BrataRen.ALDATIA
{
    public static class StoreFactory
    {
        public static StoreItem[] LoadAll()
        {
            var textAsset = Resources.Load<TextAsset>("Data/store");

            return Newtonsoft.Json.JsonConvert.DeserializeObject<StoreItem[]>(textAsset.text);
            
        }
    }
}
