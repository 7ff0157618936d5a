using Entitas;

namespace BrataRen.Bounzy
{
    // Runs last, so each input entity is seen by one frame's systems only.
    public class InputDestroySystem : IExecuteSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            pool.DestroyAllEntities();
        }
    }
}
