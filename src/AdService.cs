// Stand-in for the game's ad SDK: interstitials and banners only log, and not for a player who bought remove-ads; a rewarded video plays at once and counts as watched.
using System;
using UnityEngine;
using BrataRen.Framework.Services.Advertising;
using BrataRen.Bounzy;

public class AdService : IAdProvider
{
	private BannerPosition bannerPosition;
	private bool isBannerShown;

	public void ShowInterstitial()
	{
		if (PlayerUtils.HasRemoveAds())
		{
			return;
		}
		Debug.Log("[AdService] Interstitial shown");
	}

	public void ShowBanner()
	{
		if (!isBannerShown && !PlayerUtils.HasRemoveAds())
		{
			isBannerShown = true;
			Debug.Log("[AdService] Banner shown at " + bannerPosition);
		}
	}

	public void HideBanner()
	{
		if (isBannerShown)
		{
			isBannerShown = false;
			Debug.Log("[AdService] Banner hidden");
		}
	}

	public void SetBannerPosition(BannerPosition position)
	{
		bannerPosition = position;
	}

	public bool CanShowRewardedVideo()
	{
		return true;
	}

	public void PrepareRewardedVideo()
	{
		Debug.Log("[AdService] Rewarded video ready");
	}

	public void ShowRewardedVideo(Action onSuccess)
	{
		Debug.Log("[AdService] Rewarded video watched");
		onSuccess();
	}
}
