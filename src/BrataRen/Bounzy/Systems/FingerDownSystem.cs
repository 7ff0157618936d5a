using Entitas;
using Lean;

namespace BrataRen.Bounzy
{
    // Lean Touch's OnFingerDown (a finger touches the screen) as an input-pool entity with the
    // finger's world point, one per event, seen by the systems of the next frame.
    public class FingerDownSystem : IInitializeSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            LeanTouch.OnFingerDown += OnFinger;
        }

        public void TearDown()
        {
            LeanTouch.OnFingerDown -= OnFinger;
        }

        private void OnFinger(LeanFinger finger)
        {
            pool.CreateEntity().AddFingerDown(finger.GetWorldPosition(0f));
        }
    }
}
