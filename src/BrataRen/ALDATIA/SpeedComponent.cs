using Entitas;

namespace BrataRen.Bounzy
{
    // Rows an enemy moves toward the wall each time the enemies advance.
    [Game]
    public class SpeedComponent : IComponent
    {
        public int value;
    }
}
