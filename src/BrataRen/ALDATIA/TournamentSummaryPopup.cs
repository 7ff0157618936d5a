/*
 * Shows the player's result from last week's tournament: name, rank and stars, plus either a badge
 * built from a prefab or the chest object when no badge was earned. OnMenuWillAppear fills the
 * view, pauses the music, plays a sound and adds the OK listener. OnMenuDidDisappear stops the
 * light spin, removes that listener, destroys the badge and resumes the music.
 */
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Bounzy;

namespace BrataRen.ALDATIA
{
    public class TournamentSummaryPopup : Menu
    {
        [SerializeField]
        private GameObject _light = null;
        [SerializeField]
        private TextMeshProUGUI _username = null;
        [SerializeField]
        private TextMeshProUGUI _rank = null;
        [SerializeField]
        private TextMeshProUGUI _starCount = null;
        [SerializeField]
        private Button _okButton = null;

        [SerializeField]
        private GameObject BadgePrefab = null;
        [SerializeField]
        private GameObject _chest = null;

        private TournamentUserData _player = null;
        private bool _hasBadge = false;

        private GameObject _badge = null;



        internal override void OnMenuWillAppear()
        {

            _player = GameServices.GetTournamentService().GetPlayerLastWeek();
            // A badge value of 0 counts as no badge, so the chest is shown instead.
            _hasBadge = (_player != null && _player.Badge != 0);

            // A listener is added on each appearance and removed when the popup has gone.
            _okButton.onClick.AddListener(OnClose);
            // With no last-week data, the texts keep whatever they showed before and neither a
            // badge nor the chest is set up, but the sound and music still change.
            if (_player != null)
            {
                _username.text = PlayerUtils.GetGame().player.tournamentPlayerName;
                _rank.text = _player.Rank.ToString();
                _starCount.text = _player.StarCount.ToString();

                if (_hasBadge)
                {
                    _badge = UnityEngine.Object.Instantiate(BadgePrefab);
                    // Before reparenting, the badge sits at the root, so its world position equals
                    // its local one. SetParent with false keeps (0, 135) as the local position
                    // under this popup.
                    _badge.transform.position = new UnityEngine.Vector3(0, 135, _badge.transform.position.z);
                    _badge.transform.SetParent(transform, false);

                    _badge.GetComponent<BadgeViewController>().Init(_player.Badge);
                }
                else
                {
                    _chest.SetActive(true);
                }

                GameServices.GetTournamentService().UpdatePlayerProfileData();
                LeanTween.rotateAround(_light, Vector3.forward, -360f, 40).setRepeat(999);
            }


            GameServices.GetAudioService().PauseMusic();
            GameServices.GetAudioService().PlayEffect("tournamentscreen");
            base.OnMenuWillAppear();
        }

        internal override void OnMenuDidDisappear()
        {
            LeanTween.cancel(_light);
            _okButton.onClick.RemoveListener(OnClose);
            Destroy(_badge);
            base.OnMenuDidDisappear();
            GameServices.GetAudioService().PlayMusic(1f);
        }

        /// <summary>
        /// Presents at once by invoking the callback, with no animation.
        /// </summary>
        internal override void Present(Action onComplete)
        {
            onComplete.Invoke();
        }

        private void OnClose()
        {
            _menuManager.Pop();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            OnClose();
        }
    }
}
