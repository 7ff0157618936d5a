using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // Dresses a new enemy view: its art and type styling, and its shield if it has one.
    public class EnemyVisualSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return Matcher.AllOf(GameMatcher.View, GameMatcher.EnemyVisual).OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                EnemyViewController view = (EnemyViewController)e.view.controller;
                view.SetVisual(e.enemyVisual.value, e.enemy.data);
                if (e.isShield)
                {
                    view.AddShield();
                }
            }
        }
    }
}
