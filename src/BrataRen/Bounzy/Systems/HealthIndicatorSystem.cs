using System.Collections.Generic;
using BrataRen.DataBinding.Core;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // Shows a health as it is set: an enemy's text and bar, and the wall's bar in the HUD.
    public class HealthIndicatorSystem : IMultiReactiveSystem
    {
        public TriggerOnEvent[] triggers
        {
            get
            {
                return new[]
                {
                    Matcher.AllOf(GameMatcher.Health, GameMatcher.View).OnEntityAdded(),
                    Matcher.AllOf(GameMatcher.Health, GameMatcher.Commander).OnEntityAdded()
                };
            }
        }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                if (e.isCommander)
                {
                    ContextManager.Inst["ui"].SetValue("commander.healthPercentage",
                        (float)e.health.value / PlayerUtils.GetGame().player.commander.wall.health);
                }
                else if (e.hasEnemy)
                {
                    EnemyViewController view = (EnemyViewController)e.view.controller;
                    view.healthText.text = e.health.value.ToString();
                    // The bar fills from its left end, by its width.
                    view.healthBarFill.transform.localScale = new Vector3((float)e.health.value / e.enemy.data.health, 1f, 1f);
                }
            }
        }
    }
}
