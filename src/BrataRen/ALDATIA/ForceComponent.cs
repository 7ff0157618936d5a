/*
 * A 2D force and a delay. Fast-forward multiplies the force but not the delay.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Game]
    public class ForceComponent : IComponent
    {
        public Vector2 value;
        public float delay;
    }
}
