using System;
using System.Collections;
using BrataRen.DataBinding.Core;
using BrataRen.Framework.SceneAttach;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Database;
using UnityEngine;

namespace BrataRen.Bounzy
{
	// The chest timer: the player's first chest unlocks Constants.CHEST_DURATION seconds after its
	// unlocking starts. The start is kept in the DB, so the time runs on while the app is closed.
	public class ChestService : IService
	{
		// A new countdown or a kill makes the running one stop at its next tick.
		private int countdownId;

		public void CheckChestState()
		{
			KillCoroutine();
			IPersistencyService db = GameServices.GetDB();
			bool hasChest = PlayerUtils.GetChestCount() > 0;
			UiUtils.UpdateNoChestContainerContext(!hasChest);
			if (!hasChest)
			{
				db.SetBool(Constants.HAS_ACTIVE_CHEST_KEY, false);
				return;
			}
			if (!db.GetBool(Constants.HAS_ACTIVE_CHEST_KEY, false))
			{
				db.SetBool(Constants.HAS_ACTIVE_CHEST_KEY, true);
				db.SetString(Constants.CHEST_UNLOCK_START_KEY, GameServices.GetServerTime().GetTimestamp().ToString());
			}
			SceneAttachment.AttachCoroutine(Countdown(countdownId));
		}

		public void KillCoroutine()
		{
			countdownId++;
		}

		// Takes the chest whose time is up, if there is one; the next chest's time starts at the next check.
		public bool ClaimUnlockedChest()
		{
			IPersistencyService db = GameServices.GetDB();
			if (!db.GetBool(Constants.HAS_ACTIVE_CHEST_KEY, false) || TimeLeft() > 0)
			{
				return false;
			}
			db.SetBool(Constants.HAS_ACTIVE_CHEST_KEY, false);
			return true;
		}

		private long TimeLeft()
		{
			long end = long.Parse(GameServices.GetDB().GetString(Constants.CHEST_UNLOCK_START_KEY, "0")) + Constants.CHEST_DURATION;
			return Math.Max(0, end - GameServices.GetServerTime().GetTimestamp());
		}

		private IEnumerator Countdown(int id)
		{
			BrataRen.DataBinding.Core.Context ui = ContextManager.Inst["ui"];
			while (id == countdownId)
			{
				long left = TimeLeft();
				ui.SetValue("chest.timeLeft", UiUtils.TimeText(left));
				ui.SetValue("chest.unlocked", left == 0);
				if (left == 0)
				{
					yield break;
				}
				yield return new WaitForSecondsRealtime(1f);
			}
		}
	}
}
