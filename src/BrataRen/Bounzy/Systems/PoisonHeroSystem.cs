/*
 * Triggered when a GameStatus component is added, but it acts only while the pool's status is
 * ENEMIES_ADVANCING. Each enemy that holds both PoisonHero and Health then takes its stored poison
 * damage. The same amount is reported through StageUtils under the Poison Ivy hero's id and level,
 * and a sound and a pooled particle mark the hit.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // Each time the enemies advance, every poisoned enemy takes the Poison Ivy's damage again.
    public class PoisonHeroSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        /// <summary>
        /// Must be given through SetPool before the first Execute, which reads both the status and
        /// the enemy group from it.
        /// </summary>
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            // The triggering entities are ignored; only the pool's current status decides.
            if (pool.gameStatus.value != GameStatus.ENEMIES_ADVANCING)
            {
                return;
            }
            HeroUnitData hero = HeroUnitUtils.GetHeroUnitOfType(HeroType.PoisonIvy);
            foreach (Entity enemy in pool.GetGroup(Matcher.AllOf(GameMatcher.PoisonHero, GameMatcher.Health)).GetEntities())
            {
                enemy.health.ApplyDamage(new Damage(enemy.poisonHero.damage));
                StageUtils.GiveDamageWithHeroUnit(hero.id, hero.level, enemy.poisonHero.damage);
                GameServices.GetAudioService().PlayEffect("poison_ivy_touch");
                if (enemy.hasView)
                {
                    GameObject particle = ObjectPool.GetInstance().GetObject("PoisonivyDamage");
                    particle.transform.position = enemy.view.controller.position;
                    particle.SetActive(true);
                    // Hands the particle back to ObjectPool after the particle system's main
                    // duration, so the effect can finish before the object is reused.
                    Util.DelayedCall(particle.GetComponent<ParticleSystem>().main.duration, () => ObjectPool.GetInstance().ReturnObject(particle));
                }
            }
        }
    }
}
