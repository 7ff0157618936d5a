/*
 * A swipe's touch position, held by an entity of the input pool.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerSwipeComponent : IComponent
    {
        public Vector3 position;
    }
}
