using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // Announces the chest carrier when it appears on the field.
    public class ChestWarningSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return GameMatcher.Chest.OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            GameServices.GetAudioService().PlayEffect("chestappear");
        }
    }
}
