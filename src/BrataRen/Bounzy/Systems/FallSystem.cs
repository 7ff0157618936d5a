using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // Units brought down fall: they speed up downward until they are out of the field.
    public class FallSystem : IExecuteSystem, ISetPool
    {
        private const float FALL_ACCELERATION = 60f;

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.BringDownBalls, GameMatcher.View)).GetEntities())
            {
                e.view.controller.GetComponent<Rigidbody2D>().velocity += new Vector2(0f, -FALL_ACCELERATION * Time.deltaTime);
            }
        }
    }
}
