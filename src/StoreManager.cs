/*
 * Holds one-time purchase flags, saves each to the game DB when it is first set, and raises
 * OnStoreUpdate. Repeat calls return early without raising the event. Start reloads only
 * hasRemoveAds and subscribes to the store's OnPurchaseProduct, and Destroy removes that
 * subscription, so the two calls must be paired.
 */
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.StoreSystem;
using System;
using UnityEngine;

public class StoreManager : IProvider, IService
{
    public event EventHandler OnStoreUpdate;

    private const string COIN_DOUBLER_KEY = "has_coin_doubler";
    private const string REMOVE_ADS_KEY = "has_remove_ads";
    private const string STARTER_PACK_KEY = "has_starter_pack";

    public bool hasCoinDoubler { get; private set; }
    public bool hasRemoveAds { get; private set; }
    public bool hasStarterPack { get; private set; }

    public void OnBuyCoinDoubler()
    {
        if(hasCoinDoubler)
        {
            return;
        }

        hasCoinDoubler = true;
        GameServices.GetDB().SetBool(COIN_DOUBLER_KEY, true, true);

        OnStoreUpdate?.Invoke(this, EventArgs.Empty);
    }

    public void OnBuyRemoveAds()
    {
        if(hasRemoveAds)
        {
            return;
        }

        hasRemoveAds = true;
        GameServices.GetDB().SetBool(REMOVE_ADS_KEY, true, true);
        GameServices.GetDB().SetBool(SettingsType.ADS_ENABLED.ToString(), false, true);

        OnStoreUpdate?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The body is empty, so store purchase events change no flags.
    /// </summary>
    private void HandleOnPurchaseProduct(Product product)
    {
    }

    public void Awake()
    {
    }

    public void Start()
    {
        // hasCoinDoubler and hasStarterPack are not reloaded here and start false on each run.
        hasRemoveAds = GameServices.GetDB().GetBool(REMOVE_ADS_KEY, false);

        GameServices.GetStore().OnPurchaseProduct += HandleOnPurchaseProduct;
    }

    public void Destroy()
    {
        GameServices.GetStore().OnPurchaseProduct -= HandleOnPurchaseProduct;
    }
}
