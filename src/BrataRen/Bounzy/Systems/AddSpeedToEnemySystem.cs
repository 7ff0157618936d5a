using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // A new enemy advances one row at a time.
    public class AddSpeedToEnemySystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return GameMatcher.Enemy.OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                e.AddSpeed(1);
            }
        }
    }
}
