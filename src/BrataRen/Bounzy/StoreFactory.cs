/*
 * Reads the Resources text asset Data/store and deserializes its JSON into a StoreItem array with
 * Newtonsoft.Json.
 */
using BrataRen.Framework.Services.StoreSystem;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class StoreFactory
    {
        public static StoreItem[] LoadAll()
        {
            var storeDataFile = Resources.Load<TextAsset>("Data/store");
            return JsonConvert.DeserializeObject<StoreItem[]>(storeDataFile.text);
        }
    }
}
