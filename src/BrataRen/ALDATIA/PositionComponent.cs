using UnityEngine;
using Entitas;

namespace BrataRen.ALDATIA
{
    [Game]
    public class PositionComponent : IComponent
    {
        public Vector3 value;
    }
}
