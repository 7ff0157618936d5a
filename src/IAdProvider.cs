/*
 * Declares the ad service's calls: interstitials, a positionable banner, and rewarded videos that
 * run a callback on success.
 */
using System;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Advertising;

public interface IAdProvider : IService
{
	void ShowInterstitial();
	void ShowBanner();
	void HideBanner();
	void SetBannerPosition(BannerPosition position);
	bool CanShowRewardedVideo();
	void PrepareRewardedVideo();
	void ShowRewardedVideo(Action onSuccess);
}
