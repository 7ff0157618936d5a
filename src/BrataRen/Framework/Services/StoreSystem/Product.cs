/*
 * Value type describing a purchasable product. It is built either from explicit values or by
 * merging a Google Play SKU, which supplies the id, price and currency texts, with a default
 * Product that supplies type, reward, default price and the consumable flag. Products sort by the
 * numeric value of priceText.
 */
using System;

namespace BrataRen.Framework.Services.StoreSystem
{
    public struct Product : IComparable
    {
        public int type;
        public string id;
        public int reward;
        public string localPrice;
        public float defaultPrice;
        public string priceText;
        public string currencyText;
        public bool isConsumable;

        public Product(string id, int type, float defaultPrice, string localPrice, string currencyText, int reward, bool isConsumable)
        {
            this.id = id;
            this.type = type;
            this.reward = reward;
            // priceText starts as the default price formatted with the current culture; for
            // example, 4.99f gives 4.99 under an invariant culture.
            priceText = defaultPrice.ToString();
            this.localPrice = localPrice;
            this.defaultPrice = defaultPrice;
            this.currencyText = currencyText;
            this.isConsumable = isConsumable;
        }

        public Product(Prime31.GoogleSkuInfo androidSKU, Product defaultProduct)
        {
            id = androidSKU.productId;
            priceText = androidSKU.price;
            currencyText = androidSKU.priceCurrencyCode;
            localPrice = androidSKU.price;

            type = defaultProduct.type;
            reward = defaultProduct.reward;
            defaultPrice = defaultProduct.defaultPrice;
            isConsumable = defaultProduct.isConsumable;
        }

        public int CompareTo(object obj)
        {
            // Any product compares as greater than null.
            if (obj == null) return 1;

            // A boxed object that is not a Product fails the as-cast and leads to
            // ArgumentException.
            Product? otherProduct = obj as Product?;
            if (otherProduct.HasValue)
            {
                float selfPrice = 0;
                float otherPrice = 0;

                // A priceText that does not parse as a float counts as 0, so it sorts before every
                // positive price.
                float.TryParse(priceText, out selfPrice);
                float.TryParse(otherProduct.Value.priceText, out otherPrice);

                return selfPrice.CompareTo(otherPrice);
            }
            else
                throw new ArgumentException("IComparable: Object is not a Product");
        }

        public override string ToString()
        {
            return string.Format("[Product] " + id + ", price text: " + priceText);
        }
    }
}
