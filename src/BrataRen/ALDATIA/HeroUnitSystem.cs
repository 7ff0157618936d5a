/*
 * Each time the game status is set to ENEMIES_ADVANCING, this picks one random unlocked frontline
 * hero unit and one random unlocked backside hero unit. Each pick is stored on its single
 * pool-wide entity, and an event carrying that entity is published. A type with no unlocked units
 * is skipped and keeps its previous entity.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using BrataRen.Framework.Bridge;

namespace BrataRen.Bounzy
{
    public class HeroUnitSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            // This checks the pool-wide status rather than the triggering entities, so one batch
            // does at most one pick per type.
            if (pool.gameStatus.value == GameStatus.ENEMIES_ADVANCING)
            {
                HeroUnitData[] frontlineHeroUnits = HeroUnitUtils.GetUnlockedHeroUnitsOfType(HeroUnitType.Frontline);
                HeroUnitData[] backsideHeroUnits = HeroUnitUtils.GetUnlockedHeroUnitsOfType(HeroUnitType.Backside);
                if (frontlineHeroUnits.Length > 0)
                {
                    // Integer Random.Range excludes the upper bound, so 3 unlocked units give
                    // index 0, 1 or 2. Replace creates the single entity on first use and
                    // overwrites it afterwards.
                    Entity entity = pool.ReplaceFrontlineHeroUnit(frontlineHeroUnits[UnityEngine.Random.Range(0, frontlineHeroUnits.Length)]);

                    //Publish event
                    EventBridge.PublishEvent(HeroEvent.AddedFrontline, new Dictionary<string, object>() { { "entity", entity } });
                }
                if (backsideHeroUnits.Length > 0)
                {
                    Entity entity = pool.ReplaceBacksideHeroUnit(backsideHeroUnits[UnityEngine.Random.Range(0, backsideHeroUnits.Length)]);

                    //Publish event
                    EventBridge.PublishEvent(HeroEvent.AddedBackside, new Dictionary<string, object>() { { "entity", entity } });
                }
            }
        }
    }
}
