/*
 * Entitas reactive and initialize system whose Initialize, Execute and OnItemsFetched have empty
 * bodies, with trigger returning default(TriggerOnEvent). Running it changes no state.
 */
using System.Collections.Generic;
using Entitas;
using BrataRen;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BrataRen.Framework;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.StoreSystem;

namespace BrataRen.DungeonRaiders.Shopping
{
    public class StoreViewSystem : IReactiveSystem, IInitializeSystem
    {
        public TriggerOnEvent trigger { get { return default(TriggerOnEvent); } }

        public void Initialize()
        {
        }

        public void Execute(List<Entity> entities)
        {
        }

        public void OnItemsFetched(bool isSuccessful)
        {
        }
    }
}
