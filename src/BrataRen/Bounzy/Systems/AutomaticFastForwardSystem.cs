using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // An attack that has run AUTOMATIC_FASTFORWARD_START_TIME seconds speeds up by itself, unless
    // the player has done so.
    public class AutomaticFastForwardSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;
        private float time;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            if (pool.gameStatus.value != GameStatus.PLAYER_ATTACKING)
            {
                time = 0f;
                return;
            }
            float before = time;
            time += Time.deltaTime;
            if (before < Constants.AUTOMATIC_FASTFORWARD_START_TIME && time >= Constants.AUTOMATIC_FASTFORWARD_START_TIME && !pool.enableFastForward)
            {
                AttackFastForwardSystem.FastForward(pool);
            }
        }
    }
}
