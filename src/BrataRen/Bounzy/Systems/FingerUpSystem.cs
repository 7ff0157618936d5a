using Entitas;
using Lean;

namespace BrataRen.Bounzy
{
    // Lean Touch's OnFingerUp (a finger leaves the screen) as an input-pool entity with the
    // finger's world point, one per event, seen by the systems of the next frame.
    public class FingerUpSystem : IInitializeSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            LeanTouch.OnFingerUp += OnFinger;
        }

        public void TearDown()
        {
            LeanTouch.OnFingerUp -= OnFinger;
        }

        private void OnFinger(LeanFinger finger)
        {
            pool.CreateEntity().AddFingerUp(finger.GetWorldPosition(0f));
        }
    }
}
