using Entitas;
using Lean;

namespace BrataRen.Bounzy
{
    // Lean Touch's OnFingerHeldUp (a held finger leaves) as an input-pool entity with the finger's
    // world point, one per event, seen by the systems of the next frame.
    public class FingerHeldUpSystem : IInitializeSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            LeanTouch.OnFingerHeldUp += OnFinger;
        }

        public void TearDown()
        {
            LeanTouch.OnFingerHeldUp -= OnFinger;
        }

        private void OnFinger(LeanFinger finger)
        {
            pool.CreateEntity().AddFingerHeldUp(finger.GetWorldPosition(0f));
        }
    }
}
