using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // A ghost enemy's art turns half transparent while it is a ghost (balls pass through it then,
    // EnemyViewController.SetGhostMode), and solid again when it is not.
    public class EnemyColorSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger { get { return Matcher.AllOf(GameMatcher.Enemy, GameMatcher.View, GameMatcher.Ghost).OnEntityAdded(); } }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                EnemyViewController view = (EnemyViewController)e.view.controller;
                view.SetGhostMode(e.ghost.isActive);
                foreach (SpriteRenderer sprite in view.visualContainer.GetComponentsInChildren<SpriteRenderer>())
                {
                    sprite.color = new Color(1f, 1f, 1f, e.ghost.isActive ? 0.5f : 1f);
                }
            }
        }
    }
}
