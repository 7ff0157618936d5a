/*
 * Counts down the last-hit timer while the player is attacking, and shows the end-attack control
 * once the timer reaches zero. Entering ENEMIES_SPAWNING resets the timer to LAST_HIT_TIME.
 * Updates run about every 0.1 seconds and subtract the whole accumulated time.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    public class LastHitSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;
        private float timer;
        private bool showEndAttack;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            this.timer += UnityEngine.Time.deltaTime;
            // Frame time accumulates until it reaches 0.1 s. With 0.016 s frames the body runs on
            // every seventh frame (0.112 s).
            if (this.timer < 0.1f)
            {
                return;
            }

            if (this.pool.gameStatus.value == GameStatus.PLAYER_ATTACKING)
            {
                if (this.pool.lastHit.time <= 0)
                {
                    this.showEndAttack = true;
                }else
                {
                    this.showEndAttack = false;
                    // The timer can drop below zero, and any value at or below zero counts as
                    // expired on the next step.
                    this.pool.lastHit.time -= this.timer;
                }
            }else if (this.pool.gameStatus.value == GameStatus.ENEMIES_SPAWNING)
            {
                this.pool.lastHit.time = Constants.LAST_HIT_TIME;
                this.showEndAttack = false;
            }
            this.timer = 0f;

            // The UI is updated after every step, even in other statuses, where it keeps the last
            // flag.
            UiUtils.UpdateEndAttackStatus(showEndAttack);
        }
    }
}
