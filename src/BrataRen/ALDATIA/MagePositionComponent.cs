/*
 * The single mage position in the Common pool, with a duration kept alongside it.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Common]
    [SingleEntity]
    public class MagePositionComponent : IComponent
    {
        public Vector3 position;
        public float duration;
    }
}
