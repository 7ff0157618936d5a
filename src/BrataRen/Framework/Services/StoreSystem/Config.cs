/*
 * Abstract store catalog: subclasses supply the Google store key and the product list, and the
 * lookups search that list in order.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using BrataRen.Bounzy;

namespace BrataRen.Framework.Services.StoreSystem
{
    public abstract class Config
    {
        private const string IS_FIRST_PURCHASE_KEY = "purchase_is_first_purchase";

        public abstract string GOOGLE_STOREKEY { get; }

        public abstract Product[] defaultProducts { get; }

        internal Nullable<Product> GetProductWithID(string id)
        {
            // Returns the earliest matching entry, so with duplicate IDs or types the first one
            // wins; no match gives null.
            var pds = defaultProducts.Where((pd) => pd.id == id);
            if (pds.Count() > 0)
            {
                return pds.First();
            }

            return null;
        }

        internal Nullable<Product> GetProductWithType(int type)
        {
            var pds = defaultProducts.Where((pd) => pd.type == type);
            if (pds.Count() > 0)
            {
                return pds.First();
            }

            return null;
        }

        internal string[] GetProductIDs()
        {
            return defaultProducts.Select(p => p.id).ToArray();
        }

        /// <summary>
        /// Returns true only while the stored flag is unset, and saves it as true, so every later
        /// call returns false.
        /// </summary>
        internal static bool CheckAndFireFirstPurchase()
        {
            if (!GameServices.GetDB().GetBool(IS_FIRST_PURCHASE_KEY, false))
            {
                GameServices.GetDB().SetBool(IS_FIRST_PURCHASE_KEY, true, true);
                return true;
            }

            return false;
        }
    }
}
