/*
 * A touch position kept in the input pool under the set state.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerSetComponent : IComponent
    {
        public Vector3 position;
    }
}
