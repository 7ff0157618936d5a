using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // A launched unit that has come back down past UNIT_TRIGGER_Y is done: it is brought down
    // like the rest, keeping its speed.
    public class BallsTurnedSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.View).AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit).NoneOf(GameMatcher.Force, GameMatcher.BringDownBalls)).GetEntities())
            {
                Transform t = e.view.controller.transform;
                Vector2 velocity = t.GetComponent<Rigidbody2D>().velocity;
                if (velocity.y < 0f && t.position.y < Constants.UNIT_TRIGGER_Y)
                {
                    e.AddBringDownBalls(velocity);
                }
            }
        }
    }
}
