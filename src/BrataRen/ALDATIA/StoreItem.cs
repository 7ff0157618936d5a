/*
 * Plain record for one store entry, filled from JSON by StoreFactory, carrying display text, an
 * icon resource path, a price with its currency or a preformatted price text, gold and diamond
 * amounts, pack data and an IAP flag.
 */
using BrataRen.Framework.Services;
using BrataRen.Bounzy;
using I2.Loc;
using UnityEngine;

namespace BrataRen.ALDATIA
{
    public class StoreItem
    {
        public string id;
        public string amount;
        public string contents;
        public string iconPath;
        public int price;
        public Currency priceCurrency;
        public string priceText;
        public int diamonds;
        public int gold;
        public int packID;
        public PackType type;
        public bool isIAP;

        public override string ToString()
        {
            return "ID: " + id + "\nName: " + amount + "\nType: " + type + "\nPrice Text: " + priceText;
        }
    }

}
