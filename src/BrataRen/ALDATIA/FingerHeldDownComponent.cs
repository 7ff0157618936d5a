/*
 * A touch position, held while the finger stays down, in the input pool.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerHeldDownComponent : IComponent
    {
        public Vector3 position;
    }
}
