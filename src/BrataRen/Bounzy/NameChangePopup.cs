/*
 * Runs the popup where the player enters a new name. OK checks the name and, if it is accepted,
 * hides the button and shows a loading spinner. The result comes back through the GameEvents
 * success and failure events. Those handlers are subscribed in OnMenuWillAppear and removed in
 * OnMenuDidDisappear, so a result that arrives while the popup is hidden is ignored. Success pops
 * the popup off the menu manager. Failure clears the input, shows the invalid-name warning and
 * brings OK back.
 */
using MenuSystem;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using I2.Loc;
using BrataRen.Framework.Services.AudioService;
using System;

namespace BrataRen.Bounzy
{
    public class NameChangePopup : Menu
    {
        [SerializeField]
        Button OkButton;

        [SerializeField]
        Button CloseNameChangeButton;

        [SerializeField]
        TMP_InputField _playerName;

        [SerializeField]
        TextMeshProUGUI _placeholder;

        [SerializeField]
        TextMeshProUGUI _warningText;

        [SerializeField]
        GameObject _loading;

        internal override void Present(Action onComplete)
        {
            // Completion is reported before the spinner tween starts, so the manager treats
            // presentation as finished at once. The spin is one full turn every 1.5 seconds,
            // repeated 999 times.
            onComplete();
            LeanTween.rotateAround(_loading, Vector3.forward, -360, 1.5f).setRepeat(999);
        }

        internal override void OnMenuWillAppear()
        {
            base.OnMenuWillAppear();
            _loading.SetActive(false);
            // This resets the warning to the default hint text rather than clearing it.
            UnraiseNameError();

            OkButton.gameObject.SetActive(true);
            GameEvents.OnSetNameSuccess += OnSetNameSuccess;
            GameEvents.OnSetNameFailed += OnSetNameFailed;
        }

        internal override void OnMenuDidAppear()
        {
            base.OnMenuDidAppear();
            // Focuses the first input field under the popup so the player can type at once.
            GetComponentInChildren<TMP_InputField>().ActivateInputField();
        }

        internal override void OnMenuDidDisappear()
        {
            base.OnMenuDidDisappear();
            GameEvents.OnSetNameSuccess -= OnSetNameSuccess;
            GameEvents.OnSetNameFailed -= OnSetNameFailed;
        }

        private void Start()
        {
            CloseNameChangeButton.onClick.AddListener(OnCloseNameChange);
            OkButton.onClick.AddListener(OnOkButtonClicked);

            _placeholder.text = string.Empty;
        }

        private void OnCloseNameChange()
        {
            GameServices.GetAudioService().PlayEffect("uitap");

            _menuManager.Pop();
        }

        private void OnOkButtonClicked()
        {
            AttemptChangeName(_playerName.text);
            GameServices.GetAudioService().PlayEffect("uitap");
        }

        public void AttemptChangeName(string name)
        {
            // Once the player has changed their name, OK does nothing at all: no warning and no
            // spinner.
            if (PlayerUtils.GetGame().player.didChangePlayerName)
            {
                return;
            }
            // A name that is too short, such as "Bob" with 3 characters, shows the invalid warning
            // and leaves OK visible.
            if (name.Length < 4)
            {
                RaiseNameError();
                return;
            }
            // OK stays hidden so it cannot be pressed twice, until OnSetNameFailed shows it again.
            OkButton.gameObject.SetActive(false);
            RemoveWarning();

            _loading.SetActive(true);
        }

        private void OnSetNameSuccess()
        {
            OnCloseNameChange();
        }

        private void OnSetNameFailed()
        {
            // The text is cleared through the first child input field, not through _playerName.
            GetComponentInChildren<TMP_InputField>().text = string.Empty;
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
}
