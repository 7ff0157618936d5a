using Entitas;

namespace BrataRen.Bounzy
{
    // While a match tutorial shows a step, the game waits in TUTORIAL instead of for the player's
    // aim, and goes back to waiting for input once the step is tapped away.
    public class TutorialSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;
        private bool holding;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            TutorialController tutorials = GameController.tutorialController;
            bool running = tutorials != null && tutorials.isRunning;
            if (running && !holding && pool.gameStatus.value == GameStatus.WAITING_INPUT)
            {
                holding = true;
                pool.ReplaceGameStatus(GameStatus.TUTORIAL);
            }
            else if (!running && holding)
            {
                holding = false;
                if (pool.gameStatus.value == GameStatus.TUTORIAL)
                {
                    pool.ReplaceGameStatus(GameStatus.WAITING_INPUT);
                }
            }
        }
    }
}
