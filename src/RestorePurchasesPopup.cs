using System;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine.UI;

// Restore purchases: MainMenu presents it and starts the restore; the outcome shows through the
// "ui" context (restorePurchases.status: empty while it runs, then "success" or "fail"), which UiUtils fills.
public class RestorePurchasesPopup : Menu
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

	internal override void Present(Action onComplete)
	{
		onComplete();
	}

	internal override void OnBackButtonClicked()
	{
		OnCloseButtonClicked();
	}
}
