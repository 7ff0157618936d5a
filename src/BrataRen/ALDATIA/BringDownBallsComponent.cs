/*
 * Marks a unit as being brought down. AutomaticEndAttackSystem adds it with Vector2.zero, and
 * fast-forward skips units that have it.
 */
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class BringDownBallsComponent : IComponent
    {
        public Vector2 value;
    }
}
