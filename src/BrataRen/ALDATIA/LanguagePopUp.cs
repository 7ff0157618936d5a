/*
 * Lets the player pick a language by scrolling a snap list. When shown, the list starts on the
 * page of the current I2 Localization language. OK, Cancel and the back button all apply the
 * language in languageList at the page currently shown.
 */
using I2.Loc;
using BrataRen.ALDATIA;
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Framework.Bridge;
using BrataRen.Framework.Services.AudioService;
using MenuSystem;
using BrataRen.Bounzy;

namespace BrataRen.ALDATIA
{
    public class LanguagePopUp : Menu
    {
        public Button OkButtonStage, CancelButtonStage;

        public ScrollSnapRect scrollSnap;



        /// <summary>
        /// Indexed by scroll page, so its order must match the pages of scrollSnap. The starting
        /// page is looked up in LocalizationManager.GetAllLanguages, so both lists need the same
        /// order.
        /// </summary>
        public string[] languageList;

        private void Start()
        {
            OkButtonStage.onClick.AddListener(onOkButtonClicked);
            CancelButtonStage.onClick.AddListener(onOkButtonClicked);
        }

        public void onOkButtonClicked()
        {

            LocalizationManager.CurrentLanguage = languageList[scrollSnap._currentPage];
            AnalyticsUtils.SendLanguageChangeEvent(languageList[scrollSnap._currentPage]);

            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
        }

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            int selectedLanguageIndex = LocalizationManager.GetAllLanguages().IndexOf(LocalizationManager.CurrentLanguage);
            // A current language that is not in the list gives -1, which falls back to page 0.
            if (selectedLanguageIndex < 0)
            {
                selectedLanguageIndex = 0;
            }
            scrollSnap.startingPage = selectedLanguageIndex;
        }

        internal override void OnMenuDidDisappear()
        {
            base.OnMenuDidDisappear();
        }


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
} // namespace
