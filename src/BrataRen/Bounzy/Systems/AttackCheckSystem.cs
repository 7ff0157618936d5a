using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // The attack is over once every unit has come back: its length goes to the stage's stats and
    // the turn passes to the enemies.
    public class AttackCheckSystem : IExecuteSystem, ISetPool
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
            time += Time.deltaTime;
            if (pool.GetGroup(Matcher.AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit)).count == 0)
            {
                StageUtils.AddAttackDuration(time);
                pool.enableFastForward = false;
                pool.ReplaceGameStatus(GameStatus.PLAYER_ATTACK_OVER);
            }
        }
    }
}
