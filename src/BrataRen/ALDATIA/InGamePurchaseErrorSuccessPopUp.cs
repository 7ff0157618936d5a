/*
 * Popup shown after an in-game purchase result. OK plays a tap sound, pops this popup, opens the
 * store, and sends a UI event and a store-funnel event. Cancel only plays the tap and pops.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Bounzy;
using BrataRen.ALDATIA;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.ALDATIA
{
    public class InGamePurchaseErrorSuccessPopUp : Menu
    {
        public Button OkButtonStage, CancelButtonStage;

        private void Start()
        {
            OkButtonStage.onClick.AddListener(onOkButtonClicked);
            CancelButtonStage.onClick.AddListener(onCloseButtonClicked);
        }

        public void onOkButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
            _menuManager.PresentMenu(MenuType.Store);
            AnalyticsUtils.SendUIEvent("store", "ingame_menu");
            AnalyticsUtils.SendStoreFunnelEvent("store_open", "ingame_menu", null);
        }

        public void onCloseButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
        }


        /// <summary>
        /// Presents without animation by completing at once.
        /// </summary>
        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }
    }

} // namespace
