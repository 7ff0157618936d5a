using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // A unit brought down (End Attack, the automatic end, or back by itself) is out of play: it
    // stops colliding, a launch still pending is dropped, and it goes on at the given velocity.
    public class BringDownBallsSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return Matcher.AllOf(GameMatcher.BringDownBalls, GameMatcher.View).OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                if (e.hasForce)
                {
                    e.RemoveForce();
                }
                e.view.controller.GetComponent<CircleCollider2D>().enabled = false;
                e.view.controller.GetComponent<Rigidbody2D>().velocity = e.bringDownBalls.value;
            }
        }
    }
}
