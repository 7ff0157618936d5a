/*
 * One row in a unit list that turns button presses into static buy, sell and upgrade events, each
 * carrying the unit id read from the row's binding path.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class UnitRow : MonoBehaviour
    {
        [SerializeField]
        private ListItemComponentBinding binding;

        /// <summary>
        /// Takes the second dot-separated segment of the binding path, so "units.archer.level"
        /// gives "archer"; the path must contain at least one dot.
        /// </summary>
        string unitId
        {
            get
            {
                return binding.path.Split('.')[1];
            }
        }

        /// <summary>
        /// The events are static, so every row's presses reach the same subscribers; with no
        /// subscribers a press does nothing.
        /// </summary>
        public static event UnitHandler OnBuy;
        public static event UnitHandler OnSell;
        public static event UnitHandler OnUpgrade;

        public delegate void UnitHandler(string unitId);

        public void Buy()
        {
            if (OnBuy != null)
                OnBuy(unitId);
        }

        public void Sell()
        {
            // Selling is ignored while the tutorial is running.
            if (MainMenu.tutorialController != null && MainMenu.tutorialController.isRunning == true)
            {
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
