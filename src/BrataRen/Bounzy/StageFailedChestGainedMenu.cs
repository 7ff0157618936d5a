/*
 * Stage-failed screen for a run that still earned a chest. The home, cancel and back buttons all
 * go to the main menu and raise the "stage_failed" tutorial trigger, and each appearance asks the
 * chest service to recheck chest state.
 */
using MenuSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{

    public class StageFailedChestGainedMenu : Menu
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
            // Of the stage-end menus in this set, only this one raises this trigger.
            TutorialController.context.AddTrigger("stage_failed");
        }
        internal override void Present(Action onComplete)
        {
            onComplete.Invoke();
        }

        internal override void OnMenuWillAppear()
		{
			base.OnMenuWillAppear();
            GameServices.GetChestService().CheckChestState();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onHomeButtonClicked();
        }
    }
}
