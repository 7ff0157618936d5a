/*
 * List row that raises static buy, sell and upgrade events, each carrying a unit id taken from the
 * bound path.
 */
using System;
using UnityEngine;

namespace BrataRen.ALDATIA
{

    public class UnitRow : MonoBehaviour
    {
        public delegate void UnitHandler(String unitId);

        public static event UnitHandler OnBuy;
        public static event UnitHandler OnSell;
        public static event UnitHandler OnUpgrade;

        [SerializeField]
        ListItemComponentBinding binding;
        /// <summary>
        /// The id is the second dot-separated segment, so "units.archer.level" gives "archer". A
        /// path without a dot throws IndexOutOfRangeException.
        /// </summary>
        string unitId { get { return binding.path.Split('.')[1]; } }

        public void Buy()
        {
            if (OnBuy != null)
                OnBuy(unitId);
        }

        public void Sell()
        {
			// Selling is blocked while the main menu's tutorial runs; buying and upgrading are
			// not.
			if (MainMenu.tutorialController!= null && MainMenu.tutorialController.isRunning) {
				return;
			}

            if (OnSell != null)
                OnSell(unitId);
        }

        public void Upgrade()
        {
            if (OnUpgrade != null)
                OnUpgrade(unitId);
        }

        
    }

}
