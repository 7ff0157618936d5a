/*
 * Fills one store button from a StoreItem and keeps it in step with the player's balance in that
 * item's currency. Initialize writes the text, icon and price elements, wires the click callback
 * and records the item's currency and price. It then subscribes to PlayerUtils.OnCurrencyChanged
 * and calls the handler once with the current balance, so the button starts in the right state
 * without waiting for a change. The handler makes the button green and enabled when the balance
 * covers the price, and grey and disabled otherwise.
 */
using System;
using BrataRen.Framework.Services;
using BrataRen.Bounzy;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace BrataRen.ALDATIA
{
    public class StoreItemButtonController : MonoBehaviour
    {
        [SerializeField]
        private Elements _elements;

        private Currency itemCurrency;
        private int itemValue;

        private Sprite green;
        private Sprite grey;

        /// <summary>
        /// Each element is checked for null before use, so a prefab may leave any of them
        /// unassigned.
        /// </summary>
        public void Initialize(StoreItem item, Action<StoreItem> OnButtonClicked, int index)
        {
            if (_elements.amount != null)
            {
                _elements.amount.text = item.amount;
            }

            if (_elements.contents != null)
            {
                // The key is the fixed prefix with contents appended; contents "A" gives the key
                // "key_StorePopupA".
                _elements.contents.text = ScriptLocalization.Get("key_StorePopup" + item.contents);
            }

            if (_elements.icon != null)
            {
                _elements.icon.sprite = Resources.Load<Sprite>(item.iconPath);
                _elements.icon.SetNativeSize();
            }

            if (_elements.price != null && _elements.priceIcon != null)
            {
                // Soft and Hard show the numeric price with the gold or diamond icon. Real hides
                // the icon and shows priceText instead. Any other currency leaves both elements
                // untouched.
                switch (item.priceCurrency)
                {
                    case Currency.Soft:
                        _elements.priceIcon.sprite = _elements.goldSprite;
                        _elements.price.text = item.price.ToString();
                        break;
                    case Currency.Hard:
                        _elements.priceIcon.sprite = _elements.diamondSprite;
                        _elements.price.text = item.price.ToString();
                        break;
                    case Currency.Real:
                        _elements.priceIcon.gameObject.SetActive(false);
                        _elements.price.text = item.priceText;
                        break;
                    default:
                        break;
                }
            }

            if (_elements.button != null)
            {
                _elements.button.onClick.AddListener(() => { OnButtonClicked(item); });
            }

            // Stored for OnCurrencyChanged, which compares balances only against this currency and
            // price.
            itemCurrency = item.priceCurrency;
            itemValue = item.price;

            green = Resources.Load<Sprite>("Sprites/UI-Button-Green-M");
            grey = Resources.Load<Sprite>("Sprites/UI-Button-Grey-M");

            // OnDestroy removes the subscription.
            PlayerUtils.OnCurrencyChanged += OnCurrencyChanged;
            OnCurrencyChanged(itemCurrency, PlayerUtils.GetCurrency(itemCurrency));
        }

        private void OnDestroy()
        {
            PlayerUtils.OnCurrencyChanged -= OnCurrencyChanged;
        }

        private void OnCurrencyChanged(Currency currency, int value)
        {
            // Changes to other currencies are ignored. With a price of 100, a balance of 99 gives
            // grey and disabled, and 100 gives green and enabled, because the test is >=.
            if (currency == itemCurrency)
            {
                Debug.Log(currency + "; " + value);
                if (_elements.background != null) 
                    _elements.background.sprite = value >= itemValue ? green : grey;

                if (_elements.button != null)
                    _elements.button.enabled = value >= itemValue;
            }
        }

        /// <summary>
        /// These are references set in the Inspector. Initialize and OnCurrencyChanged check each
        /// of them before use, except the two currency sprites, which are only assigned.
        /// </summary>
        [Serializable]
        struct Elements
        {
            public Button button;

            public TextMeshProUGUI amount;
            public TextMeshProUGUI contents;
            public Image icon;

            public TextMeshProUGUI price;
            public Image priceIcon;

            public Sprite goldSprite;
            public Sprite diamondSprite;

            public Image background;
        }
    }
}
