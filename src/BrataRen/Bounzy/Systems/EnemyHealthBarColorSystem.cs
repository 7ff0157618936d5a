/*
 * Reacts when an entity gains both Enemy and View, and sets its bar colour from EnemyVisualFactory
 * by enemy type.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // Colours a new enemy view's health bar by the enemy's type.
    public class EnemyHealthBarColorSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return Matcher.AllOf(GameMatcher.Enemy, GameMatcher.View).OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            // The cast expects every enemy view to be an EnemyViewController; any other controller
            // type throws.
            foreach (Entity e in entities)
            {
                ((EnemyViewController)e.view.controller).SetHealthBarColor(EnemyVisualFactory.Instance.GetEnemyHealthBarColor(e.enemy.data.type));
            }
        }
    }
}
