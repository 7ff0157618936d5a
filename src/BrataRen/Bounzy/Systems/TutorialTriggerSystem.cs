using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // Holds the game status as a tutorial trigger ("waiting_input", "enemies_advancing", ...), so
    // a tutorial can wait for a moment of the turn.
    public class TutorialTriggerSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        private Pool pool;
        private string current;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            TutorialController.context.RemoveTrigger(current);
            current = pool.gameStatus.value.ToString().ToLower();
            TutorialController.context.AddTrigger(current);
        }
    }
}
