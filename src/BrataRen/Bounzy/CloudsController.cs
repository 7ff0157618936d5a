using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
	// The clouds that hide a screen change: they close over the screen, then open again.
	public class CloudsController : MonoBehaviour
	{
		public static CloudsController instance;

		private void Awake()
		{
			instance = this;
		}

		// Unscaled time, so the clouds still move while the game is paused.
		public void StartAnimateCloudsIn(float duration, Action onComplete)
		{
			LeanTween.alpha(gameObject, 1f, duration).setIgnoreTimeScale(true).setOnComplete(onComplete);
		}

		public void StartAnimateCloudsOut(float duration, Action onComplete)
		{
			LeanTween.alpha(gameObject, 0f, duration).setIgnoreTimeScale(true).setOnComplete(onComplete);
		}
	}
}
