using System;
using BrataRen.Bounzy;
using MenuSystem;
using UnityEngine.UI;

// The About screen: the credits, closed by its button or back.
public class CreditsMenu : Menu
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
