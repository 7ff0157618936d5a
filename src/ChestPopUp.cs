using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine.UI;

// The treasury: the player's chests and the unlock timer of the first one, both shown through the
// "ui" context (player.chests, chest.timeLeft, chest.none), which UiUtils and ChestService fill.
public class ChestPopUp : PopupMenu
{
	public Button OpenButton;

	protected override void Start()
	{
		base.Start();
		OpenButton.onClick.AddListener(OnOpenButtonClicked);
	}

	// An unlocked chest opens on the chest screen, as a won stage's chest does.
	void OnOpenButtonClicked()
	{
		if (GameServices.GetChestService().ClaimUnlockedChest()) {
			_menuManager.PresentMenu(MenuType.StageCompleted);
		}
	}

	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		UiUtils.UpdateContext();
		GameServices.GetChestService().CheckChestState();
	}
}
