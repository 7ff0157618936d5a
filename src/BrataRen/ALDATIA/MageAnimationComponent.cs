/*
 * A string value held by an entity of the Common pool.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Common]
    public class MageAnimationComponent : IComponent
    {
        public string value;
    }
}
