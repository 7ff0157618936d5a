using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // Hides the touch indicator once the aim is gone: shot or cancelled. A replaced aim also
    // leaves the group for a moment, so only an aim that is really gone counts.
    public class IndicatorDisableSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.Aim.OnEntityRemoved(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            if (!pool.hasAim)
            {
                InputController.instance.gameObject.SetActive(false);
            }
        }
    }
}
