using Entitas;
using Lean;

namespace BrataRen.Bounzy
{
    // Lean Touch's OnFingerSwipe (a quick flick) as an input-pool entity with the finger's world
    // point, one per event, seen by the systems of the next frame.
    public class FingerSwipeSystem : IInitializeSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            LeanTouch.OnFingerSwipe += OnFinger;
        }

        public void TearDown()
        {
            LeanTouch.OnFingerSwipe -= OnFinger;
        }

        private void OnFinger(LeanFinger finger)
        {
            pool.CreateEntity().AddFingerSwipe(finger.GetWorldPosition(0f));
        }
    }
}
