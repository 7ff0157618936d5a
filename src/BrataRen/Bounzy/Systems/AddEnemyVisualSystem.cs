using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // A new enemy gets its art by wave, kind and range (EnemyVisualFactory), and the container
    // prefab of its data for its view.
    public class AddEnemyVisualSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return GameMatcher.Enemy.OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                EnemyData data = e.enemy.data;
                e.AddEnemyVisual(EnemyVisualFactory.Instance.GetEnemyVisual(StageUtils.GetLastWavePlayed(), data.type, data.isRanged))
                    .AddResource(data.prefab);
            }
        }
    }
}
