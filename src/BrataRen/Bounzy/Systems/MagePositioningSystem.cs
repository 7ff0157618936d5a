/*
 * Whenever an entity gains a MagePosition component, its target position and duration go to
 * MageController, once for each triggering entity in batch order.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class MagePositioningSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return CommonMatcher.MagePosition.OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                MageController.MoveMageTo(e.magePosition.position, e.magePosition.duration);
            }
        }
    }
}
