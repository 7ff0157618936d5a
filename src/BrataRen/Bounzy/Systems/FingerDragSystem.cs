using Entitas;
using Lean;

namespace BrataRen.Bounzy
{
    // Lean Touch's OnFingerDrag (a finger moves on the screen) as an input-pool entity with the
    // finger's world point, one per event, seen by the systems of the next frame.
    public class FingerDragSystem : IInitializeSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            LeanTouch.OnFingerDrag += OnFinger;
        }

        public void TearDown()
        {
            LeanTouch.OnFingerDrag -= OnFinger;
        }

        private void OnFinger(LeanFinger finger)
        {
            pool.CreateEntity().AddFingerDrag(finger.GetWorldPosition(0f));
        }
    }
}
