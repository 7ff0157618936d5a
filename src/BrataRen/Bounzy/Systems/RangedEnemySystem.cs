/*
 * Both triggers feed one Execute with a mixed batch. Enemy entities get their ranged flag rolled
 * first. The attack step then runs only when the batch holds a game status change and that status
 * is ENEMIES_ATTACKING.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // From RANGED_ENEMY_START_LEVEL on, a new enemy whose kind can shoot does so by its ranged
    // probability; every enemies' attack, each ranged enemy on the field shoots the wall for its
    // damage.
    public class RangedEnemySystem : IMultiReactiveSystem, ISetPool
    {
        public TriggerOnEvent[] triggers
        {
            get
            {
                return new[]
                {
                    GameMatcher.Enemy.OnEntityAdded(),
                    GameMatcher.GameStatus.OnEntityAdded()
                };
            }
        }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                // Only enemies already marked ranged are rolled, and the result is written back
                // into their data, so a kind that cannot shoot never becomes ranged.
                if (e.hasEnemy && e.enemy.data.isRanged)
                {
                    // For example, a rangedProbability of 0.25 at or past the start stage keeps
                    // about one enemy in four ranged; below that stage none keep it.
                    e.enemy.data.isRanged = StageUtils.GetStage() >= Constants.RANGED_ENEMY_START_LEVEL
                        && Random.Range(0f, 1f) < e.enemy.data.rangedProbability;
                }
            }
            // A batch holding only new enemies never starts an attack.
            if (!entities.Exists(e => e.hasGameStatus) || pool.gameStatus.value != GameStatus.ENEMIES_ATTACKING)
            {
                return;
            }
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Health)).GetEntities())
            {
                if (e.enemy.data.isRanged)
                {
                    GameServices.GetAudioService().PlayEffect("enemyfire");
                    HitWallSystem.DamageCommander(pool, "projectile", e.enemy.data.damage);
                }
            }
        }
    }
}
