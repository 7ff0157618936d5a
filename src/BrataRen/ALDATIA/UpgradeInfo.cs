/*
 * Upgrade availability results with fixed values; AVAILABLE is zero.
 */
namespace BrataRen.Bounzy
{
	public enum UpgradeInfo
	{
		AVAILABLE = 0,
        INSUFFICENT_LEVEL = 1,
        INSUFFICENT_CURRENCY = 2,
		MAX_LEVEL = 3,
        NOT_YET_UNLOCKED = 4,
        TICKET_PASS = 5,
		/// <summary>
		/// Alias of MAX_LEVEL, both 3, so ToString on 3 may give either name.
		/// </summary>
		MAXED = MAX_LEVEL


		
	}
}
