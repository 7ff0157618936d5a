using Entitas;

namespace BrataRen.Bounzy
{
    // The object pool key of the view an entity gets (AddViewSystem).
    [Game]
    public class ResourceComponent : IComponent
    {
        public string name;
    }
}
