using BrataRen.Bounzy;

// The treasury: the player's chests and the unlock timer of the first one, both shown through the
// "ui" context (player.chests, chest.timeLeft, chest.none), which UiUtils and ChestService fill.
public class ChestPopUp : PopupMenu
{
	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		UiUtils.UpdateContext();
		GameServices.GetChestService().CheckChestState();
	}
}
