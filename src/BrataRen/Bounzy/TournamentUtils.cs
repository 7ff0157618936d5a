/*
 * Maps tournament badge ids to names and translations, and star totals to badge ids. Ids 1 to
 * TOURNAMENT_TOP_RANK_COUNT are rank badges and the next five are named tiers; CalculateBadge
 * yields ids above the rank range, or 0.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.Context;
using I2.Loc;
using UnityEngine;

namespace BrataRen.Bounzy
{
  public static class TournamentUtils
  {
		static string[] _badgeNames = new string[] {"Diamond", "Platinum", "Gold", "Silver", "Bronze"};
    
    public static string GetBadgeName(int badgeId)
    {
      var badge = string.Empty;

      if (badgeId > 0 && badgeId <= Constants.TOURNAMENT_TOP_RANK_COUNT)
      {
        badge = "Rank_" + badgeId;
      }
      else if (badgeId > Constants.TOURNAMENT_TOP_RANK_COUNT && badgeId <= Constants.TOURNAMENT_TOP_RANK_COUNT + _badgeNames.Length)
      {
        // With a top-rank count of 10, id 11 gives 11 % 10 - 1 = 0, Diamond; ids outside both
        // ranges stay empty.
        badge = _badgeNames[(badgeId % Constants.TOURNAMENT_TOP_RANK_COUNT) - 1];
      }

      return badge;
    }

    public static string GetBadgeNameForEvent(int badgeId)
    {
      return "Badge_" + GetBadgeName(badgeId);
    }

    public static string GetBadgeNameTranslated(int badgeId)
    {
      var badgeName = GetBadgeName(badgeId);

      // An empty name skips localization and stays empty.
      return string.IsNullOrEmpty(badgeName) ? string.Empty : ScriptLocalization.Get("key_ChestHunt" + badgeName);
    }

    public static int CalculateBadge(int stars)
    {
      var id = 0;

      for (var i = 0; i < Constants.TOURNAMENT_BADGE_STAR_LIMITS.Length; i++)
      {
        if (stars >= Constants.TOURNAMENT_BADGE_STAR_LIMITS[i])
        {
          // The last limit met in array order sets the id; with five limits and a top count of 10,
          // meeting index 4 gives 1 + 10 = 11. Meeting no limit leaves 0.
          id = (Constants.TOURNAMENT_BADGE_STAR_LIMITS.Length - i) + Constants.TOURNAMENT_TOP_RANK_COUNT;
        }
      }

      return id;
    }
  }
}
