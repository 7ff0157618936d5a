using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // A touch on the playing field closes the open power-up tooltips.
    public class PowerUpToolTipCloseSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return InputMatcher.FingerDown.OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            if (PowerUpManager.instance != null)
            {
                PowerUpManager.instance.CloseTooltips();
            }
        }
    }
}
