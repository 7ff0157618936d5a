using System;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine.UI;

// A screen that its close button and the back button pop.
public abstract class PopupMenu : Menu
{
	public Button CloseButton;

	protected virtual void Start()
	{
		CloseButton.onClick.AddListener(OnCloseButtonClicked);
	}

	protected void OnCloseButtonClicked()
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
