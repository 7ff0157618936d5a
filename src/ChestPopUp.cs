using System;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine.UI;

// The treasury: the player's chests and the unlock timer of the first one, both shown through the
// "ui" context (player.chests, chest.timeLeft, chest.none), which UiUtils and ChestService fill.
public class ChestPopUp : Menu
{
	public Button CloseButton;

	void Start()
	{
		CloseButton.onClick.AddListener(OnCloseButtonClicked);
	}

	void OnCloseButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap");
		_menuManager.Pop();
	}

	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		UiUtils.UpdateContext();
		GameServices.GetChestService().CheckChestState();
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
