/*
 * Lets the player pick a language from a snapping scroll list. When shown, the list starts on the
 * current language's page. OK, Cancel and the back button all apply the language on the current
 * page, report it to analytics and close the popup.
 */
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.AudioService;
using I2.Loc;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	public class LanguagePopUp : Menu
	{
		public Button OkButtonStage;
		public Button CancelButtonStage;
		public ScrollSnapRect scrollSnap;
		/// <summary>
		/// Indexed by scrollSnap page number, so its order must match the pages in the scroll view;
		/// a page past its end throws.
		/// </summary>
		public string[] languageList;

		void Start ()
		{
			OkButtonStage.onClick.AddListener(onOkButtonClicked);
			CancelButtonStage.onClick.AddListener(onOkButtonClicked);
		}
		
		 public void onOkButtonClicked()
		{

			LocalizationManager.CurrentLanguage = languageList[scrollSnap._currentPage];
			AnalyticsUtils.SendLanguageChangeEvent(languageList[scrollSnap._currentPage]);
			GameServices.GetAudioService().PlayEffect("uitap");
			this._menuManager.Pop();
		}
		 internal override void OnMenuWillAppear()
		{
			base.OnMenuWillAppear();
			// Index in LocalizationManager's own language list, used as the starting page; an
			// unknown language gives -1, which falls back to page 0.
			int page = LocalizationManager.GetAllLanguages().IndexOf(LocalizationManager.CurrentLanguage);
			if (page < 0)
			{
				page = 0;
			}
			scrollSnap.startingPage = page;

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
}
