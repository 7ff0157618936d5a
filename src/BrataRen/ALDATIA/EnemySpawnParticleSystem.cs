/*
 * Plays a pooled spawn effect under each enemy once that enemy has a view, an enemy component and
 * a grid node. The effect is placed and switched on 0.2 seconds later. It goes back to the pool
 * after twice the particle system's duration plus that same 0.2 seconds, so its full duration has
 * passed after activation before it is recycled.
 */
using UnityEngine;
using Entitas;
using BrataRen.Framework.SceneAttach;
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    public class EnemySpawnParticleSystem : IReactiveSystem, IReactiveExecuteSystem
    {
        public TriggerOnEvent trigger { get { return Matcher.AllOf(GameMatcher.View, GameMatcher.Enemy, GameMatcher.Node).OnEntityAdded(); } }
        public Transform _container;

        public void Execute(List<Entity> entities)
        {
            foreach (Entity entity in entities)
            {
                GameObject particle = ObjectPool.GetInstance().GetObject("spawn_enemy_particle");
                // Superstrong enemies get a 3x effect (2 * 1.5); all others get 1.5x.
                if (entity.enemy.data.type.Equals("superstrong"))
                {
                    particle.transform.localScale = Vector3.one * 2 * 1.5f;
                }
                else
                {
                    particle.transform.localScale = Vector3.one * 1 * 1.5f;
                }
                float duration = particle.GetComponent<ParticleSystem>().main.duration;

                // The position is captured now, 1.8 units below the view, so a later move of the
                // enemy does not shift the effect.
                Vector3 viewPosition = entity.view.controller.position + new Vector3(0f, 
                    -1.8f, 0f);

                Util.DelayedCall(0.2f, delegate ()
                {
                    particle.transform.position = viewPosition;
                    particle.SetActive(true);
                });

                //Return particle to the pool
                Util.DelayedCall(duration * 2 + 0.2f, delegate ()
                {
                    ObjectPool.GetInstance().ReturnObject(particle);
                });
            }
        }
    }
}
