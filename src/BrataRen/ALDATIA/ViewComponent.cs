/*
 * Ties an entity to its ViewController, which systems use for physics and animation.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class ViewComponent : IComponent
    {
        public ViewController controller;
    }
}
