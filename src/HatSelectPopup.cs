using System;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

// Hat choice: one button per hat; an unlocked hat tapped becomes the player's and the popup closes.
public class HatSelectPopup : PopupMenu
{
	public GameObject hatButtonPrefab;

	protected override void Start()
	{
		base.Start();
		foreach (string hatId in HatFactory.Instance.GetHats())
		{
			GameObject button = Instantiate(hatButtonPrefab, transform, false);
			button.name = hatId;
			button.GetComponent<Button>().onClick.AddListener(() => OnHatClicked(hatId));
		}
	}

	void OnHatClicked(string hatId)
	{
		if (!HatFactory.Instance.IsHatUnlocked(hatId))
		{
			GameServices.GetAudioService().PlayEffect("purchasefailed");
			return;
		}
		HatFactory.Instance.SelectHat(hatId);
		AnalyticsUtils.SendHatSelectionEvent(hatId);
		OnCloseButtonClicked();
	}
}
