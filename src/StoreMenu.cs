/*
 * Runs the store screen. On appearing it pauses the game, then either fills the item buttons from
 * products the store provider has already fetched, or fetches them first and shows an accessing
 * state until the callback arrives. Each item button reports clicks to OnClickBuyItem. Real-money
 * items go through the store provider, whose success and failure callbacks grant the item or show
 * the error pop-up. Diamond-for-gold items are converted locally. Closing the store or the error
 * pop-up unpauses the game and pops the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.StoreSystem;
using BrataRen.Framework.Context;

public class StoreMenu : MenuSystem.Menu
{
    #region "Editor Fields"

    public Button StoreCloseButton;

    public TextMeshProUGUI TransactionInProgress;

    public TextMeshProUGUI AccessingStore;

    public GameObject Store;
    #endregion

    // Store
    public StoreItem[] items;
    /// <summary>
    /// Set in Start, or in OnMenuWillAppear if still null; every fetch, restore and purchase call
    /// goes through it.
    /// </summary>
    private BrataRen.Framework.Services.StoreSystem.IStore storeProvider;
    /// <summary>
    /// Set at the end of PopulateStore, so reopening the menu after products are fetched does not
    /// rebind the buttons.
    /// </summary>
    private bool isStorePopulated = false;
    float lastClick = 0;
    /// <summary>
    /// True while TogglePause(true) is in effect. It stops a second pause from overwriting
    /// previousGameStatus with PAUSED, and it lets the close handlers unpause only when needed.
    /// </summary>
    bool isPaused = false;

    // Error Message
    public GameObject ConnectionErrorPopUp;
    public Button ConnectionErrorCloseButton;
    public Button ConnectionErrorOkButton;

    // RV Pop Up Remove Ads Item Reference
    public GameObject skipRVItem;
    public GameObject removeAdsItem;
    public GameObject removeAdsLine;
    public Button skipRVButton;
    public Button removeAdsButton;
    public Button goldPack1;
    public Button goldPack2;
    public Button goldPack3;
    public Button diamondPack1;
    public Button diamondPack2;
    public Button diamondPack3;

    /// <summary>
    /// The game status captured when pausing and written back on unpause.
    /// </summary>
    private GameStatus previousGameStatus;

    void Start()
    {
        storeProvider = GameServices.GetStore();
        StoreCloseButton.onClick.AddListener(OnCloseStoreMenuButtonClicked);
        ConnectionErrorCloseButton.onClick.AddListener(OnCloseConnectionErrorMenuButtonClicked);
        ConnectionErrorOkButton.onClick.AddListener(OnCloseConnectionErrorMenuButtonClicked);
    }

    /// <summary>
    /// Callback from FetchProducts. It clears the accessing state either way. On success it
    /// populates the store and only then restores purchases, so restored ids can be matched against
    /// the freshly loaded items. On failure it shows the connection error pop-up, whose buttons
    /// close the whole store.
    /// </summary>
    void OnFetchProducts(bool isSuccessful)
    {
        ToggleAccessingStore(false);
        if (isSuccessful)
        {
            Debug.Log("Fetch successful");
            PopulateStore();
            storeProvider.RestorePurchases(OnRestorePurchases);
        }
        else
        {
            ConnectionErrorPopUp.SetActive(true);
        }
    }

    /// <summary>
    /// Matches each restored product to a store item by id. The inner break stops at the first
    /// matching item. Only RemoveAds and SkipRV items are acted on: their diamonds are credited as
    /// hard currency, the player is marked as having made an IAP, and the banner is hidden.
    /// </summary>
    void OnRestorePurchases(bool isSuccesful, Product[] products)
    {
        for (int i = 0; i < products.Length; i++)
        {
            for (int j = 0; j < items.Length; j++)
            {
                if (products[i].id == items[j].id)
                {
                    if (items[j].type != PackType.RemoveAds && items[j].type != PackType.SkipRV)
                    {
                        // Currency packs are consumed when bought and are not credited again on restore
                        break;
                    }

                    GameServices.GetAudioService().PlayEffect("purchasesuccessful");
                    BrataRen.Bounzy.PlayerUtils.EarnCurrency(items[j].diamonds, Currency.Hard);
                    BrataRen.Bounzy.AnalyticsUtils.SendEconEarnEvent("iap", 0, Currency.Hard, items[j].diamonds);
                    BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("success", "store_menu", items[j].id);
                    BrataRen.Bounzy.PlayerUtils.SetDidIAP(true, true);
                    GameServices.GetAdManager().HideBanner();
                    break;
                }
            }
        }
    }

    private void PopulateStore()
    {
        Debug.Log("Populating store");
        // The item list comes from the shared game context under "store_data" and replaces
        // whatever the serialized items array held.
        items = (StoreItem[])Context.GetInstance().GetData("game_context", "store_data");
        Debug.Log("Items length: " + items);
        Debug.Log("Store is populated with " + items.Length + " items");
        Debug.Log("Did fetch products: " + GameServices.GetStore().didFetchProducts);
        for (int i = 0; i < GameServices.GetStore().products.Length; i++)
        {
            Debug.Log(GameServices.GetStore().products[i]);
        }

        for (int i = 0; i < items.Length; i++)
        {
            Debug.Log(items[i]);
            // Only IAP items get a store price, formatted as local price, a space, then currency
            // text. If the provider has no product with that id, the item keeps its current
            // priceText.
            if (items[i].isIAP)
            {
                Debug.Log("Requested item ID: " + items[i].id + ": " + GameServices.GetStore().GetProductWithID(items[i].id).HasValue);
                Product? p = GameServices.GetStore().GetProductWithID(items[i].id);
                if (p.HasValue == true)
                {
                    items[i].priceText = p.Value.localPrice + " " + p.Value.currencyText;
                }
            }

            // Each known id binds to its fixed button and passes its index i. Items whose id is
            // not listed here get no button at all.
            switch (items[i].id)
            {
                case "small_gold_pack":
                    goldPack1.GetComponent<StoreItemButtonController>().Initialize(items[i], OnClickBuyItem, i);
                    break;
                case "medium_gold_pack":
                    goldPack2.GetComponent<StoreItemButtonController>().Initialize(items[i], OnClickBuyItem, i);
                    break;
                case "large_gold_pack":
                    goldPack3.GetComponent<StoreItemButtonController>().Initialize(items[i], OnClickBuyItem, i);
                    break;
                case "small_diamond_pack":
                    diamondPack1.GetComponent<StoreItemButtonController>().Initialize(items[i], OnClickBuyItem, i);
                    break;
                case "medium_diamond_pack":
                    diamondPack2.GetComponent<StoreItemButtonController>().Initialize(items[i], OnClickBuyItem, i);
                    break;
                case "large_diamond_pack":
                    diamondPack3.GetComponent<StoreItemButtonController>().Initialize(items[i], OnClickBuyItem, i);
                    break;
                case "bounzy_removeads":
                    removeAdsItem.GetComponent<StoreItemButtonController>().Initialize(items[i], OnClickBuyItem, i);
                    break;
                case "bounzy_skiprv":
                    skipRVItem.GetComponent<StoreItemButtonController>().Initialize(items[i], OnClickBuyItem, i);
                    break;
            }
        }

        if (PlayerUtils.HasRemoveAds())
        {
            DisableRemoveAdsButton();
        }

        string rvGroup = GameServices.GetDB().GetString("rewarded_video", "control");
        bool isStarterPackOfferDone = GameServices.GetDB().GetBool("starter_pack_offer_expired", false);
        // With the DB defaults ("control", false) the offer stays hidden. Example: group
        // "rewarded_iap", SkipRV not owned, starter offer expired and stage 4 gives shown; the
        // same player at stage 3 gives hidden.
        bool shouldShow = rvGroup.Equals("rewarded_iap") && // IAP Rewaded must be in the variant
                          !PlayerUtils.HasSkipRV() && // The player does not own the feature yet
                          (isStarterPackOfferDone || PlayerUtils.HasStarterPack()) && // The starter offer has expired or the player owns the starter pack
                          PlayerUtils.GetCurrentStage() >= 4;

        ToggleSkipRVButton(shouldShow);

        isStorePopulated = true;
    }

    /// <summary>
    /// Hides the remove-ads entry and its separator line, and clears the listeners on
    /// removeAdsButton.
    /// </summary>
    void DisableRemoveAdsButton()
    {
        removeAdsItem.SetActive(false);
        removeAdsLine.SetActive(false);
        removeAdsButton.onClick.RemoveAllListeners();
    }

    void ToggleSkipRVButton(bool value)
    {
        skipRVItem.SetActive(value);
    }

    /// <summary>
    /// Click handler given to every item button. IAP items go to the store provider with the
    /// transaction overlay up until a callback clears it. The failure lambda captures item.id
    /// because the failure callback receives only the error. Non-IAP items are converted at once by
    /// BuyItem.
    /// </summary>
    private void OnClickBuyItem(StoreItem item)
    {
        BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("item_clicked", "store_menu", item.id);

        if (item.id == "bounzy_skiprv")
        {
            BrataRen.Bounzy.AnalyticsUtils.SendOfferEvent("skip_rewarded_offer", "click");
        }

        if (item.isIAP)
        {
            ToggleTransactionInProgress(true);
            storeProvider.PurchaseProductWithID(item.id, OnIAPItemPurchaseSuccess,
            (StoreError storeError) =>
            {
                OnIAPItemPurchaseFail(storeError, item.id);
            });
        }
        else
        {
            BuyItem(item);
        }
    }

    /// <summary>
    /// Purchase success callback. It clears the overlay, then finds the item by product id.
    /// RemoveAds and SkipRV grant their feature, and any other type credits the item's diamonds as
    /// hard currency. After that it hides the remove-ads and skip-RV entries if the player now owns
    /// them, and it always reports true.
    /// </summary>
    bool OnIAPItemPurchaseSuccess(BrataRen.Framework.Services.StoreSystem.Product product)
    {
        ToggleTransactionInProgress(false);
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].id == product.id)
            {
                GameServices.GetAudioService().PlayEffect("purchasesuccessful");
                if (items[i].type == PackType.RemoveAds)
                {
                    BrataRen.Bounzy.PlayerUtils.AddRemoveAds();
                }
                else if (items[i].type == PackType.SkipRV)
                {
                    BrataRen.Bounzy.PlayerUtils.AddSkipRV();
                    BrataRen.Bounzy.AnalyticsUtils.SendOfferEvent("skip_rewarded_offer", "success");
                }
                else
                {
                    BrataRen.Bounzy.PlayerUtils.EarnCurrency(items[i].diamonds, Currency.Hard);
                    BrataRen.Bounzy.AnalyticsUtils.SendEconEarnEvent("iap", 0, Currency.Hard, items[i].diamonds);
                }
                BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("success", "store_menu", items[i].id);
            }

            if (PlayerUtils.HasRemoveAds())
            {
                DisableRemoveAdsButton();
            }

            if (PlayerUtils.HasSkipRV())
            {
                ToggleSkipRVButton(false);
            }
        }

        CheckForIAP();

        return true;
    }

    /// <summary>
    /// Purchase failure callback. It clears the overlay, logs a cancelled purchase as "cancel" and
    /// the other listed errors as "fail", and sends no funnel event for unlisted values. In every
    /// case it then plays the failure sound and shows the connection error pop-up.
    /// </summary>
    void OnIAPItemPurchaseFail(StoreError storeError, string itemID)
    {
        ToggleTransactionInProgress(false);

        switch (storeError)
        {
            case StoreError.PRODUCTS_NOT_FETCHED:
                BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
            case StoreError.PRODUCT_NOT_AVAILABLE:
                BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
            case StoreError.PURCHASE_CANCELLED:
                BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("cancel", "store_menu", itemID);
                break;
            case StoreError.ALREADY_OWNED:
                BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
            case StoreError.STORE_ERROR:
                BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
            case StoreError.OFAC_ERROR:
                BrataRen.Bounzy.AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
                break;
        }
        GameServices.GetAudioService().PlayEffect("purchasefailed");
        ConnectionErrorPopUp.SetActive(true);
        if (itemID == "bounzy_skiprv")
        {
            BrataRen.Bounzy.AnalyticsUtils.SendOfferEvent("skip_rewarded_offer", "fail");
        }
    }

    /// <summary>
    /// Converts diamonds to gold: spends item.price of hard currency and credits item.gold of soft
    /// currency only if that spend succeeds. Example with price 10 and gold 500: a player holding 8
    /// diamonds sees no change and no sound; a player holding 12 ends with 2 diamonds and 500 more
    /// gold.
    /// </summary>
    private void BuyItem(StoreItem item)
    {
        Debug.Log("buyitem");
        if (BrataRen.Bounzy.PlayerUtils.SpendCurency(item.price, Currency.Hard))
        {
            BrataRen.Bounzy.PlayerUtils.EarnCurrency(item.gold, Currency.Soft);
            BrataRen.Bounzy.AnalyticsUtils.SendEconEarnEvent("convert", 0, Currency.Soft, item.gold);
            BrataRen.Bounzy.AnalyticsUtils.SendEconSpendEvent("convert", "diamond", 0, Currency.Hard, item.price);
            GameServices.GetAudioService().PlayEffect("purchasesuccessful");
        }
    }

    private void OnCloseStoreMenuButtonClicked()
    {
        GameServices.GetAudioService().PlayEffect("uitap");
        BrataRen.Bounzy.AnalyticsUtils.SendUIEvent("close", "store_menu");

        // Unpauses before popping, so the time scale and game status are back before the next menu
        // shows.
        if (isPaused == true)
        {
            TogglePause(false);
        }

        _menuManager.Pop();
    }

    private void OnCloseConnectionErrorMenuButtonClicked()
    {
        ConnectionErrorPopUp.SetActive(false);

        if (isPaused == true)
        {
            TogglePause(false);
        }

        // Dismissing the error pop-up closes the store as well.
        _menuManager.Pop();
    }

    /// <summary>
    /// While a purchase is pending, the store content and close button are hidden, so nothing else
    /// can be bought and the menu cannot be closed until a callback arrives; ToggleAccessingStore
    /// does the same during a fetch.
    /// </summary>
    void ToggleTransactionInProgress(bool value)
    {
        TransactionInProgress.gameObject.SetActive(value);
        StoreCloseButton.gameObject.SetActive(!value);
        Store.SetActive(!value);
    }

    void ToggleAccessingStore(bool value)
    {
        AccessingStore.gameObject.SetActive(value);
        StoreCloseButton.gameObject.SetActive(!value);
        Store.SetActive(!value);
    }

    internal override void Present(System.Action onComplete)
    {
        onComplete();
    }

    void OnDestroy()
    {
        // Removes the listeners that Start added.
        StoreCloseButton.onClick.RemoveListener(OnCloseStoreMenuButtonClicked);
        ConnectionErrorCloseButton.onClick.RemoveListener(OnCloseConnectionErrorMenuButtonClicked);
        ConnectionErrorOkButton.onClick.RemoveListener(OnCloseConnectionErrorMenuButtonClicked);
    }

    internal override void OnMenuWillAppear()
    {
        base.OnMenuWillAppear();
        CheckForIAP();

        // Pauses the game for as long as the store is open.
        if (isPaused == false)
        {
            TogglePause(true);
        }

        // Covers the case where the menu appears before Start has set the provider.
        if (storeProvider == null)
        {
            storeProvider = GameServices.GetStore();
        }

        // If products are already fetched, the store is populated only once; otherwise a fetch
        // starts and the accessing state stays up until OnFetchProducts.
        if (storeProvider.didFetchProducts == true)
        {
            Debug.Log("Already fetched, populating the store");
            if (isStorePopulated == false)
            {
                PopulateStore();
            }
        }
        else
        {
            Debug.Log("Did not fetch, requesting");
            storeProvider.FetchProducts(OnFetchProducts);
            ToggleAccessingStore(true);
        }

        // Repeats PopulateStore's ownership and offer checks, so the entries match current
        // ownership and stage on every appearance, even when the store is already populated.
        if (PlayerUtils.HasRemoveAds())
        {
            DisableRemoveAdsButton();
        }

        string rvGroup = GameServices.GetDB().GetString("rewarded_video", "control");
        bool isStarterPackOfferDone = GameServices.GetDB().GetBool("starter_pack_offer_expired", false);
        bool shouldShow = rvGroup.Equals("rewarded_iap") && // IAP Rewaded must be in the variant
                          !PlayerUtils.HasSkipRV() && // The player does not own the feature yet
                          (isStarterPackOfferDone || PlayerUtils.HasStarterPack()) && // The starter offer has expired or the player owns the starter pack
                          PlayerUtils.GetCurrentStage() >= 4;

        ToggleSkipRVButton(shouldShow);

        // The offer "visible" event is sent only here, once per appearance in which the offer
        // shows.
        if (shouldShow == true)
        {
            BrataRen.Bounzy.AnalyticsUtils.SendOfferEvent("skip_rewarded_offer", "visible");
        }
    }

    void CheckForIAP()
    {

    }

    internal override void OnMenuWillDisappear()
    {
        base.OnMenuWillDisappear();
    }

    /// <summary>
    /// Pausing sets the time scale to 0, which freezes scaled-time updates, and pauses looping
    /// sounds. The game status is saved and set to PAUSED only when the shared Entitas pool has a
    /// game with a gameStatus. Unpausing restores the saved status under the same check.
    /// </summary>
    void TogglePause(bool value)
    {
        if (value)
        {
            GameServices.GetAudioService().PauseLoopingSounds();
            Time.timeScale = 0;
            isPaused = true;
            if (Entitas.Pools.sharedInstance != null && Entitas.Pools.sharedInstance.game != null && Entitas.Pools.sharedInstance.game.hasGameStatus == true)
            {
                previousGameStatus = Entitas.Pools.sharedInstance.game.gameStatus.value;
                Entitas.Pools.sharedInstance.game.gameStatus.value = GameStatus.PAUSED;
            }
        }
        else
        {
            Time.timeScale = 1;
            isPaused = false;
            GameServices.GetAudioService().UnpauseLoopingSounds();
            if (Entitas.Pools.sharedInstance != null && Entitas.Pools.sharedInstance.game != null && Entitas.Pools.sharedInstance.game.hasGameStatus == true)
            {
                Entitas.Pools.sharedInstance.game.gameStatus.value = previousGameStatus;
            }
        }
    }

    /// <summary>
    /// Back closes the error pop-up if it is showing, otherwise the store; both paths unpause and
    /// pop the menu.
    /// </summary>
    internal override void OnBackButtonClicked()
    {
        base.OnBackButtonClicked();
        if (ConnectionErrorPopUp.activeSelf)
        {
            OnCloseConnectionErrorMenuButtonClicked();
        }
        else
        {
            OnCloseStoreMenuButtonClicked();
        }
    }
}
