/*
 * The touch position at release, held by an entity of the input pool.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerUpComponent : IComponent
    {
        public Vector3 position;
    }
}
