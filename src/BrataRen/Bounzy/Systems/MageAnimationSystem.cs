using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // Plays each requested mage animation once, as Main.SetMageAnimation does: the other triggers
    // are reset first so that no stale one fires.
    public class MageAnimationSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return CommonMatcher.MageAnimation.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            Animator animator = MageController.GetMageAnimator();
            foreach (Entity e in entities)
            {
                animator.ResetTrigger("idle");
                animator.ResetTrigger("popup");
                animator.ResetTrigger("attack");
                animator.SetTrigger(e.mageAnimation.value);
                pool.DestroyEntity(e);
            }
        }
    }
}
