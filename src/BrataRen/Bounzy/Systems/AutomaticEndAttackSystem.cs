/*
 * Keeps two timers that run only while the player attacks: time since the attack began, and time
 * since the last enemy hit, which GameEvents.OnHitEnemy resets. Initialize subscribes and TearDown
 * unsubscribes, so both must run for the handler to stay balanced. Ending the attack means giving
 * each unit or hero view a BringDownBalls component.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // Ends an attack as End Attack does once no enemy has been hit for CANCEL_ANIM_TIME_LASTHIT
    // seconds, or once it has run CANCEL_ANIM_TIME_BASEDURATION seconds plus
    // CANCEL_ANIM_TIME_BYUNIT for each unit of the army.
    public class AutomaticEndAttackSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;
        private float time;
        private float timeSinceHit;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            // A hit can arrive at any time, but a timer running outside an attack is zeroed in
            // Execute.
            GameEvents.OnHitEnemy += OnHitEnemy;
        }

        public void TearDown()
        {
            GameEvents.OnHitEnemy -= OnHitEnemy;
        }

        private void OnHitEnemy()
        {
            timeSinceHit = 0f;
        }

        public void Execute()
        {
            if (pool.gameStatus.value != GameStatus.PLAYER_ATTACKING)
            {
                // Any other status zeroes both timers, so the next attack starts fresh.
                time = timeSinceHit = 0f;
                return;
            }
            time += Time.deltaTime;
            timeSinceHit += Time.deltaTime;
            // If the base were 10 seconds with 0.5 per unit, five units would give 12.5 seconds.
            // Passing either limit ends the attack.
            if (timeSinceHit < Constants.CANCEL_ANIM_TIME_LASTHIT && time < Constants.CANCEL_ANIM_TIME_BASEDURATION
                + Constants.CANCEL_ANIM_TIME_BYUNIT * PlayerUtils.GetGame().player.commander.units.Count)
            {
                return;
            }
            foreach (Entity b in pool.GetGroup(Matcher.AllOf(GameMatcher.View).AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit)).GetEntities())
            {
                // Units that already have the component keep their own value; the others get zero.
                if (!b.hasBringDownBalls)
                {
                    b.AddBringDownBalls(Vector2.zero);
                }
            }
            // Clears the guard so the next attack can fast-forward again. This repeats every frame
            // until the status changes.
            pool.enableFastForward = false;
        }
    }
}
