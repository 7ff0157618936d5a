using System;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

// The magic well: its own upgrade, and one button per hero that levels the hero up (a hero can go
// up to the well's level).
public class MagicWellMenu : Menu
{
	public Button CloseButton;
	public Button UpgradeButton;
	// A hero's upgrade button.
	public GameObject heroButtonPrefab;

	void Start()
	{
		CloseButton.onClick.AddListener(OnCloseButtonClicked);
		UpgradeButton.onClick.AddListener(() => PlayResult(PlayerUtils.UpgradeMagicWell()));
		foreach (HeroUnitData hero in PlayerUtils.GetGame().heroUnits)
		{
			HeroType type = hero.heroType;
			GameObject button = Instantiate(heroButtonPrefab, transform, false);
			button.name = hero.id;
			button.GetComponent<Button>().onClick.AddListener(() => PlayResult(HeroUnitUtils.UpgradeHeroUnit(type)));
		}
	}

	void PlayResult(bool success)
	{
		GameServices.GetAudioService().PlayEffect(success ? "purchasesuccessful" : "purchasefailed");
	}

	void OnCloseButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap");
		_menuManager.Pop();
	}

	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		PlayerUtils.UpdateContext();
	}

	internal override void Present(Action onComplete)
	{
		onComplete();
	}

	internal override void OnBackButtonClicked()
	{
		OnCloseButtonClicked();
	}
}
