/*
 * Runs the star tournament on top of the game backend (Awake sets it to weekly). It tracks the
 * player's score, resets it when a new period starts, submits it to a leaderboard and loads four
 * leaderboard views. Awake must run before anything else, since it creates the four
 * TournamentLeaderboard objects and wires their fetch callbacks. PrepareLeaderBoards fetches all
 * four. The current board's callback submits the stored score until a first submit is answered,
 * after which each successful submit triggers another fetch. Score, stars, badges and tournament
 * flags live in PlayerUtils' player data.
 */
using System;
using UnityEngine;

using BrataRen.Framework.Services;
using BrataRen.Framework.Services.GameBackend;
using BrataRen.Framework.Services.GameBackend.Authentication;
using BrataRen.Framework.Services.GameBackend.SendMessage;
using BrataRen.Framework.Services.GameBackend.PlayerProfile;
using BrataRen.Bounzy;

namespace BrataRen.ALDATIA
{
    public class TournamentService : ITournamentService, IProvider
    {
        private TournamentLeaderboard _leaderboardNormal;
        private TournamentLeaderboard _leaderboardLastWeek;
        private TournamentLeaderboard _leaderboardRanking;
        private TournamentLeaderboard _leaderboardLastWeekRanking;
        private int _userScore;
        private int _attemptedScore;
        private string _tournamentName;
        private bool _isWeekly = true;
        private string _country;
        private string _attemptedPlayerName;
        private bool _firstFetch = true;

        public TournamentService()
        {
        }

        public void Awake()
        {
            _isWeekly = true;
            if (_isWeekly)
            {
                _tournamentName = "local_overall_resetWeekly";
            }
            else
            {
                _tournamentName = "local_overall_resetDaily";
            }

            // All four boards share one tournament name. The second argument is 0 for the current
            // boards and 1 for the last-week ones, and the third is true for the two ranking
            // views.
            _leaderboardNormal = new TournamentLeaderboard(_tournamentName, 0, false, false);
            _leaderboardLastWeek = new TournamentLeaderboard(_tournamentName, 1, false,false);
            _leaderboardRanking = new TournamentLeaderboard(_tournamentName, 0, true, false);
            _leaderboardLastWeekRanking = new TournamentLeaderboard(_tournamentName, 1, true, false);

            // Only the current board's fetch submits the score and checks badges, and only the
            // last-week ranking settles the tournament-ended flag. Only the current board's
            // failure is reported.
            _leaderboardNormal.OnFetch += OnLeaderboardFetched;
            _leaderboardRanking.OnFetch += CheckIfAllLeaderboardsLoaded;
            _leaderboardLastWeek.OnFetch += CheckIfAllLeaderboardsLoaded;
            _leaderboardLastWeekRanking.OnFetch += OnLeaderboardLastWeekRankingFetched;

            _leaderboardNormal.OnFetchFail += OnLeaderboardFetchFail;
        }

        public void Start()
        {
        }

        public void Destroy()
        {
        }

        public TournamentUserData[] GetLastWeekLeaderBoard()
        {
            return _leaderboardLastWeek.GetLeaderboard();
        }

        public TournamentUserData[] GetLeaderBoard()
        {
            return _leaderboardNormal.GetLeaderboard();
        }

        public TournamentUserData[] GetRankLeaderBoard()
        {
            return _leaderboardRanking.GetLeaderboard();
        }

        public int GetLastWeekLeaderBoardRank()
        {
            return _leaderboardLastWeek.GetRank();
        }

        public TournamentUserData GetPlayerLastWeek()
        {
            return _leaderboardLastWeekRanking.GetPlayer();
        }

        public int GetLeaderBoardRank()
        {
            return _leaderboardNormal.GetRank();
        }

        public int GetRankLeaderBoardRank()
        {
            return _leaderboardRanking.GetRank();
        }

        public int GetRemainingDayCount()
        {
            // Counts the days until next Monday in UTC, with Monday itself counting as 7: Sunday
            // (0) gives 8 % 7 = 1, Monday (1) gives 0 and so 7, and Saturday (6) gives 2.
            int result = (8 - (int)DateTime.UtcNow.DayOfWeek) % 7;
            return result == 0 ? 7 : result;
        }

        public int GetRemainingMinuteCount()
        {
            if (_isWeekly)
            {
                // Takes the whole remaining days in minutes, less the minutes already past today:
                // Sunday at 12:00 UTC gives 1440 * 1 - 720 = 720.
                return (int)(1440 * GetRemainingDayCount() - DateTime.UtcNow.TimeOfDay.TotalMinutes);
            }
            return (int)(1440 - DateTime.UtcNow.TimeOfDay.TotalMinutes);
        }

        public void Authenticate()
        {
        }

        public void Refresh()
        {
            _leaderboardNormal.Refresh();
            _leaderboardRanking.Refresh();
            _leaderboardLastWeek.Refresh();
            _leaderboardLastWeekRanking.Refresh();
        }

        public bool IsTournamentWeekly()
        {
            return _isWeekly;
        }

        public bool IsTournamentAvailable()
        {
            return GameServices.GetBackendService().IsAuthenticated && _leaderboardNormal.HasLeaderboard();
        }

        public void PrepareLeaderBoards()
        {
            // The session check runs before the authentication check, so a new period resets local
            // stars even when the backend is not authenticated.
            CheckForTournamentSession();
            if (!GameServices.GetBackendService().IsAuthenticated)
            {
                return;
            }
            // Returns early while the current board is still loading, so overlapping calls do not
            // start a second round of fetches.
            if (_leaderboardNormal.IsLoading())
            {
                return;
            }
            GameEvents.RaiseLeaderboardLoadingEvent();
            UpdatePlayerProfileData();
            _leaderboardNormal.Fetch();
            _leaderboardRanking.Fetch();
            _leaderboardLastWeek.Fetch();
            _leaderboardLastWeekRanking.Fetch();
        }

        void OnLeaderboardFetched()
        {
            // Adding 0 to the attempted score resubmits the stored score unchanged.
            if (_firstFetch)
            {
                AddScore(0);
            }
            
            if( _leaderboardNormal.GetPlayer()  != null )
            {
                CheckForHighestBadge(_leaderboardNormal.GetPlayer().Badge);
            }
            CheckIfAllLeaderboardsLoaded();
        }

        void OnLeaderboardLastWeekRankingFetched()
        {
            // A value of 1, set when a new period begins, becomes 2 if the player had stars on
            // last week's board and 0 otherwise.
            if (PlayerUtils.GetGame().player.currentTournamentEnded == 1)
            {
                TournamentUserData lastWeekPlayer = GetPlayerLastWeek();
                if (lastWeekPlayer != null && lastWeekPlayer.StarCount > 0)
                {
                    PlayerUtils.GetGame().player.currentTournamentEnded = 2;
                }
                else
                {
                    PlayerUtils.GetGame().player.currentTournamentEnded = 0;
                }
            }
            CheckIfAllLeaderboardsLoaded();
        }

        void OnLeaderboardFetchFail()
        {
            GameEvents.RaiseLeaderboardFailedEvent();
        }

        void CheckIfAllLeaderboardsLoaded()
        {
            if (_leaderboardNormal.IsLoaded() && _leaderboardRanking.IsLoaded() && _leaderboardLastWeek.IsLoaded() && _leaderboardLastWeekRanking.IsLoaded())
            {
                GameEvents.RaiseLeaderboardLoadedEvent();
            }
        }

        public void UpdatePlayerProfileData()
        {
            GameServices.GetBackendService().GetPlayerProfileData(OnPlayerProfileSuccess, OnPlayerProfileFail);
        }

        void OnPlayerProfileSuccess(PlayerProfileData playerProfileData)
        {
            _country = playerProfileData.Country;
            // "N/A" maps to the "_" flag code, and any other country code is lowercased.
            string countryCode = _country != "N/A" ? _country.ToLower() : "_"; 
            UiUtils.UpdateFlag(countryCode);
        }

        void OnPlayerProfileFail(GameBackendServiceException exception)
        {
            
        }

        public void SetName(string playerName)
        {
            // The name is kept here until the backend answers, because the success callback
            // receives no name.
            _attemptedPlayerName = playerName;
            GameServices.GetBackendService().SetDisplayName(playerName, false, OnSetNameSuccess, OnSetNameFail);
        }

        void OnSetNameSuccess()
        {
            PlayerUtils.GetGame().player.tournamentPlayerName = _attemptedPlayerName;
            PlayerUtils.GetGame().player.didChangePlayerName = true;
            GameServices.GetTournamentService().Refresh();
            UiUtils.UpdateTournamentName();
            GameEvents.RaiseSetNameSuccessEvent();

            AnalyticsUtils.SendNameChangeEvent(_attemptedPlayerName);
        }

        void OnSetNameFail(GameBackendServiceException ex)
        {
            GameEvents.RaiseSetNameFailedEvent();
        }

        public void AddScore(int score)
        {
            // Adds to the last attempted score, not the confirmed one, so AddScore(3) after
            // SetScore(10) submits 13.
            score = _attemptedScore + score;
            SetScore(score);
        }

        public void SetScore(int score)
        {
            _attemptedScore = score;
            // The session check runs after the score is stored, so if a new period has begun it
            // resets the stored score to 0 before UpdateScore runs.
            CheckForTournamentSession();
            // Local stars and UI update before the leaderboard and star-limit checks, so they
            // change even when nothing is submitted.
            UpdateScore();
            if (!_leaderboardNormal.HasLeaderboard())
            {
                Debug.Log("Could not find leaderboard.");
                return;
            }
            if (!PlayerUtils.HaveEnoughStarForTournament())
            {
                Debug.Log("You need " + Constants.TOURNAMENT_STAR_LIMIT + " stars to join to tournament. You have " + PlayerUtils.GetGame().player.stars);
                return;
            }

            _leaderboardNormal.GetData().SetScore(_attemptedScore, PlayerUtils.GetGame().player.highestBadge, PlayerUtils.GetGame().player.tournamentPlayerName, OnSetScore, OnSetScoreError);
        }

        public int GetScore()
        {
            return _userScore;
        }

        void OnSetScore()
        {
            // The first success only ends the first-fetch phase, since that submit came from a
            // fetch. Later successes refetch so the boards show the new score.
            if (_firstFetch)
            {
                _firstFetch = false;
            }
            else
            {
                PrepareLeaderBoards();
            }
        }

        /// <summary>
        /// A prohibited display name resets the local name, and the boards are refetched either
        /// way. A refused first submit also ends the first fetch, so the refetch does not submit again.
        /// </summary>
        void OnSetScoreError(GameBackendServiceException exception)
        {
            if (exception == null)
            {
                return;
            }
            if (exception.rawAsJSON != null && exception.rawAsJSON.Contains("ERROR_DISPLAY_NAME_PROHIBITED"))
            {
                PlayerUtils.ResetPlayerName();
            }
            _firstFetch = false;
            PrepareLeaderBoards();
        }

        void OnSetScoreSuccess()
        {

        }

        void UpdateScore()
        {
            _userScore = _attemptedScore;
            PlayerUtils.SetStars(_userScore, true);
            UiUtils.UpdateStarCount();
            UiUtils.UpdateTournamentName();
            CheckForBadge();
        }

        public void CheckForTournamentSession()
        {
            // When no score is recorded yet, both scores are seeded from the player's saved stars.
            if (_userScore == 0 && _attemptedScore == 0)
            {
                _attemptedScore = PlayerUtils.GetGame().player.stars;
                _userScore = _attemptedScore;
            }

            DateTime dateTime = DateTime.UtcNow;
            DateTime tournamentStartDate = dateTime;
            if (_isWeekly)
            {
                // Steps back to this week's Monday: DayOfWeek 3 (Wednesday) gives 2 days back, and
                // Sunday maps to 6.
                int dayNumber = ((int)dateTime.DayOfWeek) - 1;
                if (dayNumber < 0)
                {
                    dayNumber = 6;
                }
                tournamentStartDate = dateTime.AddDays(-1 * dayNumber);
            }

            // A period is identified by the day of the year it starts on. A mismatch with the
            // saved day means a new period: score, stars and the current badge are zeroed, and the
            // tournament is marked as ended.
            int dayOfYear = tournamentStartDate.DayOfYear;
            if (dayOfYear != PlayerUtils.GetGame().player.lastTournamentDay)
            {
                _attemptedScore = 0;
                _userScore = 0;
                PlayerUtils.GetGame().player.currentTournamentBadge = 0;
                PlayerUtils.GetGame().player.lastTournamentDay = dayOfYear;

                PlayerUtils.GetGame().player.stars = _userScore;
                UiUtils.UpdateStarCount();
                PlayerUtils.GetGame().player.currentTournamentEnded = 1;
            }
        }

        void CheckForBadge()
        {
            PlayerData player = PlayerUtils.GetGame().player;
            // Badge id 0 means no badge. Lower nonzero ids rank higher, as the comparisons here
            // and in CheckForHighestBadge show.
            int badgeCurrent = TournamentUtils.CalculateBadge(player.stars);
            if (badgeCurrent == 0)
            {
                return;
            }
            // A lower id than the stored one, or any badge when none is stored, counts as a gain.
            // Here it is stored and reported only for ids above 50.
            if (badgeCurrent < player.currentTournamentBadge || player.currentTournamentBadge == 0)
            {
                if (badgeCurrent > 50)
                {
                    //upgrade
                    PlayerUtils.GetGame().player.currentTournamentBadge = badgeCurrent;
                    PlayerUtils.GetGame().player.userGainedNewBadge = badgeCurrent;
                    int stage = badgeCurrent <= 50 ? 0 : player.stageLevel;
                    AnalyticsUtils.SendBadgeEarnEvent(TournamentUtils.GetBadgeName(badgeCurrent), TournamentUtils.GetBadgeName(player.highestBadge), _country, stage);
                }
            }
            // The highest badge is updated whether or not the current badge changed.
            CheckForHighestBadge(badgeCurrent);
        }

        /// <summary>
        /// Keeps the lowest nonzero id seen as the highest badge; an incoming 0 (no badge) leaves it.
        /// </summary>
        void CheckForHighestBadge(int badgeId = 0)
        {
            PlayerData player = PlayerUtils.GetGame().player;
            if (badgeId != 0 && (badgeId < player.highestBadge || player.highestBadge == 0))
            {
                PlayerUtils.GetGame().player.highestBadge = badgeId;
            }
        }
    }
}
