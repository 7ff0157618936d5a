/*
 * Holds a world position that PositionSystem copies onto an entity's view.
 */
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class PositionComponent : IComponent
    {
        public Vector3 value;
    }
}
