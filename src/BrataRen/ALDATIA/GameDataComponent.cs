/*
 * A Vector3 value held by an entity of the game pool.
 */
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class GameDataComponent : IComponent
    {
        public Vector3 value;
    }
}
