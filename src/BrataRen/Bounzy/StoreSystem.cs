/*
 * Entitas reactive and initialize system in which every method except OnItemPurchaseSuccess has an
 * empty body. trigger returns default(TriggerOnEvent) and OnItemPurchaseSuccess just returns true,
 * so running it changes no state.
 */
using System.Collections.Generic;
using Entitas;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.StoreSystem;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class StoreSystem : IReactiveSystem, IInitializeSystem
    {
        public TriggerOnEvent trigger { get { return default(TriggerOnEvent); } }

        public void Initialize()
        {
        }

        public void Execute(List<Entitas.Entity> entities)
        {
        }

        private void BuyItemChest(Entitas.Entity entity)
        {
        }

        private void BuyCoinPack(Entitas.Entity entity)
        {
        }

        private void BuyGemPack(Entitas.Entity entity)
        {
        }

        private void BuyItem(StoreItem item)
        {
        }


        private void OnItemPurchaseFailure(StoreError storeError)
        {
        }

        private bool OnItemPurchaseSuccess(Product product)
        {
            return true;
        }

        private void ShowNotEnoughGems(int requiredAmount)
        {
        }
    }
}
