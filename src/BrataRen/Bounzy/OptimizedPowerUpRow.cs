/*
 * Runs one row of the in-game power-up bar for index powerUpIdInt (0 meteor, 1 lightning). The row
 * shows the price and icon, toggles a scaled tooltip, and lets the player use the power-up in
 * three ways: by spending hard currency or a tutorial ticket in Buy, by skipping the rewarded
 * video, or by watching it. Each of these paths calls StageUtils.UsePowerUp, closes the tooltip,
 * creates the matching strike entity in the Entitas game pool, reduces the usable count and
 * refreshes the counts. Uses are only allowed while the game status is WAITING_INPUT and at least
 * one Enemy entity exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Entitas;
using MenuSystem;
using BrataRen.Framework.Services.AudioService;
using UnityEngine.Events;
using TMPro;
using I2.Loc;

namespace BrataRen.Bounzy
{
    public class OptimizedPowerUpRow : MonoBehaviour
    {
        public TextMeshProUGUI cost;
        public Image icon;


        public Button buy;
        public Button openToolTip;
        public Button WatchRewardedButton;
        [SerializeField]
        RectTransform toolTipContainer;
        /// <summary>
        /// This holds the target state and is set before the tween finishes, not when it finishes.
        /// </summary>
        public bool isToolTipOn;
        public GameObject highLightObject;
    
        public int powerUpIdInt;
        public string powerUp;

		/// <summary>
		/// Time of the last accepted Buy click, used to drop repeat clicks that fall within
		/// Constants.BUTTON_TIMEOUT.
		/// </summary>
		float lastClick = 0;
        /// <summary>
        /// Assigned in Start. ToggleSettings calls it, so toggling before Start would hit a null
        /// reference.
        /// </summary>
        PowerUpManager powerUpManager;
    
        /// <summary>
        /// IDs of tutorials during which the row stays usable. Any other running tutorial blocks
        /// the tooltip button.
        /// </summary>
        private string[] powerupTutorials = { "SpellSystemIntroduction", "SpellSystemIntroduction2", "MeteorStrikeIntroduction", "MeteorStrikeIntroduction2", "LightningStrikeIntroduction", "LightningStrikeIntroduction2", "MeteorBarrageReminder", "LightningStrikeReminder" };

        void Awake()
        {
            // The scale is zeroed directly because CloseToolTip returns early while isToolTipOn is
            // false, which is its default.
            toolTipContainer.localScale = Vector3.zero;
            CloseToolTip(0f);
        }

        void Start()
        {
            buy.onClick.AddListener(Buy);
            openToolTip.onClick.AddListener(OnPowerUpClicked);
            WatchRewardedButton.onClick.AddListener(onWatchRewardedButtonClicked);
            // Both subscriptions are static events, removed again in OnDestroy.
            PlayerUtils.OnStageLevelUp += OnStageLevelUp;
            PauseMenu.OnBeforePauseMenuClosed += OnBeforePauseMenuClosed;
            powerUpManager = GetComponentInParent<PowerUpManager>();
        }

        void OnEnable()
        {
            // The index is max size minus id minus one, so with a max of 2 and id 0 it is 1.
            // UpdateUI ignores it and reads powerUpIdInt instead.
            UpdateUI(PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1);
        }

        void OnDestroy()
        {
            buy.onClick.RemoveAllListeners();
            PlayerUtils.OnStageLevelUp -= OnStageLevelUp;
            PauseMenu.OnBeforePauseMenuClosed -= OnBeforePauseMenuClosed;
        }

        void OnPowerUpClicked()
        {
            // The tooltip responds only while the game is waiting for player input.
            if (Pools.sharedInstance.game.gameStatus.value != GameStatus.WAITING_INPUT)
            {
                return;
            }
            if (IsTutorialActive(GameController.tutorialController))
            {
                return;
            }
            GameServices.GetAudioService().PlayEffect("uitap");
            ToggleSettings(!isToolTipOn);
            UiUtils.UpdateSkipRV(PlayerUtils.HasSkipRV());
            string powerupName = "meteor";
            // Any id other than 1 reports as "meteor" to analytics.
            switch (powerUpIdInt)
            {
                case 0:
                    powerupName = "meteor";
                    break;
                case 1:
                    powerupName = "lightning";
                    break;
            }
            AnalyticsUtils.SendUIEvent(powerupName, "ingame_menu");
            if (PlayerUtils.HasSkipRV())
            {
                AnalyticsUtils.SendRewardedFunnelEvent(powerupName, "visible");
            }
        }
    

        private bool IsTutorialActive(TutorialController tc)
        {
            // Returns true only when a controller exists, is running and has an active tutorial
            // whose id is not in powerupTutorials. For example, with MeteorStrikeIntroduction
            // active it returns false and the row stays usable.
            return tc != null && tc.isRunning && tc.ActiveTutorial != null && !Array.Exists(powerupTutorials, x => x == tc.ActiveTutorial.id);

        }

        public void onWatchRewardedButtonClicked()
        {
            // This is the same guard Buy uses: waiting for input and at least one enemy alive.
            if (Pools.sharedInstance.game.hasGameStatus && Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.WAITING_INPUT) && Pools.sharedInstance.game.GetGroup(GameMatcher.Enemy).count > 0)
            {
                string powerUpName = "meteor";
                switch (powerUpIdInt)
                {
                    case 0:
                        powerUpName = "meteor";
                        break;
                    case 1:
                        powerUpName = "lightning";
                        break;
                }
                AnalyticsUtils.SendRewardedFunnelEvent(powerUpName, "click");
                // Buttons are disabled before the use; the Reduce helpers re-enable them after the
                // count changes, and no video re-enables them at once. The use counts once granted.
                UiUtils.DisablePowerUpButtons();
                UpdateUI(PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1);
                // The skip-RV path grants the use at once, without showing a video.
                if (PlayerUtils.HasSkipRV())
                {
                    AnalyticsUtils.SendRewardedFunnelEvent(powerUpName, "rewarded_skip");
                    StageUtils.UsePowerUp(PowerUpFactory.Instance.GetPowerUpId(powerUpIdInt));
                    ToggleSettings(false);
                    GameServices.GetAudioService().PlayEffect("uitap");
                    switch (powerUpIdInt)
                    {
                        case 0:
                            Pools.sharedInstance.game.CreateEntity().IsMeteorStrikePowerUp(true);
                            ReduceMeteor();
                            break;
                        case 1:
                            Pools.sharedInstance.game.CreateEntity().IsLightningStrikePowerUp(true);
                            ReduceLightning();
                            break;
                    }
                    UiUtils.UpdateUseablePowerUpCounts();
                }
                else if (GameServices.GetAdManager().CanShowRewardedVideo())
                {
                    // This repeats the mapping above, so powerUpName does not change here.
                    switch (powerUpIdInt)
                    {
                        case 0:
                            powerUpName = "meteor";
                            break;
                        case 1:
                            powerUpName = "lightning";
                            break;
                    }
                    AnalyticsUtils.SendUIEvent(powerUpName, "ingame_menu");
                    ToggleSettings(false);
                    // The use sequence runs only when the ad manager invokes this reward callback.
                    // The callback also sets the can_show_shiny_button flag in the DB.
                    GameServices.GetAdManager().ShowRewardedVideo(delegate () {
                        GameServices.GetDB().SetBool("can_show_shiny_button", true, true);
                        StageUtils.UsePowerUp(PowerUpFactory.Instance.GetPowerUpId(powerUpIdInt));
                        AnalyticsUtils.SendRewardedFunnelEvent(powerUpName, "success");
                        AnalyticsUtils.SendUIEvent("rewarded", "ingame_menu");
                        GameServices.GetAudioService().PlayEffect("uitap");
                        switch (powerUpIdInt)
                        {
                            case 0:
                                Pools.sharedInstance.game.CreateEntity().IsMeteorStrikePowerUp(true);
                                ReduceMeteor();
                                break;
                            case 1:
                                Pools.sharedInstance.game.CreateEntity().IsLightningStrikePowerUp(true);
                                ReduceLightning();
                                break;
                        }
                        UiUtils.UpdateUseablePowerUpCounts();
                    });
                }
                else
                {
                    Debug.Log("no video available");
                    AnalyticsUtils.SendRewardedFunnelEvent(powerUpName, "fail_to_fill");
                    // No use will follow, so the buttons disabled above are enabled again here.
                    UiUtils.EnablePowerUpButtons();

                }
            }
        }

        public void ToggleSettings(bool value)
        {
            // This checks the old state. If the tooltip was closed, other tooltips are closed
            // through the manager first; that also happens when it is called with false on a
            // tooltip that is already closed.
            if (!isToolTipOn)
            {
                powerUpManager.CloseTooltips();
            }
            isToolTipOn = value;
            // The child is shown before scaling so the opening animation is visible. The
            // completion reads isToolTipOn at that moment, so a later toggle decides the final
            // state.
            toolTipContainer.GetChild(0).gameObject.SetActive(true);

            // Ignoring time scale lets the tooltip animate while the game is paused.
            LeanTween.scale(toolTipContainer, isToolTipOn ? Vector3.one : Vector3.zero, 0.2f).setOnComplete(
                        () => {
                            toolTipContainer.GetChild(0).gameObject.SetActive(isToolTipOn);
                        }).setIgnoreTimeScale(true).setEaseInOutBounce();
        }
    
        public void CloseToolTip(float time = 0.2f)
        {
            // A tooltip that is already closed is not tweened again.
            if (!isToolTipOn)
            {
                return;
            }
            isToolTipOn = false;

            LeanTween.scale(toolTipContainer, Vector3.zero, time).setOnComplete(
                () => {
                    toolTipContainer.GetChild(0).gameObject.SetActive(isToolTipOn);
                }).setIgnoreTimeScale(true).setEaseInOutBounce();
        }

       private void UpdateUI(int index)
       {
            // The tooltip button appears only once the stage level reaches the unlock stage. With
            // unlock stage 5 and player level 4 it stays hidden.
            if (PowerUpFactory.Instance.GetPowerUpUnlockStage(powerUpIdInt) <= PlayerUtils.GetGame().player.stageLevel)
            {
                this.openToolTip.gameObject.SetActive(true);
            }
            else
            {
                this.openToolTip.gameObject.SetActive(false);
            }
                cost.text = PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt).ToString();
           Sprite sprite = PowerUpFactory.Instance.GetPowerUpVisual(powerUpIdInt);

           // With no sprite, alpha 0 keeps the image invisible instead of showing a blank white
           // box.
           if (sprite == null)
           {
               icon.color = new Color(1, 1, 1, 0);
           }
           else
           {
               icon.color = new Color(1, 1, 1, 1);
               icon.sprite = sprite;
           }
        }

        public void Buy()
        {
			// Debounce: with a timeout of 0.5 and a last click at 10.0, a click at 10.3 is dropped
			// because 10.0 > 9.8. lastClick is updated even if the purchase then fails.
			if(lastClick>Time.time-Constants.BUTTON_TIMEOUT){
				return;
			}
			lastClick = Time.time;
			// If the player can afford it or holds a ticket but the game is not waiting for input,
			// nothing happens and the store does not open.
			if (PlayerUtils.GetGame().player.hardCurrency >= PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt) || TutorialController.HasTicket(powerUp))
            {
                if (Pools.sharedInstance.game.hasGameStatus && Pools.sharedInstance.game.gameStatus.value.Equals(GameStatus.WAITING_INPUT) && Pools.sharedInstance.game.GetGroup(GameMatcher.Enemy).count > 0)
                {
				    // A held ticket takes priority and is spent instead of currency, even when the
				    // player could afford the price.
				    if(!TutorialController.HasTicket(powerUp)){
				    	PlayerUtils.SpendCurency(PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt) , Currency.Hard);
				    	AnalyticsUtils.SendEconSpendEvent("powerup", PowerUpFactory.Instance.GetPowerUpId(powerUpIdInt), 0, Currency.Hard, PowerUpFactory.Instance.GetPowerUpPrice(powerUpIdInt));
                    }
                    else
                    {
                        TutorialController.RemoveTicket(powerUp);
                    }
                    

                    UpdateUI(PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1);

                    StageUtils.UsePowerUp(PowerUpFactory.Instance.GetPowerUpId(powerUpIdInt));

                    ToggleSettings(false);
                    switch (powerUpIdInt)
                    {
                        case 0:
                            Pools.sharedInstance.game.CreateEntity().IsMeteorStrikePowerUp(true);
                            ReduceMeteor();
                            break;
                        case 1:
                            Pools.sharedInstance.game.CreateEntity().IsLightningStrikePowerUp(true);
                            ReduceLightning();
                            break;
                    }
                    UiUtils.UpdateUseablePowerUpCounts();
                }
            }
            else
            {
                // The store opens only when the player has neither enough currency nor a ticket.
                Main.GetInstance().menuManager.PresentMenu(MenuType.Store);
                AnalyticsUtils.SendUIEvent("upgrade_store", "ingame_menu");
            }
        }

        public void OnBeforePauseMenuClosed()
        {
        }

        public void OnStageLevelUp()
        {
            // Refreshes the row so tooltip visibility follows the new stage level.
            UpdateUI(PowerUpFactory.Instance.GetMaxPowerUpSize() - powerUpIdInt - 1);
        }

        private void ReduceLightning()
        {
            // The disable, decrement, enable order leaves the buttons enabled once the count has
            // changed.
            UiUtils.DisablePowerUpButtons();
            StageUtils.ReduceUseableLightning();
            UiUtils.EnablePowerUpButtons();
        }

        private void ReduceMeteor()
        {
            UiUtils.DisablePowerUpButtons();
            StageUtils.ReduceUseableMeteor();
            UiUtils.EnablePowerUpButtons();
        }
    }
}
