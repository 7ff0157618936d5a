/*
 * Popup offered during play with two choices: OK closes it and opens the store, recording a UI
 * event and a store-open funnel event, while Cancel only closes it. Both play the tap sound first.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Core.EventSystem;


namespace BrataRen.Bounzy {
	public class InGamePurchaseErrorSuccessPopUp : Menu
	{
		public Button OkButtonStage;
		public Button CancelButtonStage;
		// Use this for initialization
		void Start ()
		{
			OkButtonStage.onClick.AddListener(onOkButtonClicked);
			CancelButtonStage.onClick.AddListener(onCloseButtonClicked);
		}
		
		 public void onOkButtonClicked()
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			// The popup is popped before the store is presented, so the store opens on top of
			// whatever lay under this popup.
			this._menuManager.Pop();
			this._menuManager.PresentMenu(MenuType.Store);
			AnalyticsUtils.SendUIEvent("store", "ingame_menu");
			AnalyticsUtils.SendStoreFunnelEvent("store_open", "ingame_menu", null);
		}

		public void onCloseButtonClicked()
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			this._menuManager.Pop();
		}
		
		/// <summary>
		/// There is no appear animation: completion is reported at once.
		/// </summary>
		internal override void Present(System.Action onComplete)
		{
			onComplete.Invoke();
		}

	}
}
