/*
 * Stage-passed screen that plays the "levelwon" sound each time it appears. The home, cancel and
 * back buttons all play the tap sound and return to the main menu.
 */
using BrataRen.Framework.Services.InputService;
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class StagePassedMenu : Menu
    {
        public Button HomeButton;
        public Button CancelButton;

        void Start()
        {
            HomeButton.onClick.AddListener(onHomeButtonClicked);
            CancelButton.onClick.AddListener(onHomeButtonClicked);
        }

        public void onHomeButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            this._menuManager.PresentMenu(MenuType.Main);
        }

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            GameServices.GetAudioService().PlayEffect("levelwon");
        
        }

        /// <summary>
        /// Calls onComplete at once, so the menu is shown without any transition animation.
        /// </summary>
        internal override void Present(Action onComplete)
        {
            onComplete.Invoke();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onHomeButtonClicked();
        }

    }

}
