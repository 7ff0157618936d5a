/*
 * Stores each unlock as a boolean in the game database, under the unlock prefix plus the hat id.
 * The chosen hat is stored as one string under its own key.
 */
namespace BrataRen.Bounzy
{
	// The mage's hats; the default one is always unlocked, the others by purchase (UnlockHat).
	public class HatFactory
	{
		public static HatFactory Instance { get; } = new HatFactory();

		/// <summary>
		/// The default hat comes first in the list; the list is fixed and shared.
		/// </summary>
		static readonly string[] hats = { Constants.HatConstants.DEFAULT_HAT_ID, "HatViking" };

		public string[] GetHats()
		{
			return hats;
		}

		public bool IsHatUnlocked(string hatId)
		{
			// The default hat short-circuits the lookup, so it counts as unlocked even when no
			// flag is stored.
			return hatId == Constants.HatConstants.DEFAULT_HAT_ID || GameServices.GetDB().GetBool(Constants.HAT_UNLOCK_PREFIX_KEY + hatId, false);
		}

		public void UnlockHat(string hatId)
		{
			GameServices.GetDB().SetBool(Constants.HAT_UNLOCK_PREFIX_KEY + hatId, true, true);
		}

		public void SelectHat(string hatId)
		{
			GameServices.GetDB().SetString(Constants.HatConstants.SELECTED_HAT_ID, hatId, true);
		}
	}
}
