/*
 * A touch position in the input pool; adding it triggers AttackFastForwardSystem.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerDownComponent : IComponent
    {
        public Vector3 position;
    }
}
