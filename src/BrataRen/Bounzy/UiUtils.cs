/*
 * Each method writes under a dotted key of the shared "ui" context, reading fresh values from
 * PlayerUtils, StageUtils or GameServices at the moment of the call. Nothing here watches those
 * sources, so the matching method has to be called again whenever a value changes. The only state
 * kept is the flag code. The End Attack status goes out as two events rather than as a context
 * value.
 */
using System;
using BrataRen.DataBinding.Core;
using UnityEngine;

namespace BrataRen.Bounzy
{
	// Puts what the screens show into the "ui" data-binding context, and tells the HUD when the
	// End Attack button is due.
	public static class UiUtils
	{
		/// <summary>
		/// UpdateEndAttackStatus raises these with no arguments: the first for true, the second for
		/// false.
		/// </summary>
		public static event Action OnOpenAttackContainerStatus;
		public static event Action OnCloseAttackContainerStatus;

		private static string flag = "_";

		/// <summary>
		/// Looked up in ContextManager on every access rather than held, so each setter writes to
		/// whatever context is registered as "ui" at that moment.
		/// </summary>
		private static BrataRen.DataBinding.Core.Context ui
		{
			get { return ContextManager.Inst["ui"]; }
		}

		public static void UpdateContext()
		{
			PlayerUtils.UpdateContext();
			// PlayerUtils refreshes its own context values first, then the chest count is set
			// here.
			ui.SetValue("player.chests", PlayerUtils.GetChestCount());
		}

		public static void UpdateStarCount()
		{
			ui.SetValue("player.stars", PlayerUtils.GetStars());
		}

		public static void UpdateGrids(bool value)
		{
			ui.SetValue("grids", value);
		}

		public static void UpdateBackgrounds(bool value)
		{
			ui.SetValue("backgrounds", value);
		}

		public static void UpdateChestStatus(bool value)
		{
			ui.SetValue("chestStatus", value);
		}

		public static void ToggleLiveEventBackground(bool value)
		{
			ui.SetValue("liveEvent.background", value);
		}

		public static void UpdateLiveEventCountingDown(bool value)
		{
			ui.SetValue("liveEvent.countingDown", value);
		}

		public static void UpdateEndAttackStatus(bool show)
		{
			// With no subscribers the chosen event is null, hence the check before invoking it.
			Action status = show ? OnOpenAttackContainerStatus : OnCloseAttackContainerStatus;
			if (status != null)
			{
				status();
			}
		}

		public static void EnablePowerUpButtons()
		{
			ui.SetValue("powerUps.enabled", true);
		}

		public static void DisablePowerUpButtons()
		{
			ui.SetValue("powerUps.enabled", false);
		}

		public static void UpdatePowerUpHighlightStatus(bool value)
		{
			ui.SetValue("powerUps.highlight", value);
		}

		public static void UpdateUseablePowerUpCounts()
		{
			ui.SetValue("powerUps.meteorCount", StageUtils.GetUseableMeteorCount());
			ui.SetValue("powerUps.lightningCount", StageUtils.GetUseableLightningCount());
		}

		public static void UpdatePowerUpsDamage()
		{
			ui.SetValue("powerUps.meteorDamage", StageUtils.GetMeteorStrikeDamage());
			ui.SetValue("powerUps.lightningDamage", StageUtils.GetLightningStrikeDamage());
		}

		public static void UpdateRewardedStatus(bool value)
		{
			ui.SetValue("rewardedStatus", value);
		}

		public static void UpdateSkipRV(bool value)
		{
			ui.SetValue("skipRV", value);
		}

		public static void UpdateChestOpenPopupContext(int soft, int hard, int tp)
		{
			ui.SetValue("chestOpen.gold", soft);
			ui.SetValue("chestOpen.diamonds", hard);
			ui.SetValue("chestOpen.trophies", tp);
			// Every update turns animate on; CancelChestOpenPopupAnimation is the only method here
			// that turns it off.
			ui.SetValue("chestOpen.animate", true);
		}

		public static void CancelChestOpenPopupAnimation()
		{
			ui.SetValue("chestOpen.animate", false);
		}

		public static void UpdateNoChestContainerContext(bool value)
		{
			ui.SetValue("chest.none", value);
		}

		public static void UpdateRestorePurchasesPopup(string status)
		{
			ui.SetValue("restorePurchases.status", status);
		}

		public static void UpdateLimitedTimeOfferTimeText()
		{
			OfferStatus offer = GameServices.GetOffers().GetOfferStatus(OfferProvider.OFFER_STARTER_PACK, false);
			// Seconds left until the starter pack ends, by server time, clamped at zero so an
			// expired offer shows 00:00:00.
			long left = Math.Max(0, offer.endTime - GameServices.GetServerTime().GetTimestamp());
			ui.SetValue("limitedTimeOffer.time", TimeText(left));
		}

		// A countdown as the screens show it, hh:mm:ss.
		public static string TimeText(long seconds)
		{
			// Hours do not wrap at 24: 3725 gives 01:02:05 and 90000 gives 25:00:00.
			return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
		}

		public static void UpdateLimitedTimeOfferPriceText(string priceText)
		{
			ui.SetValue("limitedTimeOffer.price", priceText);
		}

		public static void UpdateLimitedTimeOfferRewardText(int diamonds, int gold)
		{
			ui.SetValue("limitedTimeOffer.diamonds", diamonds);
			ui.SetValue("limitedTimeOffer.gold", gold);
		}

		public static void UpdateTournament()
		{
			UpdateTournamentName();
			UpdateStarCount();
			ui.SetValue("tournament.badge", PlayerUtils.GetGame().player.currentTournamentBadge);
		}

		public static void UpdateTournamentName()
		{
			ui.SetValue("tournament.playerName", PlayerUtils.GetGame().player.tournamentPlayerName);
		}

		// "_" is the flag of no known country.
		public static void UpdateFlag(string countryCode)
		{
			flag = countryCode;
			ui.SetValue("tournament.flag", GetFlag());
		}

		public static Sprite GetFlag()
		{
			// Loads the sprite named by the stored code from the Resources Flags folder on each
			// call.
			return Resources.Load<Sprite>("Flags/" + flag);
		}
	}
}
