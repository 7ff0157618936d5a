/*
 * Popup whose OK button, Cancel button and back action all do the same thing: play a tap sound,
 * pop this menu, then call Main's Play(false).
 */
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Framework.Services;
using MenuSystem;

namespace BrataRen.ALDATIA
{
    public class TryAgainPopUp : Menu
    {

        public Button OkButtonStage;
        public Button CancelButtonStage;
        // Use this for initialization
        void Start()
        {
            OkButtonStage.onClick.AddListener(onOkButtonClicked);
            CancelButtonStage.onClick.AddListener(onOkButtonClicked);
        }

        public void onOkButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
            Main.GetInstance().Play(false);
        }
        internal override void OnMenuDidDisappear()
        {
            base.OnMenuDidDisappear();
        }

        /// <summary>
        /// Presents at once, invoking the completion callback without any animation.
        /// </summary>
        internal override void Present(System.Action onComplete)
        {
            onComplete.Invoke();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onOkButtonClicked();
        }
    }
}
