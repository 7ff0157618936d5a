using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // One enemy of the stage's chest wave carries the chest. Killing it drops the chest, whose gold
    // is what the stage has paid so far, what the living enemies carry and what is still to come;
    // a carrier that leaves the field alive (at the wall) loses the chest.
    public class ChestSystem : IMultiReactiveSystem, ISetPool
    {
        private Pool pool;
        private Entity carrier;
        private Transform carrierView;
        private bool carrierKilled;

        public TriggerOnEvent[] triggers
        {
            get
            {
                return new[]
                {
                    Matcher.AllOf(GameMatcher.Enemy, GameMatcher.View).OnEntityAdded(),
                    GameMatcher.Health.OnEntityRemoved()
                };
            }
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
            // Only the removed component still tells whether the health ran out.
            pool.GetGroup(GameMatcher.Health).OnEntityRemoved += (group, entity, index, component) =>
            {
                if (entity == carrier && !entity.hasHealth && ((HealthComponent)component).value <= 0)
                {
                    carrierKilled = true;
                }
            };
        }

        public void Execute(List<Entity> entities)
        {
            if (carrierKilled)
            {
                carrierKilled = false;
                DropChest();
            }
            if (carrier != null || StageUtils.IsChestDropped() || StageUtils.GetLastWavePlayed() != StageUtils.GetChestWave())
            {
                return;
            }
            List<Entity> spawned = entities.FindAll(e => e.hasEnemy && e.hasView && e.hasHealth);
            if (spawned.Count > 0)
            {
                carrier = spawned[Random.Range(0, spawned.Count)];
                carrier.IsChest(true);
                carrierView = carrier.view.controller.transform;
                carrier.view.controller.gameObject.GetComponent<EnemyViewController>().AddChestFx();
            }
        }

        private void DropChest()
        {
            int liveEnemyReward = 0;
            foreach (Entity enemy in pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Health)).GetEntities())
            {
                liveEnemyReward += enemy.enemy.data.currencyReward;
            }
            StageUtils.DropChest(0, 0, StageUtils.GetStage());
            StageUtils.AddSoftCurrencyToChest(liveEnemyReward);

            GameObject chest = ObjectPool.GetInstance().GetObject(Constants.CHEST_DROPPED_DEFAULT);
            chest.transform.position = carrierView.position;
            chest.SetActive(true);
            Util.DelayedCall(chest.GetComponent<ParticleSystem>().main.duration, () => ObjectPool.GetInstance().ReturnObject(chest));
            GameServices.GetAudioService().PlayEffect("chestdropped");
        }
    }
}
