/*
 * Starter-pack offer popup. On appear it looks up the starter-pack product in the store for its
 * local price, and the matching store_data item for its diamond and gold amounts, and puts both
 * into the UI through UiUtils. Buying hides the content while the purchase runs. Success grants
 * the hat, both currencies and the pack flag, then saves and closes; failure shows the connection
 * error panel. Both outcomes send an offer analytics event.
 */
using BrataRen.Framework.Services.StoreSystem;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Context;
using BrataRen.Bounzy;


public class LimitedTimeOfferPopup : Menu
{
	public Button _purchaseButton;

	public Button _closeButton;
	// Start is called before the first frame update

	public GameObject ConnectionErrorPopUp;
	public Button ConnectionErrorCloseButton;
	public Button ConnectionErrorOkButton;

	/// <summary>
	/// Nullable struct: null when the store has no product for the ID, and in that case the price
	/// text is left as it was.
	/// </summary>
	private Product? _starterPackProduct;
	/// <summary>
	/// Filled from store_data on appear and read again by the success handler for the amounts to
	/// grant.
	/// </summary>
	private StoreItem _starterPackItem;

	public GameObject Content; 
	void Start()
	{


		_closeButton.onClick.AddListener(OnCloseButtonClicked);
		_purchaseButton.onClick.AddListener(OnPurchaseButtonClicked);

		ConnectionErrorCloseButton.onClick.AddListener(OnCloseConnectionErrorMenuButtonClicked);
		ConnectionErrorOkButton.onClick.AddListener(OnCloseConnectionErrorMenuButtonClicked);

	}



	internal override void Present (System.Action onComplete)
	{
	}

	internal override void OnMenuWillAppear()
	{
		// Reset on each appear, so content hidden by an earlier purchase attempt is shown again.
		ToggleTransactionInProgress(false);

		_starterPackProduct = GameServices.GetStore().GetProductWithID("bounzy_starterpack");

		StoreItem[] store =
			(StoreItem[])Context.GetInstance().GetData("game_context", "store_data");

		// The first item with the pack ID wins; if none matches, _starterPackItem keeps its
		// previous value.
		foreach (StoreItem item in store)
		{
			if (item.id == "bounzy_starterpack")
			{
				_starterPackItem = item;
				break;
			}
		}

		if (_starterPackProduct != null)
		{
			// Example: a local price of "4.99" and currency text "USD" give "4.99 USD".
			string priceText = _starterPackProduct.Value.localPrice + " " + _starterPackProduct.Value.currencyText;
			UiUtils.UpdateLimitedTimeOfferPriceText(priceText);
		}

		UiUtils.UpdateLimitedTimeOfferRewardText(_starterPackItem.diamonds, _starterPackItem.gold);

		base.OnMenuWillAppear();
	}



	private void OnCloseButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap");

		this._menuManager.Pop();
	}

	private void OnPurchaseButtonClicked()
	{
		GameServices.GetAudioService().PlayEffect("uitap");

		// Content stays hidden until one of the two callbacks runs.
		ToggleTransactionInProgress(true);

		GameServices.GetStore().PurchaseProductWithID("bounzy_starterpack", OnIAPItemPurchaseSuccess,
			delegate(StoreError storeError)
			{
				// The lambda adds the item ID so the fail handler can tag its funnel events with
				// it.
				this.OnIAPItemPurchaseFail(storeError, "bounzy_starterpack");
			});
	}

	private bool OnIAPItemPurchaseSuccess(Product product)
	{
		ToggleTransactionInProgress(false);
		GameServices.GetAudioService().PlayEffect("purchasesuccessful");

		HatFactory.Instance.UnlockHat("HatViking");
		PlayerUtils.EarnCurrency(_starterPackItem.diamonds, Currency.Hard);
		PlayerUtils.EarnCurrency(_starterPackItem.gold, Currency.Soft);
		PlayerUtils.AddStartedPack();
		// Rewards are saved before the popup is popped.
		PlayerUtils.Save();
		this._menuManager.Pop();
		
		GameServices.GetDB().SetBool("can_show_shiny_button", true);

		AnalyticsUtils.SendOfferEvent("starterPack", "success");
		return true;
	}

	private void OnIAPItemPurchaseFail(StoreError storeError, string itemID)
	{
		ToggleTransactionInProgress(false);
		AnalyticsUtils.SendOfferEvent("starterPack", "fail");
		// PURCHASE_CANCELLED is sent as "cancel" and every other listed error as "fail"; an error
		// not listed sends no funnel event.
		switch (storeError)
		{
			case StoreError.PRODUCTS_NOT_FETCHED:
				AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
				break;
			case StoreError.PRODUCT_NOT_AVAILABLE:
				AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
				break;
			case StoreError.PURCHASE_CANCELLED:
				AnalyticsUtils.SendStoreFunnelEvent("cancel", "store_menu", itemID);
				break;
			case StoreError.ALREADY_OWNED:
				AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
				break;
			case StoreError.STORE_ERROR:
				AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
				break;
			case StoreError.OFAC_ERROR:
				AnalyticsUtils.SendStoreFunnelEvent("fail", "store_menu", itemID);
				break;
		}

		GameServices.GetAudioService().PlayEffect("purchasefailed");

		// The same panel opens for every failure, cancellation included.
		ConnectionErrorPopUp.SetActive(true);
	}

	void OnCloseConnectionErrorMenuButtonClicked()
	{
		ConnectionErrorPopUp.SetActive(false);
	}
	
		void ToggleTransactionInProgress(bool value)
	{
		// true hides the content and false shows it.
		Content.gameObject.SetActive(!value);
	}
}
