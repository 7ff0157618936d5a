using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Bounzy
{
	// Runs the first unfinished tutorial of its list whose trigger is set, step by step in a
	// TutorialPanel under the menus. A tutorial is active from its trigger on and running while a
	// step is shown.
	public class TutorialController
	{
		public static TutorialContext context = new TutorialContext();
		private static readonly List<string> tickets = new List<string>();

		private readonly TutorialData[] tutorials;
		private GameData game;
		// A match's tutorials are those of the stage it plays, even once the player has gone up a stage.
		private int? matchStage;
		private TutorialPanel panel;
		private float wait;
		private int step;

		public bool isRunning { get; private set; }
		public TutorialData ActiveTutorial { get; private set; }

		public TutorialController(TutorialData[] tutorials)
		{
			this.tutorials = tutorials;
		}

		public static bool HasTicket(string powerUp)
		{
			return tickets.Contains(powerUp);
		}

		public static void RemoveTicket(string powerUp)
		{
			tickets.Remove(powerUp);
		}

		public void InitializeGameStartTutorials(GameData game)
		{
			this.game = game;
			matchStage = game.player.stageLevel;
			context.AddTrigger("game_start");
		}

		public void InitializeMainMenuTutorials(GameData game)
		{
			this.game = game;
		}

		public void Update(float deltaTime)
		{
			if (ActiveTutorial == null)
			{
				ActiveTutorial = Array.Find(tutorials, t => !t.isCompleted && context.HasTrigger(t.trigger) && (t.stage == 0 || t.stage == (matchStage ?? game.player.stageLevel)));
				if (ActiveTutorial == null)
				{
					return;
				}
				step = 0;
				wait = ActiveTutorial.delay;
				if (!string.IsNullOrEmpty(ActiveTutorial.ticket))
				{
					tickets.Add(ActiveTutorial.ticket);
				}
			}
			if (!isRunning && (wait -= deltaTime) <= 0)
			{
				ShowStep();
			}
		}

		public void Disable()
		{
			context.RemoveTrigger("game_start");
			Close();
		}

		private void ShowStep()
		{
			isRunning = true;
			if (panel == null)
			{
				panel = new GameObject("TutorialPanel").AddComponent<TutorialPanel>();
				panel.transform.SetParent(Main.GetInstance().menuManager.transform, false);
			}
			panel.Show(ActiveTutorial.steps[step], NextStep);
			AnalyticsUtils.SendTutorialEvent(step, ActiveTutorial.id);
		}

		private void NextStep()
		{
			if (++step < ActiveTutorial.steps.Length)
			{
				ShowStep();
				return;
			}
			ActiveTutorial.isCompleted = true;
			PlayerUtils.Save();
			Close();
		}

		private void Close()
		{
			ActiveTutorial = null;
			isRunning = false;
			if (panel != null)
			{
				UnityEngine.Object.Destroy(panel.gameObject);
				panel = null;
			}
		}
	}
}
