/*
 * Runs each time the status is added and acts only during WAITING_INPUT. For each enemy with a
 * node, speed and view, it projects the bottom row one advance ahead and plays the attack
 * animation if that reaches the grid height.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // At the player's turn, the enemies that will reach the wall when they next advance show
    // their attack.
    public class EnemyWarningSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            if (pool.gameStatus.value != GameStatus.WAITING_INPUT)
            {
                return;
            }
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Node, GameMatcher.Speed, GameMatcher.View)).GetEntities())
            {
                // For example, with grid height 10, bottom index 8 and speed 2: 8 + 2 = 10 reaches
                // the height, so a warning plays; speed 1 gives 9 and no warning.
                if (GridUtils.GetBottomIndexY(e) + e.speed.value >= pool.grid.size.height)
                {
                    e.view.controller.Animate(Constants.Anim.ATTACK);
                }
            }
        }
    }
}
