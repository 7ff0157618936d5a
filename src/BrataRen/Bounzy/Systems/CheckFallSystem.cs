using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // A falling unit that has passed UNIT_TRIGGER_Y has reached the mage and is gone, with a puff
    // (its view goes back to the pool with it, AddViewSystem).
    public class CheckFallSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.BringDownBalls, GameMatcher.View)).GetEntities())
            {
                GameObject ball = e.view.controller.gameObject;
                if (ball.transform.position.y >= Constants.UNIT_TRIGGER_Y)
                {
                    continue;
                }
                GameObject particle = ObjectPool.GetInstance().GetObject("destroy_unit_particle");
                particle.transform.position = ball.transform.position;
                particle.SetActive(true);
                Util.DelayedCall(particle.GetComponent<ParticleSystem>().main.duration, () => ObjectPool.GetInstance().ReturnObject(particle));
                pool.DestroyEntity(e);
            }
        }
    }
}
