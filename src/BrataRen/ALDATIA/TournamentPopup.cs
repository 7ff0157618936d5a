/*
 * Tournament leaderboard popup with two tabs, the current top list and last week's, and a footer
 * that shows either info or the player's own rank window. Present clears pooled rows and old event
 * subscriptions. Prepare then fills the lists, except on the first presentation, shows a spinner
 * and subscribes to the leaderboard loaded, loading and failed events. Loading starts the spinners
 * and an 8-second timeout, and Refresh or Failed replaces them with rows or failure images. Rows
 * are taken from the shared ObjectPool and returned to it.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using MenuSystem;
using BrataRen.Bounzy;
namespace BrataRen.ALDATIA
{
    public class TournamentPopup : Menu
    {
        public Button CloseTournament;
        public Button TournamentInfoButton;
        public Button TopListTabButton;
        public Button LastWeekTabButton;
        public Button SetNameButton;

        public Image starSliderImage;

        public GameObject loadingTop;
        public GameObject loadingMiddle;
        public GameObject loadingFooter;

        public GameObject failTop;
        public GameObject failMiddle;
        public GameObject failFooter;

        public GameObject leaderboardContainer;
        public GameObject leaderboardLastWeekContainer;
        public GameObject rankContainer;
        public ScrollRect leaderboardScroll;
        public ScrollRect leaderboardLastWeekScroll;
        public ScrollRect rankScroll;

        public GameObject footerInfo;
        public GameObject footerRank;

        /// <summary>
        /// -1 matches no tab, so the first SelectTab(0) applies its visuals instead of returning
        /// early.
        /// </summary>
        private int _selectedTab = -1;
        /// <summary>
        /// True until the first Prepare, which then skips filling the lists.
        /// </summary>
        private bool _firstTime = true;

        /// <summary>
        /// Set while a load is pending. Refresh clears it, so a timeout that fires after the data
        /// has arrived shows no failure.
        /// </summary>
        private bool _timeOutCall = false;
        private LTDescr _timeOut;

        /// <summary>
        /// Listeners are added only here. OnEnable runs before Start on first activation, so the
        /// SelectTab(0) here returns early because the tab is already 0.
        /// </summary>
        private void Start()
        {
            CloseTournament.onClick.AddListener(onCloseButtonClicked);
            TournamentInfoButton.onClick.AddListener(OnTournamentInfoClicked);
            SetNameButton.onClick.AddListener(OnSetNameClicked);
            TopListTabButton.onClick.AddListener(OnTopListTabClicked);
            LastWeekTabButton.onClick.AddListener(OnLastWeekTabClicked);
            SelectTab(0);
            starSliderImage.fillAmount = CalculateStarSliderRatio();
        }

        /// <summary>
        /// Runs on every activation, so reopening always returns to the top list tab and recomputes
        /// the slider from the current star count.
        /// </summary>
        private void OnEnable()
        {
            SelectTab(0);
            UiUtils.UpdateTournament();
            starSliderImage.fillAmount = CalculateStarSliderRatio();
        }

        public void onCloseButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("close", "tournament_menu");
            _menuManager.Pop();
        }

        public void OnTournamentInfoClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("tournament_info", "tournament_menu");
            _menuManager.PresentMenu(MenuSystem.MenuType.TournamentInfoPopup);
        }

        public void OnSetNameClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("set_name", "tournament_menu");
            _menuManager.PresentMenu(MenuSystem.MenuType.NameChangePopup);
        }

        public void OnTopListTabClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("top20", "tournament_menu");
            SelectTab(0);
        }

        public void OnLastWeekTabClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("last_week", "tournament_menu");
            SelectTab(1);
        }

        /// <summary>
        /// Index 0 is the top list and 1 is last week; repeating the current index does nothing.
        /// The chosen list's scroll view, its container's grandparent, is shown. Child 1 of a tab
        /// button is active only while that tab is unselected. The selected label turns blue and
        /// the other white.
        /// </summary>
        private void SelectTab(int index)
        {
            if (_selectedTab == index)
                return;

            _selectedTab = index;

            leaderboardContainer.transform.parent.parent.gameObject.SetActive(_selectedTab == 0);
            leaderboardLastWeekContainer.transform.parent.parent.gameObject.SetActive(_selectedTab == 1);

            TopListTabButton.transform.GetChild(1).gameObject.SetActive(_selectedTab != 0);
            LastWeekTabButton.transform.GetChild(1).gameObject.SetActive(_selectedTab != 1);

            TopListTabButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().color = _selectedTab == 0 ? new Color(0, 0.4117647f, 0.8784314f) : Color.white;
            LastWeekTabButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().color = _selectedTab == 1 ? new Color(0, 0.4117647f, 0.8784314f) : Color.white;
        }

        /// <summary>
        /// Reset runs first so that handlers from a previous presentation are removed before
        /// Prepare adds them again; without it, each reopening would stack another handler on every
        /// event. It also returns any old rows to the pool.
        /// </summary>
        internal override void Present(System.Action onComplete)
        {
            Reset();
            Prepare();
            onComplete.Invoke();
        }

        /// <summary>
        /// On the first presentation no rows are built here; they appear only when
        /// OnLeaderboardLoaded calls Refresh. Later presentations build rows at once from the
        /// service's current data, then still show the loading state until the next event.
        /// </summary>
        private void Prepare()
        {
            if (_firstTime)
            {
                UiUtils.UpdateFlag("_");
                _firstTime = false;
            }
            else
            {
                FillLeaderboards();
            }
            Loading();

            GameEvents.OnLeaderboardLoaded += Refresh;
            GameEvents.OnLeaderboardLoading += Loading;
            GameEvents.OnLeaderboardFailed += Failed;

            OnMenuWillAppear();
            TutorialController.context.AddTrigger("chest_hunt_step2");
        }

        private void Reset()
        {
            GameEvents.OnLeaderboardLoaded -= Refresh;
            GameEvents.OnLeaderboardLoading -= Loading;
            GameEvents.OnLeaderboardFailed -= Failed;

            ClearLeaderboards();
        }

        /// <summary>
        /// Rows are 64 units tall, so the container is sized to 64 per entry; 5 entries make it 320
        /// tall. The scroll then moves to the player's rank, but only for a non-empty list, because
        /// GetRankRatio divides by the count.
        /// </summary>
        private void FillUserRank()
        {
            TournamentUserData[] leaderboard = GameServices.GetTournamentService().GetRankLeaderBoard();

            for (int i = 0; i < leaderboard.Length; i++)
            {
                CreateTournamentUserRow(leaderboard[i], rankContainer.transform);
            }

            rankContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64 * leaderboard.Length);

            if (leaderboard.Length > 0)
                rankScroll.verticalNormalizedPosition = GetRankRatio(GameServices.GetTournamentService().GetRankLeaderBoardRank(), leaderboard.Length);

        }
        /// <summary>
        /// The row is parented with worldPositionStays false, so it keeps its local layout values
        /// under the container. Init clears whatever the pooled row showed before.
        /// </summary>
        private void CreateTournamentUserRow(TournamentUserData data, Transform parent)
        {
            GameObject tournamentUserRow = ObjectPool.GetInstance().GetObject("TournamentUserInfo");
            tournamentUserRow.SetActive(true);
            tournamentUserRow.transform.SetParent(parent, false);

            tournamentUserRow.GetComponent<TournamentUserInfoRow>().Init(data);
        }
        /// <summary>
        /// Fills the bar piecewise. Each star band between badge limits owns a fixed share of the
        /// bar: 0.045, then 0.228 three times, then 0.230, which sums to 0.959. Progress inside a
        /// band fills its share linearly, and reaching the last limit fills the bar. With limits 10
        /// and 30 and 20 stars, the result is 10/10*0.045 + 10/20*0.228 = 0.159. The limits need at
        /// most five strictly increasing entries; a zero-width band divides by zero.
        /// </summary>
        private float CalculateStarSliderRatio()
        {
            float starCount = PlayerUtils.GetGame().player.stars;
            float ratioCount = 0f;

            if (starCount >= Constants.TOURNAMENT_BADGE_STAR_LIMITS[Constants.TOURNAMENT_BADGE_STAR_LIMITS.Length - 1])
            {
                ratioCount = 1f;
            }
            else
            {
                float[] ratios = { 0.045f, 0.228f, 0.228f, 0.228f, 0.230f };

                int range = 0;
                int limit = 0;
                for (int i = 0; i < Constants.TOURNAMENT_BADGE_STAR_LIMITS.Length; i++)
                {
                    range = Constants.TOURNAMENT_BADGE_STAR_LIMITS[i] - limit;
                    ratioCount += (Mathf.Min(Mathf.Max(0f, starCount - limit), range) / range) * ratios[i];
                    limit = Constants.TOURNAMENT_BADGE_STAR_LIMITS[i];
                }
            }

            return ratioCount;
        }
        /// <summary>
        /// Handles a finished load. It clears the pending flag, hides the fail and loading images
        /// and rebuilds every row from the service.
        /// </summary>
        private void Refresh()
        {
            _timeOutCall = false;
            SetFailImages(false, false);
            RemoveLoadingImages();
            ClearLeaderboards();
            FillLeaderboards();
        }

        /// <summary>
        /// With no cached rows, the middle and footer spinners stand in for the empty lists;
        /// otherwise only the top spinner shows over the existing rows. setRepeat(999) keeps a
        /// 1.5-second full turn going for about 25 minutes unless RemoveLoadingImages cancels it
        /// first.
        /// </summary>
        private void Loading()
        {
            bool isLeaderboardEmpty = GameServices.GetTournamentService().GetLeaderBoard().Length == 0;

            SetFailImages(false, isLeaderboardEmpty);
            if (isLeaderboardEmpty)
            {
                loadingTop.SetActive(false);
                loadingMiddle.SetActive(true);
                loadingFooter.SetActive(true);

                LeanTween.rotateAround(loadingMiddle, Vector3.forward, -360f, 1.5f).setRepeat(999);
                LeanTween.rotateAround(loadingFooter, Vector3.forward, -360f, 1.5f).setRepeat(999);
            }
            else
            {
                loadingTop.SetActive(true);
                loadingMiddle.SetActive(false);
                loadingFooter.SetActive(false);

                LeanTween.rotateAround(loadingTop, Vector3.forward, -360f, 1.5f).setRepeat(999);
            }


            // A newer load cancels the timeout of the older one, so only its own can fire.
            _timeOutCall = true;
            if (_timeOut != null) LeanTween.cancel(_timeOut.id);
            _timeOut = LeanTween.delayedCall(8f, OnTimeOut);
        }

        /// <summary>
        /// Fires 8 seconds after the latest Loading call. It shows a failure only if no Refresh
        /// came in between, choosing the top image or the middle and footer images by whether the
        /// list is still empty.
        /// </summary>
        private void OnTimeOut()
        {
            if (_timeOutCall)
            {
                SetFailImages(true, GameServices.GetTournamentService().GetLeaderBoard().Length == 0);
            }
        }
        /// <summary>
        /// Always uses the empty-list layout, showing the middle and footer failure images even
        /// when rows are cached.
        /// </summary>
        private void Failed()
        {
            SetFailImages(true, true);
        }

        /// <summary>
        /// The spinners are always stopped and hidden first. With isFailed false, every fail image
        /// hides. With true, an empty list shows the middle and footer images and a non-empty list
        /// shows only the top one.
        /// </summary>
        private void SetFailImages(bool isFailed, bool isLeaderboardEmpty)
        {
            RemoveLoadingImages();

            failTop.SetActive(isFailed && !isLeaderboardEmpty);
            failMiddle.SetActive(isFailed && isLeaderboardEmpty);
            failFooter.SetActive(isFailed && isLeaderboardEmpty);
        }

        private void RemoveLoadingImages()
        {
            LeanTween.cancel(loadingTop);
            LeanTween.cancel(loadingMiddle);
            LeanTween.cancel(loadingFooter);

            loadingTop.SetActive(false);
            loadingMiddle.SetActive(false);
            loadingFooter.SetActive(false);
        }

        /// <summary>
        /// Adds rows without clearing, so callers clear first: Refresh does so directly and Present
        /// through Reset. The rank footer and its rows appear only when the player has enough
        /// stars.
        /// </summary>
        private void FillLeaderboards()
        {
            TournamentUserData[] leaderboard = GameServices.GetTournamentService().GetLeaderBoard();
            TournamentUserData[] leaderboardLastWeek = GameServices.GetTournamentService().GetLastWeekLeaderBoard();

            for (int i = 0; i < leaderboard.Length; i++)
            {
                CreateTournamentUserRow(leaderboard[i], leaderboardContainer.transform);
            }

            for (int i = 0; i < leaderboardLastWeek.Length; i++)
            {
                CreateTournamentUserRow(leaderboardLastWeek[i], leaderboardLastWeekContainer.transform);
            }
            leaderboardContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64 * leaderboard.Length);
            leaderboardLastWeekContainer.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 64 * leaderboardLastWeek.Length);

            if (PlayerUtils.HaveEnoughStarForTournament())
            {
                footerInfo.SetActive(false);
                footerRank.SetActive(true);
                FillUserRank();
            }
            else
            {
                footerInfo.SetActive(true);
                footerRank.SetActive(false);
            }

            if (leaderboard.Length > 0)
                leaderboardScroll.verticalNormalizedPosition = GetRankRatio(GameServices.GetTournamentService().GetLeaderBoardRank(), leaderboard.Length);

            if (leaderboardLastWeek.Length > 0)
                leaderboardLastWeekScroll.verticalNormalizedPosition = GetRankRatio(GameServices.GetTournamentService().GetLastWeekLeaderBoardRank(), leaderboardLastWeek.Length);
        }

        /// <summary>
        /// Each child is detached before it goes back to the pool, which lowers childCount and lets
        /// each loop end.
        /// </summary>
        private void ClearLeaderboards()
        {
            Transform item;
            while (leaderboardContainer.transform.childCount > 0)
            {
                item = leaderboardContainer.transform.GetChild(0);
                item.SetParent(null);
                ObjectPool.GetInstance().ReturnObject(item.gameObject);
            }

            while (leaderboardLastWeekContainer.transform.childCount > 0)
            {
                item = leaderboardLastWeekContainer.transform.GetChild(0);
                item.SetParent(null);
                ObjectPool.GetInstance().ReturnObject(item.gameObject);
            }

            while (rankContainer.transform.childCount > 0)
            {
                item = rankContainer.transform.GetChild(0);
                item.SetParent(null);
                ObjectPool.GetInstance().ReturnObject(item.gameObject);
            }
        }
        /// <summary>
        /// Maps a 1-based rank to a vertical scroll position where 1 is the top. Rank 1 of 20 gives
        /// 1, rank 11 gives 0.5 and rank 20 gives 0.05.
        /// </summary>
        private float GetRankRatio(float rank, float total)
        {
            return 1f - ((rank - 1) / total);
        }

        /// <summary>
        /// After the base handling, this closes exactly as the close button does, with its sound
        /// and analytics event.
        /// </summary>
        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onCloseButtonClicked();
        }
    }
}
