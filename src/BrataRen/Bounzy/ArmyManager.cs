/*
 * Listens to UnitRow's static buy, sell and upgrade events while this object exists and reports
 * each one as an analytics UI event. A click is dropped if it comes within
 * Constants.BUTTON_TIMEOUT seconds of the last accepted click.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class ArmyManager : MonoBehaviour
    {
        private void Awake()
        {
            UnitRow.OnBuy += OnBuy;
            UnitRow.OnSell += OnSell;
            UnitRow.OnUpgrade += OnUpgrade;
        }

        private void OnDestroy()
        {
            // The events are static, so without unsubscribing they would keep calling this
            // destroyed instance.
            UnitRow.OnBuy -= OnBuy;
            UnitRow.OnSell -= OnSell;
            UnitRow.OnUpgrade -= OnUpgrade;
        }

        /// <summary>
        /// Shared by all three handlers, so a quick buy also blocks a sell or upgrade that follows
        /// it within the timeout.
        /// </summary>
        private float lastClick = 0;

        private void OnBuy(string unitId)
        {
            if(lastClick > Time.time - Constants.BUTTON_TIMEOUT)
                return;             
            lastClick = Time.time;
            
            AnalyticsUtils.SendUIEvent("buy", "barracks_menu");
        }
        
        private void OnSell(string unitId)
        {
            if(lastClick > Time.time - Constants.BUTTON_TIMEOUT)
                return;            
            lastClick = Time.time;
            
            AnalyticsUtils.SendUIEvent("sell", "barracks_menu");
        }
        
        private void OnUpgrade(string unitId)
        {
            if(lastClick > Time.time - Constants.BUTTON_TIMEOUT)
                return;            
            lastClick = Time.time;
            
            AnalyticsUtils.SendUIEvent("upgrade", "forge_menu");
        }
    }
}
