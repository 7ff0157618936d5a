using System;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

// The magic well: its own upgrade, and one button per hero that levels the hero up (a hero can go
// up to the well's level).
public class MagicWellMenu : PopupMenu
{
	public Button UpgradeButton;
	// A hero's upgrade button.
	public GameObject heroButtonPrefab;

	protected override void Start()
	{
		base.Start();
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

	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		PlayerUtils.UpdateContext();
	}
}
