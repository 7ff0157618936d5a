/*
 * Config subclass that supplies a fixed Google store key string and the default product list.
 */
using UnityEngine;

using BrataRen.Framework.Services.StoreSystem;

public class StoreConfig : Config
{
    public override string GOOGLE_STOREKEY
    {
        get
        {
            return "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        }
    }

    public override Product[] defaultProducts
    {
        get
        {
            // A new array is built on each read. It holds three consumable type-1 diamond packs
            // and three non-consumable products of types 2, 3 and 4. Constructor arguments are id,
            // type, defaultPrice, localPrice, currencyText, reward and isConsumable.
            Product[] products = {
                new Product("small_diamond_pack", 1, 4.99f, "499", "USD", 0, true),
                new Product("medium_diamond_pack", 1, 9.99f, "999", "USD", 0, true),
                new Product("large_diamond_pack", 1, 49.99f, "4999", "USD", 0, true),

                new Product("bounzy_starterpack", 2, 7.99f, "500", "USD", 500, false),
                new Product("bounzy_removeads", 3, 7.99f, "50", "USD", 0, false),
                new Product("bounzy_skiprv", 4, 7.99f, "50", "USD", 0, false),
                //1 starter pack, 1 removes ads, 1 skips rv
            };

            return products;
        }
    }
}
