using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // A new enemy starts with the health of its data, scaled to the stage.
    public class AddHealthToEnemySystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return GameMatcher.Enemy.OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                e.AddHealth(e.enemy.data.health, new List<Damage>());
            }
        }
    }
}
