using UnityEngine;

namespace BrataRen.Bounzy
{
	// The in-game power-up container; closes the tooltips of its rows.
	public class PowerUpManager : MonoBehaviour
	{
		public static PowerUpManager instance;

		private void Awake()
		{
			instance = this;
		}

		public void CloseTooltips()
		{
			foreach (OptimizedPowerUpRow row in GetComponentsInChildren<OptimizedPowerUpRow>())
			{
				row.CloseToolTip();
			}
		}

		// Without the closing animation, for when the HUD goes away.
		public void ForceCloseToolTips()
		{
			foreach (OptimizedPowerUpRow row in GetComponentsInChildren<OptimizedPowerUpRow>())
			{
				row.CloseToolTip(0f);
			}
		}
	}
}
