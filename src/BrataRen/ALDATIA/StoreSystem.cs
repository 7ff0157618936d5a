/*
 * Entitas system declaring the reactive, initialize and reactive-execute roles, with store
 * purchase handlers. As shown, its trigger is the default TriggerOnEvent, every method body is
 * empty, and OnItemPurchaseSuccess returns true.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using BrataRen.Framework.Core;
using BrataRen.Framework.Components;
using BrataRen.Framework.Services;

namespace BrataRen.ALDATIA
{
    public class StoreSystem : IReactiveSystem, IInitializeSystem, IReactiveExecuteSystem
    {
        public TriggerOnEvent trigger
        {
            get { return default(TriggerOnEvent); }
        }

        public void Initialize()
        {
        }

        public void Execute(List<Entity> entities)
        {
        }

        private void BuyItemChest(Entity entity)
        {
        }

        private void BuyCoinPack(Entity entity)
        {
        }

        private void BuyGemPack(Entity entity)
        {
        }

        private void BuyItem(StoreItem item)
        {
        }

        /// <summary>
        /// The framework's StoreSystem type is named in full because, inside this class, a bare
        /// StoreSystem would resolve to this class.
        /// </summary>
        private void OnItemPurchaseFailure(BrataRen.Framework.Services.StoreSystem.StoreError storeError)
        {
        }

        private bool OnItemPurchaseSuccess(BrataRen.Framework.Services.StoreSystem.Product product)
        {
            return true;
        }

        private void ShowNotEnoughGems(int requiredAmount)
        {
        }
    }
}
