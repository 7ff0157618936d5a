/*
 * Reacts whenever the game status is added and acts only during ENEMIES_ADVANCING, moving every
 * enemy that has a node and a speed. The moves happen through ReplaceNode, so anything watching
 * Node sees each one.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // When the enemies advance, each one moves its speed in rows toward the wall.
    public class AdvanceWaveSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            // The trigger fires for every status, so the other statuses are filtered out here.
            if (pool.gameStatus.value != GameStatus.ENEMIES_ADVANCING)
            {
                return;
            }
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Node, GameMatcher.Speed)).GetEntities())
            {
                // y grows toward the wall: a node at (2, 3) with speed 2 becomes (2, 5).
                e.ReplaceNode(e.node.origin + new Vector2(0f, e.speed.value));
            }
        }
    }
}
