/*
 * Holds the single aimed point; IndicatorMoveSystem places the touch indicator there.
 */
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Game]
    [SingleEntity]
    public class AimComponent : IComponent
    {
        public Vector3 value;
    }
}
