/*
 * Sets up one store button from a StoreItem. It wires the click to a callback and shows the price,
 * with a gold or diamond icon for in-game currencies or with the icon hidden and priceText shown
 * for real-money items. It then tracks the player's balance through PlayerUtils.OnCurrencyChanged.
 * When the balance in the item's currency reaches the price, the background turns green and the
 * button is enabled; otherwise it is grey and disabled. OnDestroy unsubscribes from the balance
 * event.
 */
using BrataRen.Bounzy;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class StoreItemButtonController : MonoBehaviour
    {
        [Serializable]
        private struct Elements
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

        [SerializeField]
        private Elements _elements;

        private Currency itemCurrency;
        private int itemValue;

        private Sprite green;
        private Sprite grey;

        /// <summary>
        /// Each call adds another click listener and another OnCurrencyChanged subscription, and
        /// OnDestroy removes only one subscription.
        /// </summary>
        public void Initialize(StoreItem item, Action<StoreItem> OnButtonClicked, int index)
        {
            if(_elements.button != null)
            {
                // The lambda captures item, so the callback receives this button's own item.
                _elements.button.onClick.AddListener(() => { OnButtonClicked(item); });
            }

            if(_elements.price != null && _elements.priceIcon != null)
            {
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
                }
            }

            itemCurrency = item.priceCurrency;
            itemValue = item.price;

            green = Resources.Load<Sprite>("Sprites/UI-Button-Green-M");
            grey = Resources.Load<Sprite>("Sprites/UI-Button-Grey-M");

            PlayerUtils.OnCurrencyChanged += OnCurrencyChanged;
            // Applies the current balance at once instead of waiting for the next change.
            OnCurrencyChanged(itemCurrency, PlayerUtils.GetCurrency(itemCurrency));
        }

        private void OnDestroy()
        {
            PlayerUtils.OnCurrencyChanged -= OnCurrencyChanged;
        }

        private void OnCurrencyChanged(Currency currency, int value)
        {
            if (currency == itemCurrency)
            {
                Debug.Log(currency + "; " + value);

                if (_elements.background != null)
                {
                    // For example, with a price of 100, a balance of 99 gives grey and a disabled
                    // Button, and a balance of 100 gives green and an enabled one.
                    _elements.background.sprite = (value >= itemValue) ? green : grey;
                }

                if (_elements.button != null)
                {
                    // Disables the Button component itself, so it stops responding to clicks.
                    _elements.button.enabled = (value >= itemValue);
                }
            }
        }
    }
}
