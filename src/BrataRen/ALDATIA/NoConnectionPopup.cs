/*
 * Notice popup whose close button, OK button and back button all just pop it from the menu stack.
 * It presents at once with no animation.
 */
using BrataRen.Framework.Services.AudioService;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.ALDATIA
{
	public class NoConnectionPopup : Menu
	{

		[SerializeField]
		private Button CloseButton,OkButton;

		// Use this for initialization
		void Start ()
		{
			CloseButton.onClick.AddListener(OnCloseClicked);
			OkButton.onClick.AddListener (OnCloseClicked);
		}

		void OnCloseClicked()
		{
			_menuManager.Pop();
		}

		internal override void Present(System.Action onComplete)
		{
			onComplete();
		}

		internal override void OnBackButtonClicked()
		{
			base.OnBackButtonClicked();
			OnCloseClicked ();
		}
	}

} // namespace
