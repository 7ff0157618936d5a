/*
 * In-game HUD menu. It wires the pause, diamond-store and end-attack buttons, and follows game
 * state through UiUtils events and an Entitas group that fires whenever a game-status entity is
 * added. isActive and isVisible gate input: both are set once the menu has appeared and cleared as
 * it starts to disappear, so taps before or during transitions are dropped. While shown it listens
 * for the GDPR boot event, shows the banner ad, and reveals the power-up container once the
 * player's stage reaches the BoostBall unlock stage. Sending the app to the background or pressing
 * back both go through the pause path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.StoreSystem;
using Entitas;
using BrataRen.Framework.Services.DataPolicy;
using BrataRen.Framework.Core.EventSystem;

public class InGameMenu : Menu {
	
	public Button PauseButton;
	public Button DiamondButton;
	public GameObject IdleContainer;
	public Button EndAttackButton;
	public GameObject PowerUpContainer;
	public PowerUpManager powerUpManager;
	/// <summary>
	/// Set by Activate and Deactivate; only the diamond button checks it.
	/// </summary>
	private bool isActive;
	/// <summary>
	/// Gates the pause path, including calls from the back button and from the app pausing.
	/// </summary>
	private bool isVisible;

	private void Start () 
	{
		DiamondButton.onClick.AddListener(OnDiamondButtonClicked);
		PauseButton.onClick.AddListener(onPauseButtonClicked); 
		EndAttackButton.onClick.AddListener(CancelAttack);

		UiUtils.OnOpenAttackContainerStatus += OpenAttackContainer;
		UiUtils.OnCloseAttackContainerStatus += CloseAttackContainer;

		// OnEntityAdded fires each time a GameStatus entity joins the group, which is how status
		// changes reach OnGameStatusChange; OnDestroy removes the handler.
		Pools.sharedInstance.game.GetGroup(GameMatcher.GameStatus).OnEntityAdded += OnGameStatusChange;
	//To know when the list of whatever you select in the matcher is changed
}

	public void Deactivate() {
		isActive = false;
	}

	public void Activate() {
		isActive = true;
	}

	
		private void OnDiamondButtonClicked()
	{
		// Ignore input while game is disabled
		if (!isActive || Pools.sharedInstance.game.gameStatus.value == GameStatus.STAGE_ENDED)
		{
			return;
		}
		// Click Sound
		GameServices.GetAudioService().PlayEffect("uitap");

		this._menuManager.PresentMenu(MenuType.Store);

		AnalyticsUtils.SendUIEvent("diamond_store", "ingame_menu");
		AnalyticsUtils.SendStoreFunnelEvent("store_open", "ingame_menu", null);
	}

	private void onPauseButtonClicked()
	{
		// Pause is refused while the menu is hidden, after the stage has ended, or at game over.
		if(!isVisible || Pools.sharedInstance.game.gameStatus.value == GameStatus.STAGE_ENDED || Pools.sharedInstance.game.gameStatus.value == GameStatus.GAME_OVER){
			return;
		}
		// Click Sound
		GameServices.GetAudioService().PlayEffect("uitap");

		AnalyticsUtils.SendUIEvent("pause", "ingame_menu");
		this._menuManager.PresentMenu(MenuType.Pause);
	}

			
	public void OpenAttackContainer()
	{
		EndAttackButton.interactable = true;
		IdleContainer.SetActive(false);
	}
	public void CloseAttackContainer(){
		EndAttackButton.interactable = false;
		IdleContainer.SetActive(true);
	}


	internal override void OnMenuWillAppear()
	{
		base.OnMenuWillAppear();

		EventDispatcher.AddEventListener("gdpr-boot-complete", GDPRServiceConsentChanged, true);
		
		powerUpManager.CloseTooltips();
		//Banner
		GameServices.GetAdManager().ShowBanner();
		
		// The container appears once the stage level is at or above the BoostBall unlock stage.
		// Example: with an unlock stage of 5, stage level 5 shows it and stage level 4 does not.
		// It is never hidden here.
		if(PowerUpFactory.Instance.GetPowerUpUnlockStage(TypeOfPowerUp.BoostBall) <= PlayerUtils.GetGame().player.stageLevel)
		{
			PowerUpContainer.gameObject.SetActive(true);
		}
	}

	private void GDPRServiceConsentChanged(string i_type, Dictionary<string, object> i_payload)
	{
		// Payloads without the consent key are ignored; with it, ACCEPT grants consent, DENY
		// revokes it, and any other status changes nothing.
		if (i_payload.ContainsKey("gdpr-boot-complete-payload-concent-status") == false)
		{
			return;
		}
		
		ConsentStatus consentStatus = (ConsentStatus)i_payload["gdpr-boot-complete-payload-concent-status"];
		if (consentStatus == ConsentStatus.ACCEPT)
		{
			Main.gdprManager.GrantConsent();
		}
		else if (consentStatus == ConsentStatus.DENY)
		{
			Main.gdprManager.RevokeConsent();
		}
	}
	

	public void CancelAttack(){
		// Acts only during PLAYER_ATTACKING; at any other time the tap does nothing.
		if(Pools.sharedInstance.game.gameStatus.value == GameStatus.PLAYER_ATTACKING)
		{
			var balls = Pools.sharedInstance.game.GetGroup(
			Matcher.AllOf(GameMatcher.View).AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit)).GetEntities();
			StageUtils.IncreaseCancelAttackUsed();
			//Rutina para quitar el ataque
			foreach(Entity b in balls)
			{
				// Entities that already have BringDownBalls are skipped, because Entitas throws
				// when a component is added twice.
				if(!b.hasBringDownBalls)
				{
					b.AddBringDownBalls(Vector2.zero);
				}
			}
			
			//Animacion del mago en IDLE
			Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
			// Fast-forward is switched off as part of the cancel.
			Pools.sharedInstance.game.enableFastForward=false;

			GameServices.GetAudioService().PlayEffect("cancelattack");
		}
	}


	internal override void OnMenuDidAppear()
	{
		base.OnMenuDidAppear();
		// Power-up buttons are enabled only if the game is already waiting for input when the menu
		// appears.
		EnablePowerUpButtonsIfWaitingInput();
		Activate();
		isVisible = true;
	}

	private void EnablePowerUpButtonsIfWaitingInput()
	{
		// hasGameStatus is checked first because the game context may not hold a status yet.
		if(Pools.sharedInstance.game.hasGameStatus && Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.WAITING_INPUT))
		{
			UiUtils.EnablePowerUpButtons();

		}
	}

	internal override void Present(System.Action onComplete)
	{
		onComplete();
	}

	internal override void OnMenuWillDisappear()
	{
		// The flags are cleared before base handling, so input is blocked from the start of the
		// transition.
		isVisible = false;
		EventDispatcher.RemoveEventListener("gdpr-boot-complete", GDPRServiceConsentChanged);
		Deactivate();
		base.OnMenuWillDisappear();
		
		powerUpManager.ForceCloseToolTips();

	}


	internal override bool HandleBackButton()
	{
		onPauseButtonClicked();
		// Back always counts as handled, even when the pause path refuses.
		return true;
	}
	/// <summary>
	/// Unsubscribes from the static UiUtils events and the group, which would otherwise keep
	/// references to this destroyed menu.
	/// </summary>
	private void OnDestroy()
	{
		PauseButton.onClick.RemoveListener(onPauseButtonClicked);
		UiUtils.OnOpenAttackContainerStatus -= OpenAttackContainer;
		UiUtils.OnCloseAttackContainerStatus -= CloseAttackContainer;
		Pools.sharedInstance.game.GetGroup(GameMatcher.GameStatus).OnEntityAdded -= OnGameStatusChange;
	}


	void OnGameStatusChange( Group group, Entity entity, int index, IComponent component ) {
		//Enable/Disable the powerup button if the gamestatus changes to the special powerup
		if(entity.gameStatus.value == GameStatus.POWERUP)
		{
			// Example: a POWERUP status disables the diamond Button component so it stops reacting
			// to clicks; any later status turns it back on.
			DiamondButton.enabled = false;
		}else
		{
			DiamondButton.enabled = true;	
		}
	}
	/// <summary>
	/// When the app is paused, the pause menu opens only if this is the active menu, no
	/// TutorialPanel sits under the parent, and the shared game context has a status. The checks in
	/// onPauseButtonClicked still apply after that.
	/// </summary>
	private void OnApplicationPause(bool isPaused) {
		if(isPaused)
		{
			//Si el menu esta activo
			//Si es joven (el tutorial no se ha sentenciado)
			if(_menuManager.activeMenu.type == MenuType.InGame && transform.parent.GetComponentInChildren<TutorialPanel>() == null)
			{
				//Salvaguarda
				if(Pools.sharedInstance != null && Pools.sharedInstance.game != null && Pools.sharedInstance.game.gameStatus != null)
				{
					//Si el juego no esta terminado
					if(!Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.GAME_OVER) || !Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.STAGE_ENDED))
					{
						//pause button pressed
						onPauseButtonClicked();
					}

				}
			}

		}
	}

	internal override void OnBackButtonClicked()
	{
		base.OnBackButtonClicked();
		// Base back handling runs first, then the same path as the pause button.
		onPauseButtonClicked();
	}
	
}
