using System;
using BrataRen.Bounzy;
using Entitas;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

// The pause screen: the match stands still while it shows; resume, restart or go home. The power-up
// rows listen for it closing.
public class PauseMenu : Menu
{
	public static event Action OnBeforePauseMenuClosed;

	public Button resumeButton;
	public Button restartButton;
	public Button homeButton;

	GameStatus previousGameStatus;

	void Start()
	{
		resumeButton.onClick.AddListener(OnResumeButtonClicked);
		restartButton.onClick.AddListener(() => Leave(Main.GetInstance().Restart));
		homeButton.onClick.AddListener(() => Leave(() => {
			_menuManager.Pop();
			Main.GetInstance().BackToTheMenu();
		}));
	}

	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();
		Time.timeScale = 0;
		previousGameStatus = Pools.sharedInstance.game.gameStatus.value;
		Pools.sharedInstance.game.gameStatus.value = GameStatus.PAUSED;
	}

	internal override void Present(Action onComplete)
	{
		onComplete();
	}

	internal override void OnBackButtonClicked()
	{
		OnResumeButtonClicked();
	}

	void OnResumeButtonClicked()
	{
		Leave(null);
		_menuManager.Pop();
	}

	// Restart (which pops this menu itself) and home end the match; it runs on until then.
	void Leave(Action next)
	{
		if (OnBeforePauseMenuClosed != null) {
			OnBeforePauseMenuClosed();
		}
		Time.timeScale = 1;
		Pools.sharedInstance.game.gameStatus.value = previousGameStatus;
		if (next != null) {
			next();
		}
	}
}
