/*
 * Single-button popup: the button and the back button both play the tap sound and pop it off the
 * menu stack. Presentation completes at once.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Core.EventSystem;


namespace BrataRen.Bounzy {
	public class MagicWellLockPopUp : Menu
	{
		public Button CancelButtonStage;
		// Use this for initialization
		void Start ()
		{
			CancelButtonStage.onClick.AddListener(onOkButtonClicked);
		}
		
		 public void onOkButtonClicked()
		{
			GameServices.GetAudioService().PlayEffect("uitap");

			this._menuManager.Pop();

		}
		
		internal override void Present(System.Action onComplete)
		{
			onComplete.Invoke();
		}
		internal override void OnBackButtonClicked()
		{
			base.OnBackButtonClicked();
			// Base handling runs first, then the same close path as the button.
			onOkButtonClicked();
		}
	}
}
