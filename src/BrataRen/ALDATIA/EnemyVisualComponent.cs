using Entitas;

namespace BrataRen.Bounzy
{
    // The object pool key of the art an enemy's view shows (EnemyVisualFactory).
    [Game]
    public class EnemyVisualComponent : IComponent
    {
        public string value;
    }
}
