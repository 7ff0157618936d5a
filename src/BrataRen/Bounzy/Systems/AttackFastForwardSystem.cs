/*
 * Listens for a finger-down in the input pool. Only while the player attacks and fast-forward is
 * off, it scales unit velocities and pending forces once and counts the use through StageUtils.
 * The enableFastForward flag is the once-per-attack guard, and AutomaticEndAttackSystem clears it
 * when an attack ends.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // A touch during the attack speeds the units up, once per attack.
    public class AttackFastForwardSystem : IReactiveSystem, ISetPools
    {
        public TriggerOnEvent trigger { get { return InputMatcher.FingerDown.OnEntityAdded(); } }

        private Pools pools;

        public void SetPools(Pools pools)
        {
            this.pools = pools;
        }

        public void Execute(List<Entity> entities)
        {
            // Several touches in one frame share one Execute, and the guard still allows only one
            // speed-up.
            if (pools.game.gameStatus.value == GameStatus.PLAYER_ATTACKING && !pools.game.enableFastForward)
            {
                FastForward(pools.game);
                StageUtils.IncreaseFastForwardUsed();
            }
        }

        // Units still in play go faster, and so do those not launched yet.
        public static void FastForward(Pool game)
        {
            // Set before scaling, so any further touch in the same attack fails the guard in
            // Execute.
            game.enableFastForward = true;
            // Heroes and units both count; those already being brought down are skipped.
            foreach (Entity e in game.GetGroup(Matcher.AllOf(GameMatcher.View).AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit).NoneOf(GameMatcher.BringDownBalls)).GetEntities())
            {
                e.view.controller.GetComponent<Rigidbody2D>().velocity *= Constants.AUTOMATIC_FASTFORWARD_VELOCITY_MULTIPLIER;
                if (e.hasForce)
                {
                    // A force not yet applied is scaled too, so the unit launches at the faster
                    // speed. Its delay is left as it is.
                    e.force.value *= Constants.AUTOMATIC_FASTFORWARD_VELOCITY_MULTIPLIER;
                }
            }
        }
    }
}
