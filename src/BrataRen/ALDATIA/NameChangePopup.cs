/*
 * Popup that asks for a player name and sends it to the tournament service. Each time it appears,
 * it hides the spinner, shows the default warning and the OK button, and subscribes to the
 * GameEvents name success and failure events. It unsubscribes and stops the spinner tween when it
 * disappears. A submitted name hides OK and shows the spinner until one of those events answers.
 * Success closes the popup; failure clears the field, shows the invalid-name message and brings OK
 * back.
 */
using System;
using BrataRen.Framework.Services.AudioService;
using BrataRen.ALDATIA;
using I2.Loc;
using MenuSystem;
using BrataRen.Bounzy;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace BrataRen.ALDATIA
{
    public class NameChangePopup : Menu
    {
        [SerializeField]
        private Button OkButton;

        [SerializeField]
        private Button CloseNameChangeButton;

        [SerializeField]
        private TMP_InputField _playerName;

        [SerializeField]
        private TextMeshProUGUI _placeholder;

        [SerializeField]
        private TextMeshProUGUI _warningText;

        [SerializeField]
        private GameObject _loading;

        internal override void Present(Action onComplete)
        {
            onComplete();
            // The spinner tween repeats 999 times and runs even while _loading is hidden, until the
            // popup has gone.
            LeanTween.rotateAround(_loading, Vector3.forward, -360, 1.5f).setRepeat(999);
        }

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            _loading.SetActive(false);
            UnraiseNameError();
            OkButton.gameObject.SetActive(true);
            GameEvents.OnSetNameSuccess += OnSetNameSuccess;
            GameEvents.OnSetNameFailed += OnSetNameFailed;
        }

        internal override void OnMenuDidDisappear()
        {
            base.OnMenuDidDisappear();
            LeanTween.cancel(_loading);
            // These unsubscriptions match the subscriptions in OnMenuWillAppear. That keeps the
            // handlers from firing on a hidden popup or piling up across showings.
            GameEvents.OnSetNameSuccess -= OnSetNameSuccess;
            GameEvents.OnSetNameFailed -= OnSetNameFailed;
        }


        // Use this for initialization
        void Start()
        {
            CloseNameChangeButton.onClick.AddListener(OnCloseNameChange);
            OkButton.onClick.AddListener(OnOkButtonClicked);
            _placeholder.text = string.Empty;
            // Focuses the first TMP input field among the children so the player can type straight
            // away. This happens only in Start, not on every appearance.
            gameObject.GetComponentInChildren<TMP_InputField>().ActivateInputField();
        }

        void OnCloseNameChange()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
        }

        void OnOkButtonClicked()
        {
            AttemptChangeName(_playerName.text);
            GameServices.GetAudioService().PlayEffect("uitap");
        }

        public void AttemptChangeName(string name)
        {
            // If the player has already changed the name, the click does nothing and shows no
            // message.
            if (PlayerUtils.GetGame().player.didChangePlayerName)
            {
                return;
            }

            // Names under four characters, such as "Bob", are rejected here without a service
            // call.
            if (name.Length < 4)
            {
                RaiseNameError();
                return;
            }

            // OK stays hidden while the request is pending, so no second submission can start
            // until a result event restores it or closes the popup.
            OkButton.gameObject.SetActive(false);
            RemoveWarning();
            _loading.SetActive(true);
            GameServices.GetTournamentService().SetName(name);
        }

        void OnSetNameSuccess()
        {
            OnCloseNameChange();
        }

        void OnSetNameFailed()
        {
            gameObject.GetComponentInChildren<TMP_InputField>().text = string.Empty;
            _loading.SetActive(false);
            RaiseNameError();
            OkButton.gameObject.SetActive(true);
        }

        private void RaiseNameError()
        {
            _warningText.text = ScriptLocalization.Get("key_ChestHuntNamePopupInvalid");
        }

        private void UnraiseNameError()
        {
            _warningText.text = ScriptLocalization.Get("key_ChestHuntNamePopupWarning");
        }

        private void RemoveWarning()
        {
            _warningText.text = string.Empty;
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            OnCloseNameChange();
        }
    }

} // namespace
