/*
 * Popup whose close button, OK button and back button each pop it off the menu stack. It reports
 * presentation as complete at once, with no animation.
 */
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using System;

namespace BrataRen.Bounzy
{
    public class NoConnectionPopup : Menu
    {
        [SerializeField]
        Button CloseButton;

        [SerializeField]
        Button OkButton;


        #region Unity funcions

        void Start()
        {
            CloseButton.onClick.AddListener(OnCloseClicked);
            OkButton.onClick.AddListener(OnCloseClicked);
        }

        #endregion Unity funcions

        #region Delegates

        void OnCloseClicked()
        {
            _menuManager.Pop();
        }

        #endregion

        internal override void Present(Action onComplete)
        {
            onComplete();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            OnCloseClicked();
        }
    }
}
