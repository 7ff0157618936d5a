/*
 * Drives the wall-upgrade screen. Start wires the close and buy buttons, and the back button
 * reuses the close path. Buying attempts the upgrade through PlayerUtils, plays a success or
 * failure sound, and opens the store when the player lacks currency. Appearing refreshes the
 * player context.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class WallMenu : MenuSystem.Menu
    {
        public Button WallCloseButton;

        public Button WallBuyButton;

        void Start()
        {
            WallCloseButton.onClick.AddListener(onCloseWallMenuButtonClicked);
            WallBuyButton.onClick.AddListener(onWallBuyButtonClicked);
        }

        /// <summary>
        /// Asks PlayerUtils to upgrade the wall; on failure it asks for the reason. The store is
        /// opened only when that reason is insufficient currency, and any other failure just plays
        /// the failure sound.
        /// </summary>
        public void Upgrade()
        {
            if (PlayerUtils.UpgradeWall())
            {
                GameServices.GetAudioService().PlayEffect("purchasesuccessful");
            }
            else
            {
                GameServices.GetAudioService().PlayEffect("purchasefailed");

                if (PlayerUtils.CanUpgradeWall() == UpgradeInfo.INSUFFICENT_CURRENCY)
                {
                    _menuManager.PresentMenu(MenuSystem.MenuType.Store);
                    AnalyticsUtils.SendUIEvent("upgrade_store", "wall_menu");
                }
            }
        }

        void onCloseWallMenuButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("close", "wall_menu");
            // Closing presents the main menu instead of popping this one.
            _menuManager.PresentMenu(MenuSystem.MenuType.Main);
        }

        void onWallBuyButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("upgrade", "wall_menu");
            Upgrade();
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            // Refreshes the player context each time the menu is about to show.
            PlayerUtils.UpdateContext();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onCloseWallMenuButtonClicked();
        }
    }
}
