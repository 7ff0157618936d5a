/*
 * Notice popup whose cancel button and the back button both play a tap sound and pop the menu. It
 * presents without animation.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.ALDATIA;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.ALDATIA
{
    public class MagicWellLockPopUp : Menu
    {
        public Button CancelButtonStage;

        private void Start()
        {
            CancelButtonStage.onClick.AddListener(onOkButtonClicked);
        }

        public void onOkButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
        }


        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        /// <summary>
        /// Runs the base back handling first, then takes the same close path as the button.
        /// </summary>
        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onOkButtonClicked();
        }
    }

} // namespace
