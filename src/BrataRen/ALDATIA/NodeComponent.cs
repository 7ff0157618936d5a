/*
 * A grid position. AdvanceWaveSystem adds an enemy's speed to its y.
 */
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class NodeComponent : IComponent
    {
        public Vector2 origin;
    }
}
