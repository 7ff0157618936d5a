/*
 * Wall upgrade menu. The buy button logs an analytics event and tries PlayerUtils.UpgradeWall,
 * playing a success or failure sound. When the failure is caused by insufficient currency, it
 * opens the store. Closing, by button or by back, presents the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Framework.Services;
using MenuSystem;
using BrataRen.Bounzy;
namespace BrataRen.ALDATIA
{
    public class WallMenu : Menu
    {
        public Button WallCloseButton;
        public Button WallBuyButton;

        // Use this for initialization
        void Start()
        {
            WallCloseButton.onClick.AddListener(onCloseWallMenuButtonClicked);
            WallBuyButton.onClick.AddListener(onWallBuyButtonClicked);
        }

        public void Upgrade()
        {
            if (PlayerUtils.UpgradeWall())
            {
                GameServices.GetAudioService().PlayEffect("purchasesuccessful");
            }
            else
            {
                GameServices.GetAudioService().PlayEffect("purchasefailed");

                // After a failed upgrade, the reason is queried again. Only INSUFFICENT_CURRENCY
                // leads to the store; any other reason only plays the failure sound.
                if (PlayerUtils.CanUpgradeWall() == UpgradeInfo.INSUFFICENT_CURRENCY)
                {
                    _menuManager.PresentMenu(MenuType.Store);
                    AnalyticsUtils.SendUIEvent("upgrade_store", "wall_menu");
                }
            }
        }

        private void onCloseWallMenuButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("close", "wall_menu");
            _menuManager.PresentMenu(MenuType.Main);
        }

        private void onWallBuyButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("upgrade", "wall_menu");
            Upgrade();
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete.Invoke();
        }

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            // Refreshes the player context on every appearance, after the base handling.
            PlayerUtils.UpdateContext();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onCloseWallMenuButtonClicked();
        }
    }

}
