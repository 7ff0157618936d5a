using Entitas;

namespace BrataRen.Bounzy
{
    // The turn's own steps: once a status has stood for a whole frame, so that every system has
    // seen it, it moves on to the next one. The player (aiming), the attack's end, the spawning,
    // the power-ups, a pause and the end of the stage move the other statuses.
    public class GameStatusSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;
        private GameStatus last;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            GameStatus status = pool.gameStatus.value;
            if (status == last)
            {
                switch (status)
                {
                    case GameStatus.PLAYER_START_ATTACK:
                        status = GameStatus.PLAYER_ATTACKING;
                        break;
                    case GameStatus.PLAYER_ATTACK_OVER:
                        status = GameStatus.ENEMIES_ADVANCING;
                        break;
                    case GameStatus.ENEMIES_ADVANCING:
                        status = GameStatus.ENEMIES_ATTACKING;
                        break;
                    case GameStatus.ENEMIES_ATTACKING:
                        status = GameStatus.ENEMIES_ATTACK_OVER;
                        break;
                    case GameStatus.ENEMIES_ATTACK_OVER:
                        status = GameStatus.ENEMIES_SPAWNING;
                        break;
                }
                if (status != last)
                {
                    pool.ReplaceGameStatus(status);
                }
            }
            last = status;
        }
    }
}
