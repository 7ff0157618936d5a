using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // When the enemies attack, each enemy that has advanced past the last row hits the wall: the
    // commander takes its damage and the enemy is gone.
    public class HitWallSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            if (pool.gameStatus.value != GameStatus.ENEMIES_ATTACKING)
            {
                return;
            }
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Node)).GetEntities())
            {
                if (GridUtils.GetBottomIndexY(e) < pool.grid.size.height)
                {
                    continue;
                }
                if (e.hasView)
                {
                    GameObject particle = ObjectPool.GetInstance().GetObject("enemy_hit_wall_particle");
                    particle.transform.position = e.view.controller.position;
                    particle.SetActive(true);
                    Util.DelayedCall(particle.GetComponent<ParticleSystem>().main.duration, () => ObjectPool.GetInstance().ReturnObject(particle));
                }
                GameServices.GetAudioService().PlayEffect("walldamage");
                DamageCommander(pool, e.enemy.data.type, e.enemy.data.damage);
                pool.DestroyEntity(e);
            }
        }

        // The wall is the commander's health; the hit is counted for the stage by the enemy's kind.
        public static void DamageCommander(Pool pool, string enemyId, int damage)
        {
            Entity commander = pool.GetGroup(GameMatcher.Commander).GetSingleEntity();
            commander.health.ApplyDamage(new Damage(damage));
            commander.ReplaceHitWave(StageUtils.GetLastWavePlayed());
            StageUtils.AddDamageTaken(damage);
            StageUtils.GiveDamageWithEnemies(enemyId, damage);
            StageUtils.SetCommanderHealth(commander.health.value);
        }
    }
}
