/*
 * Defines MenuType, which keys each screen, and Menu, the base class for every screen. The manager
 * sets a menu's manager reference in Init and links menus through presentingMenu and
 * presentedMenu. It calls the WillAppear and WillDisappear hooks, then the subclass's Present when
 * pushing, then the DidAppear and DidDisappear hooks. isAnimating stays true between the Will and
 * Did hooks and blocks HandleBackButton.
 */
using UnityEngine;
using System;

namespace MenuSystem
{
	/// <summary>
	/// MenuManager stores menus by these values with Dictionary.Add, so two menus with the same
	/// type throw during registration.
	/// </summary>
	public enum MenuType
	{
		Title,
		Game,
		Settings,
		Credits,
		Analytics,
		Highscores,
		GameHighscores,
		PauseMenu,
		TrickList,
		Store,
		GameOver,
		PowerUpStore,
		ItemShop,
		LeaderboardPopup,
		NoConnectionPopup,
		GoldRushPopup,
		ChestHunt,
		ChestHuntHowToPlay,
		ChestHuntReward,
		NameChangePopup,
		RevisitPopup,
		RateUsPopup,
        GoldRushIntroPopup,
        GoldRushResultsPopup,
		Main,
		InGame,
		Pause,
		Wall,
		Barracks,
		MagicWell,
		MagicWellLock,
		ChestPopUp,
		LimitedTimeOfferPopup,
		HatSelectPopup,
		RestorePurchasesPopup,
		LanguagePopUp,
		StageCompleted,
		StagePassed,
		StageFailed,
		StageFailedChestGained,
		TryAgain,
		Share,
		TournamentInfoPopup
    }
	
	public abstract class Menu : MonoBehaviour
	{
		[SerializeField]
		MenuType _type;

		[SerializeField]
		bool _isOverlay;

		public MenuType type
		{
			get
			{
				return _type;
			}
		}

		public bool isOverlay
		{
			get
			{
				return _isOverlay;
			}
		}

		public bool isAnimating
		{
			get;
			private set;
		}

		public Menu presentingMenu
		{
			get;
			internal set;
		}

		public Menu presentedMenu
		{
			get;
			internal set;
		}

		public CanvasGroup canvasGroup
		{
			get;
			internal set;
		}

		protected IMenuManager _menuManager
		{
			get;
			private set;
		}

		float transitionDuration
		{
			get
			{
				return 0.15f;
			}
		}

		internal virtual void Init(IMenuManager menuManager)
		{
			_menuManager = menuManager;

			canvasGroup = GetComponent<CanvasGroup>();
		}

		internal virtual void OnMenuWillAppear()
		{
			isAnimating = true;

			// The fade-in runs only while presentedMenu is a non-overlay menu. Alpha starts at 0,
			// the fade begins after a 0.5-second delay and lasts 0.15 seconds, so the menu is
			// fully visible at about 0.65 seconds, with raycasts enabled at the end.
			if (canvasGroup != null && presentedMenu != null && !presentedMenu.isOverlay) {
				canvasGroup.alpha = 0;
				LeanTween.delayedCall(.5f, ()=> {
					LeanTween.value(gameObject, Fade, 0, 1, transitionDuration).setEase(LeanTweenType.easeInOutQuad).setOnComplete(()=> {
						canvasGroup.blocksRaycasts = true;
					}).setIgnoreTimeScale(true);
				}).setIgnoreTimeScale(true);
			}

			gameObject.SetActive(true);
		}

		internal virtual void OnMenuWillDisappear()
		{
			isAnimating = true;

			// When an overlay is being presented on top, this menu stays active and visible.
			if (presentedMenu != null && presentedMenu.isOverlay) {
				return;
			}
			if (canvasGroup != null) {
				canvasGroup.blocksRaycasts = false;
				// A 0.01-second fade, then the object is deactivated; raycasts are blocked first
				// so the menu cannot be clicked during it.
				LeanTween.value(gameObject, Fade, 1, 0, 0.01f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(()=> {
					gameObject.SetActive(false);
				}).setIgnoreTimeScale(true);
			} else {
				gameObject.SetActive(false);
			}
		}

		internal virtual void OnMenuDidAppear()
		{
			isAnimating = false;
		}

		internal virtual void OnMenuDidDisappear()
		{
			isAnimating = false;
		}

		internal virtual bool HandleBackButton()
		{
			// Back pops the menu unless it is mid-transition or is the root.
			if (!isAnimating && _menuManager.rootMenu != this) {
				_menuManager.Pop();
				return true;
			}
			return false;
		}

		internal virtual void OnBackButtonClicked()
		{
		}

		internal void Fade(float value)
		{
			// canvasGroup must not be null here; the callers check it before tweening.
			canvasGroup.alpha = value;
		}

		internal abstract void Present(Action onComplete);
	}
}
