using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // Takes in the hits of the frame (ApplyDamage has already taken them off the health): an enemy
    // shows them and they count in the stage's stats, the wall's health goes to the stats, and an
    // enemy at zero health dies with its reward counted (its view and cells go with it:
    // AddViewSystem, GridSystem). A health that stays is replaced, so that HealthIndicatorSystem
    // shows it.
    public class HealthSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            foreach (Entity e in pool.GetGroup(GameMatcher.Health).GetEntities())
            {
                HealthComponent health = e.health;
                if (health.damages.Count == 0)
                {
                    continue;
                }
                int total = 0;
                foreach (Damage damage in health.damages)
                {
                    total += damage.value;
                }
                if (e.isCommander)
                {
                    StageUtils.SetCommanderHealth(health.value);
                }
                else if (e.hasEnemy)
                {
                    StageUtils.AddDamageDealt(total);
                    foreach (Damage damage in health.damages)
                    {
                        StageUtils.IncreaseHitCount();
                    }
                    EnemyViewController view = (EnemyViewController)e.view.controller;
                    view.PlayDamageAnimation(total);
                    view.AnimateDamage();
                }
                health.damages.Clear();
                if (e.hasEnemy && health.value <= 0)
                {
                    Kill(e);
                }
                else
                {
                    e.ReplaceHealth(health.value, health.damages);
                }
            }
        }

        private void Kill(Entity e)
        {
            EnemyData data = e.enemy.data;
            StageUtils.IncreaseEnemyKilled();
            StageUtils.AddGoldEarned(data.currencyReward);
            StageUtils.AddXpEarned(data.xpReward);
            GameServices.GetAudioService().PlayEffect(data.type.Equals("superstrong") ? "bosskill" : "enemydestroyed");

            GameObject particle = ObjectPool.GetInstance().GetObject("destroy_enemy_particle");
            particle.transform.position = e.view.controller.position;
            particle.SetActive(true);
            Util.DelayedCall(particle.GetComponent<ParticleSystem>().main.duration, () => ObjectPool.GetInstance().ReturnObject(particle));
            pool.DestroyEntity(e);
        }
    }
}
