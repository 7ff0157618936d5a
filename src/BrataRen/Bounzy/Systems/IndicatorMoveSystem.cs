/*
 * Reacts when the single aim is added, moves the InputController's object to the aim plus a fixed
 * offset, then shows it.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // Shows the touch indicator on the aimed point while the player aims.
    public class IndicatorMoveSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.Aim.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            // The aim can be gone again by the time Execute runs, so it is checked first.
            if (pool.hasAim)
            {
                InputController.instance.transform.position = pool.aim.value + Constants.INDICATOR_DIFF;
                InputController.instance.gameObject.SetActive(true);
            }
        }
    }
}
