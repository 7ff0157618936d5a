/*
 * Plain stage-failed screen: the home, cancel and back buttons all play the tap sound and present
 * the main menu. Present finishes at once, with no transition.
 */
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{

    public class StageFailedMenu : Menu
    {

        public Button HomeButtonStageFailed;
        public Button CancelButtonStageFailed;

        void Start()
        {
            HomeButtonStageFailed.onClick.AddListener(onHomeButtonClicked);
            CancelButtonStageFailed.onClick.AddListener(onHomeButtonClicked);
        }
		
        public void onHomeButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            this._menuManager.PresentMenu(MenuType.Main);
        }
        internal override void Present(Action onComplete)
        {
            onComplete.Invoke();
        }
        /// <summary>
        /// Back behaves the same as the home button.
        /// </summary>
        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onHomeButtonClicked();
        }
    }
}
