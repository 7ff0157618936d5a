/*
 * A touch position kept in the input pool under the held-up state.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerHeldUpComponent : IComponent
    {
        public Vector3 position;
    }
}
