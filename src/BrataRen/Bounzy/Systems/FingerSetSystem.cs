using Entitas;
using Lean;

namespace BrataRen.Bounzy
{
    // Lean Touch's OnFingerSet (each frame a finger is on the screen) as an input-pool entity with
    // the finger's world point, one per event, seen by the systems of the next frame.
    public class FingerSetSystem : IInitializeSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            LeanTouch.OnFingerSet += OnFinger;
        }

        public void TearDown()
        {
            LeanTouch.OnFingerSet -= OnFinger;
        }

        private void OnFinger(LeanFinger finger)
        {
            pool.CreateEntity().AddFingerSet(finger.GetWorldPosition(0f));
        }
    }
}
