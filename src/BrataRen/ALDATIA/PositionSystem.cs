/*
 * Whenever an entity gains, or has replaced, a view or position while holding both, copies the
 * position component onto its view controller's position.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class PositionSystem : IReactiveSystem, IReactiveExecuteSystem
    {
        public TriggerOnEvent trigger { get { return Entitas.Matcher.AllOf(GameMatcher.View, GameMatcher.Position).OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity entity in entities)
            {
                entity.view.controller.position = new UnityEngine.Vector3(entity.position.value.x, entity.position.value.y, entity.position.value.z);
            }
        }
    }
}
