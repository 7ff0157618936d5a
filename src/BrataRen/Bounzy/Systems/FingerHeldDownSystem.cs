using Entitas;
using Lean;

namespace BrataRen.Bounzy
{
    // Lean Touch's OnFingerHeldDown (a finger held still past the hold time) as an input-pool
    // entity with the finger's world point, one per event, seen by the systems of the next frame.
    public class FingerHeldDownSystem : IInitializeSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            LeanTouch.OnFingerHeldDown += OnFinger;
        }

        public void TearDown()
        {
            LeanTouch.OnFingerHeldDown -= OnFinger;
        }

        private void OnFinger(LeanFinger finger)
        {
            pool.CreateEntity().AddFingerHeldDown(finger.GetWorldPosition(0f));
        }
    }
}
