/*
 * One row of the in-game power-up bar, picked by powerUpIdInt; in the switches, 0 is the meteor
 * strike and 1 the lightning strike. The row shows its price and icon from PowerUpFactory, and
 * shows its info button only once the player's stage reaches the unlock stage. Buying with hard
 * currency or a tutorial ticket, or watching a rewarded video, creates a meteor or lightning
 * entity, lowers the usable count and refreshes all power-up counts. Info taps slide a tooltip
 * open, which makes the parent PowerUpManager close the other rows' tooltips, and closing the
 * pause menu retracts it.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Entitas;
using BrataRen.ALDATIA;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Bridge;
using MenuSystem;

public class OptimizedPowerUpRow : MonoBehaviour
{

	public TextMeshProUGUI cost;

	public Image icon;
	public Button buy, openToolTip, WatchRewardedButton;

	public RectTransform toolTipContainer;

	public bool isToolTipOn;

	public GameObject highLightObject;

	private bool DestroyEntity;

	public int powerUpIdInt;
	private float lastClick = 0;
	/// <summary>
	/// Tutorial ids during which the info button still works. Any other running tutorial with an
	/// active step blocks it.
	/// </summary>
	private string[] powerupTutorials = new string[]
	{
		"SpellSystemIntroduction",
		"SpellSystemIntroduction2",
		"MeteorStrikeIntroduction",
		"MeteorStrikeIntroduction2",
		"LightningStrikeIntroduction",
		"LightningStrikeIntroduction2",
		"MeteorBarrageReminder",
		"LightningStrikeReminder"
	};

	private PowerUpManager powerUpManager;

	void Start()
	{
		buy.onClick.AddListener(Buy);
		openToolTip.onClick.AddListener (OnPowerUpClicked);
		WatchRewardedButton.onClick.AddListener (onWatchRewardedButtonClicked);
		PlayerUtils.OnStageLevelUp += OnStageLevelUp;
		PauseMenu.OnBeforePauseMenuClosed += OnBeforePauseMenuClosed;
		powerUpManager = GetComponentInParent <PowerUpManager> ();
	}

	void OnEnable ()
	{
		// Refreshes price, icon and info-button visibility every time the row is enabled, so
		// changes made while it was hidden show up.
		UpdateUI (PowerUpFactory.Instance.GetMaxPowerUpSize () - powerUpIdInt - 1);
	}

	void OnDestroy()
	{
		buy.onClick.RemoveAllListeners();
		PlayerUtils.OnStageLevelUp -= OnStageLevelUp;
		PauseMenu.OnBeforePauseMenuClosed -= OnBeforePauseMenuClosed;
	}

	void OnPowerUpClicked()
	{
		if (GameController.tutorialController.isRunning && GameController.tutorialController.ActiveTutorial != null && !powerupTutorials.Contains (GameController.tutorialController.ActiveTutorial.id))
			return;
		// The tooltip toggles only while the game waits for input, except on the lightning row (id
		// 1), which toggles in any state. Analytics are sent only while waiting for input.
		if (Pools.sharedInstance.game.gameStatus.value == GameStatus.WAITING_INPUT || powerUpIdInt == 1)
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			ToggleSettings (!isToolTipOn);
		}
		if (Pools.sharedInstance.game.gameStatus.value == GameStatus.WAITING_INPUT) 
		{
			switch (powerUpIdInt) {
			case 0:
				AnalyticsUtils.SendUIEvent ("meteor", "ingame_menu");
				break;
			case 1:
				AnalyticsUtils.SendUIEvent ("lightning", "ingame_menu");
				break;
			}
		}
	}

	public void onWatchRewardedButtonClicked ()
	{
		// Acts only while the game waits for input and at least one enemy exists. Otherwise the
		// tap does nothing.
		if (Pools.sharedInstance.game.hasGameStatus && Pools.sharedInstance.game.gameStatus.value.Equals (GameStatus.WAITING_INPUT) && Pools.sharedInstance.game.GetGroup (GameMatcher.Enemy).count > 0) {
			UiUtils.DisablePowerUpButtons ();
			UpdateUI (PowerUpFactory.Instance.GetMaxPowerUpSize () - powerUpIdInt - 1);
			// These steps run before the ad check, so they happen even when no video is available.
			StageUtils.UsePowerUp (PowerUpFactory.Instance.GetPowerUpId (powerUpIdInt));

			if (GameServices.GetAdManager().CanShowRewardedVideo())
			{
				Debug.Log("Show bro");
				switch (powerUpIdInt) {
				case 0:
					AnalyticsUtils.SendUIEvent ("meteor_rewarded", "ingame_menu");
					break;
				case 1:
					AnalyticsUtils.SendUIEvent ("lightning_rewarded", "ingame_menu");
					break;
				}
				ToggleSettings (false);

				// Here the power-up entity is created only inside the callback handed to the ad
				// manager.
				GameServices.GetAdManager().ShowRewardedVideo(()=>{
					AnalyticsUtils.SendUIEvent ("rewarded", "ingame_menu");
					GameServices.GetAudioService().PlayEffect("uitap");
					switch (powerUpIdInt) {
					case 0:
						Pools.sharedInstance.game.CreateEntity ().IsMeteorStrikePowerUp (true);
						ReduceMeteor ();
						break;
					case 1:
						Pools.sharedInstance.game.CreateEntity ().IsLightningStrikePowerUp (true);
						ReduceLightning ();
						break;
					}
					UiUtils.UpdateUseablePowerUpCounts ();
				});
			}
			else
			{
				Debug.Log("no video available");
			}
		}
	}

	/// <summary>
	/// Asks PowerUpManager to close the tooltips only when this row's tooltip is closed, that is,
	/// when opening. It then tweens the left offset over 0.2 seconds; opening goes from 30 to -230,
	/// and closing goes back from -230 to 30.
	/// </summary>
	public void ToggleSettings(bool value)
	{
		if (!isToolTipOn)
		{
			powerUpManager.CloseTooltips();
		}
		isToolTipOn = value;
		LeanTween.value(gameObject, ResizeToolTip, isToolTipOn ? 30f : -230f, isToolTipOn ? -230f : 30f, 0.2f);
	}

	/// <summary>
	/// Snaps the tooltip closed without a tween by setting the left offset straight to the closed
	/// value of 30.
	/// </summary>
	public void CloseToolTip()
	{
		isToolTipOn = false;
		toolTipContainer.offsetMin = new Vector2 (30, toolTipContainer.offsetMin.y);
	}

	private void ResizeToolTip(float value)
	{
		toolTipContainer.offsetMin = new Vector2 (value, toolTipContainer.offsetMin.y);
	}

	private void UpdateUI(int index)
	{
		if (PowerUpFactory.Instance.GetPowerUpUnlockStage (powerUpIdInt) <= PlayerUtils.GetGame ().player.stageLevel) {
			openToolTip.gameObject.SetActive (true);
		} else {
			openToolTip.gameObject.SetActive (false);
		}

		cost.text = PowerUpFactory.Instance.GetPowerUpPrice (powerUpIdInt).ToString();
		Sprite newIcon = PowerUpFactory.Instance.GetPowerUpVisual(powerUpIdInt);
		// When there is no visual, the old sprite stays but the icon becomes fully transparent.
		if (newIcon == null)
		{
			icon.color = new Color(1f, 1f, 1f, 0f);
		}
		else
		{
			icon.color = new Color(1f, 1f, 1f, 1f);
			icon.sprite = newIcon;
		}
	}

	public void Buy()
	{
		// Taps that come within Constants.BUTTON_TIMEOUT seconds of the last accepted tap are
		// ignored. For example, with a timeout of 0.5, a tap at 10.3 after one at 10.0 is dropped.
		if (lastClick > Time.time - Constants.BUTTON_TIMEOUT)
		{
			return;
		}

		// The time is recorded before the affordability check, so a tap that only opens the store
		// also starts the debounce.
		lastClick = Time.time;

		// A tutorial ticket buys regardless of balance. With neither enough currency nor a ticket,
		// the store opens instead, in any game state.
		if (PlayerUtils.GetGame().player.hardCurrency >= PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt) || TutorialController.ticket)
		{
			// With enough currency but no waiting-for-input state or no enemies, nothing happens
			// and nothing is spent.
			if (Pools.sharedInstance.game.hasGameStatus && Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.WAITING_INPUT) && Pools.sharedInstance.game.GetGroup(GameMatcher.Enemy).count > 0)
			{
				// A ticket is used up in place of currency, so the next purchase pays normally. No
				// spend analytics are sent for a ticket purchase.
				if (!TutorialController.ticket) {
					PlayerUtils.SpendCurency (PowerUpFactory.Instance.GetPowerUpPrice (powerUpIdInt), Currency.Hard);
					AnalyticsUtils.SendEconSpendEvent ("powerup", PowerUpFactory.Instance.GetPowerUpId (powerUpIdInt), 0, Currency.Hard, PowerUpFactory.Instance.GetPowerUpPrice (powerUpIdInt));
				} else {
					TutorialController.ticket = false;

				}

                UpdateUI(PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1);
				StageUtils.UsePowerUp(PowerUpFactory.Instance.GetPowerUpId(powerUpIdInt));
				ToggleSettings(false);

				switch (powerUpIdInt) {
				case 0:
					Pools.sharedInstance.game.CreateEntity ().IsMeteorStrikePowerUp (true);
					ReduceMeteor ();
					break;
				case 1:
					Pools.sharedInstance.game.CreateEntity ().IsLightningStrikePowerUp (true);
					ReduceLightning ();
					break;
				}

				UiUtils.UpdateUseablePowerUpCounts();
			}
		}
		else
		{
			Main.GetInstance().menuManager.PresentMenu(MenuType.Store);
			AnalyticsUtils.SendUIEvent ("upgrade_store", "ingame_menu");
		}
	}

	public void OnBeforePauseMenuClosed()
	{
		if (isToolTipOn)
		{
			ToggleSettings(false);
		}
	}

	public void OnStageLevelUp()
	{
		UpdateUI(PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1);
	}

	/// <summary>
	/// The power-up buttons are disabled around the count decrement and enabled again right after.
	/// </summary>
	private void ReduceLightning()
	{
		UiUtils.DisablePowerUpButtons ();
		StageUtils.ReduceUseableLightning ();
		UiUtils.EnablePowerUpButtons ();
	}

	private void ReduceMeteor()
	{
		UiUtils.DisablePowerUpButtons ();
		StageUtils.ReduceUseableMeteor ();
		UiUtils.EnablePowerUpButtons ();
	}
}
