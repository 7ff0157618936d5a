/*
 * A retry pop-up in the menu stack: either of its buttons, or the back button, plays a tap sound,
 * closes the pop-up and calls Main's TryAgain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace BrataRen.Bounzy
{
    public class TryAgainPopUp : MenuSystem.Menu
    {
        public Button OkButtonStage;

        public Button CancelButtonStage;

        #region Unity Methods

        void Start()
        {
            OkButtonStage.onClick.AddListener(onOkButtonClicked);
            // The cancel button is wired to the same handler as OK, so it also retries.
            CancelButtonStage.onClick.AddListener(onOkButtonClicked);
        }
        #endregion

        #region Button Callbacks         

        public void onOkButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            // The pop-up is popped before TryAgain runs, so the retry starts with this menu
            // already removed from the stack.
            _menuManager.Pop();
            Main.GetInstance().TryAgain();
        }

        #endregion

        internal override void OnMenuDidDisappear()
        {
            base.OnMenuDidDisappear();
        }

        /// <summary>
        /// Shows with no transition by completing at once.
        /// </summary>
        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onOkButtonClicked();
        }
    }
}
