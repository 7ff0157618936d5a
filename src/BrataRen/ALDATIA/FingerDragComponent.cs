/*
 * A drag's touch position, held by an entity of the input pool.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerDragComponent : IComponent
    {
        public Vector3 position;
    }
}
