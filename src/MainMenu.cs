/*
 * Runs the game's main menu screen. Start wires each button to a handler, and UpdateUI keeps the
 * badges, the sound and music toggle sprites and the magic well visibility in step with player
 * data. The Menu lifecycle overrides decide when input counts: isActive and interactable buttons
 * are switched on at the end of OnMenuWillAppear and off again in OnMenuWillDisappear. Restored
 * purchases reach the menu two ways, through the restore button's callback and through the store
 * fetch started on appear, and both grant items by product id. Update ticks the tutorial
 * controller, refreshes the starter-pack countdown once per second and hides the banner ad every
 * half second.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using UnityEngine.EventSystems;
using BrataRen.Framework;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.StoreSystem;
using BrataRen.Framework.Context;
using BrataRen.DataBinding.Core;
using BrataRen.Bounzy;
using Context = BrataRen.Framework.Context.Context;

public class MainMenu : Menu
{
	public Button PlayButton;
	public Button BarracksButton;
	public Button StoreButton;
	public Button ShinyStoreButton;
    public Button GoldButton;
    public Button DiamondButton;

    public Button WallButton;
	public Button SettingsButton;
	public Button MusicButton;
	public Button SoundButton;
	public Button AboutButton;
	public Button SupportButton;
	public Button PolicyButton;
	public Button LanguageButton;
	public Button MagicWellButton;
	public Button MagicWellLockButton;
	public Button TreasuryButton;

	public Button LimitedTimeOfferButton;
	public Button HatSelectButton;
	public Button RestorePurchaseButton;

	public RectTransform[] SettingsButtons;

	public Image MagicWellBadge;
	public Image WallBadge;
	public Image BarracksBadge;

	public RectTransform settingsContainer;
	public RectTransform settingsImage;
    public RectTransform magicWellLock;

    public LevelPopup levelPopup;

	public GameObject animatedSprites;

    public GameObject liveEventButtonContainer;

    public GameObject limitedTimeOfferButtonContainer;

    public bool isSettingsOn = false;

    public ToggleSprites SoundSprites;
    public ToggleSprites MusicSprites;
    public ToggleSprites BackgroundSprites;

	private TimeSpan unlockDuration = new TimeSpan (3, 0, 0);
	private TimeSpan timeUntilUnlock;
	private bool timeFetched;
	private float fbGiftRefreshTime;
    /// <summary>
    /// Only OnMenuWillAppear sets this true; starting play or leaving the menu sets it false. While
    /// it is false, OnPlayButtonClicked and OnMenuButtonClicked return early, so taps during a
    /// transition open nothing.
    /// </summary>
    private bool isActive = false;

    private bool eventStartedPopupShown = false;

    /// <summary>
    /// Accumulates seconds for the offer countdown text. Update subtracts 1 rather than zeroing it,
    /// so the overshoot carries over: 0.98 + 0.05 = 1.03 triggers a refresh and leaves 0.03.
    /// </summary>
    private float _timePassedForLimitedTimeOffer = 0f;

    /// <summary>
    /// Advanced with unscaled time, so the banner is still hidden periodically while the time scale
    /// is zero.
    /// </summary>
    private float hideBannerTimer = 0f;

    /// <summary>
    /// Static, so the controller created in the latest Start is the one Update ticks.
    /// </summary>
    public static TutorialController tutorialController { get; private set;}

    private IStore storeProvider;

    private void Awake()
    {
        // Uses the canvasGroup inherited from Menu. All buttons stay disabled until
        // OnMenuWillAppear enables them.
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.blocksRaycasts = true;

        ToggleButtonsInteractable(false);
    }

	// Use this for initialization
	private void Start ()
	{
		PlayButton.onClick.AddListener(OnPlayButtonClicked);
        BarracksButton.onClick.AddListener(() => OnMenuButtonClicked(MenuType.Barracks, "barracks"));
        StoreButton.onClick.AddListener(() => OnMenuButtonClicked(MenuType.Store, "shop_store"));
        // Store, shiny store, gold and diamond buttons each get two listeners. The first opens
        // MenuType.Store through the isActive gate, and only its analytics label differs. The
        // second runs regardless of isActive and clears the shiny-button flag.
        StoreButton.onClick.AddListener(OnStoreButtonClicked);
        ShinyStoreButton.onClick.AddListener(() => OnMenuButtonClicked(MenuType.Store, "shop_store"));
        ShinyStoreButton.onClick.AddListener(OnStoreButtonClicked);
        GoldButton.onClick.AddListener(() => OnMenuButtonClicked(MenuType.Store, "coin_store"));
        GoldButton.onClick.AddListener(OnStoreButtonClicked);
        DiamondButton.onClick.AddListener(() => OnMenuButtonClicked(MenuType.Store, "diamond_store"));
        DiamondButton.onClick.AddListener(OnStoreButtonClicked);
        WallButton.onClick.AddListener(() => OnMenuButtonClicked(MenuType.Wall, "wall"));
		SettingsButton.onClick.AddListener(OnSettingsClicked);
        MusicButton.onClick.AddListener(() => ToggleSettingsBool(SettingsType.MUSIC));
        SoundButton.onClick.AddListener(() => ToggleSettingsBool(SettingsType.SFX));
        AboutButton.onClick.AddListener(OnAboutButtonClicked);
        SupportButton.onClick.AddListener(OnSupportButtonClicked);
		PolicyButton.onClick.AddListener(OnPolicyButtonClicked);
        LanguageButton.onClick.AddListener(OnLanguageButtonClicked);
        MagicWellButton.onClick.AddListener(OnMagicWellButtonClicked);
        MagicWellLockButton.onClick.AddListener(OnMagicWellButtonClicked);
		TreasuryButton.onClick.AddListener(OnTreasuryButtonClicked);

        LimitedTimeOfferButton.onClick.AddListener(OnLimitedTimeOfferButtonClicked);
        HatSelectButton.onClick.AddListener(OnHatSelectButtonClicked);
        RestorePurchaseButton.onClick.AddListener(OnRestorePurchaseButtonClicked);

        // OnDestroy removes this handler from the static event.
        PlayerUtils.OnPlayerLevelUp += OnPlayerLevelUp;

        UpdateUI ();

        GameServices.GetAudioService().SetMusic(Music.Menu);
		GameServices.GetAudioService().PlayMusic(1.0f, 1.0f);

        var gameData = (GameData)Context.GetInstance().GetData("game_context", "game_data");

        // Only tutorials whose type is "meta" are given to the menu's controller.
        tutorialController = new TutorialController(gameData.player.tutorials.Where(t => t.type.Equals("meta")).ToArray());
        tutorialController.InitializeMainMenuTutorials(gameData);
	}

	private void Update ()
	{
        if(tutorialController != null)
        {
            tutorialController.Update(Time.deltaTime);
        }

        OfferStatus offerStatus = GameServices.GetOffers().GetOfferStatus(OfferProvider.OFFER_STARTER_PACK, false);

        // The countdown is refreshed only while the starter-pack offer is active and the player
        // does not own the pack.
        if (offerStatus.isActive && !PlayerUtils.HasStarterPack())
        {
            _timePassedForLimitedTimeOffer += Time.deltaTime;

            if (_timePassedForLimitedTimeOffer >= 1f)
            {
                _timePassedForLimitedTimeOffer -= 1f;

                UiUtils.UpdateLimitedTimeOfferTimeText();
            }
        }

        hideBannerTimer += Time.unscaledDeltaTime;

        if (hideBannerTimer >= 0.5f)
        {
            hideBannerTimer = 0f;
            GameServices.GetAds().HideBanner();
        }
    }

    private void OnPlayButtonClicked()
	{
        // At stage level 1 Play does nothing at all, before the isActive check is reached.
        if(PlayerUtils.GetGame().player.stageLevel == 1)
        {
            return;
        }

        if(!isActive)
        {
            return;
        }

        // Cleared before the cloud transition starts, so a second tap while it plays is ignored by
        // the check above.
        isActive = false;

        ToggleButtonsInteractable(false);

        // Hiding the village and starting play happen inside the callback, after the transition
        // has brought up the in-game menu.
        Main.GetInstance().ShowMenuWithCloudAnimation(MenuType.InGame, () =>
        {
            Main.GetInstance().ToggleVillage(false);
            Main.GetInstance().Play(false);
        }, null);

        AnalyticsUtils.SendUIEvent("play", "main_menu");

		GameServices.GetAudioService().PlayEffect("play", 1.0f, 1.0f, false);
    }

    private void ToggleButtonsInteractable(bool interactable)
    {
        // Sets 17 buttons. The limited-time offer, hat select and restore purchase buttons are
        // left as they are.
        PlayButton.interactable = interactable;
        BarracksButton.interactable = interactable;
        StoreButton.interactable = interactable;
        ShinyStoreButton.interactable = interactable;
        GoldButton.interactable = interactable;
        DiamondButton.interactable = interactable;
        WallButton.interactable = interactable;
        SettingsButton.interactable = interactable;
        MusicButton.interactable = interactable;
        SoundButton.interactable = interactable;
        AboutButton.interactable = interactable;
        SupportButton.interactable = interactable;
        PolicyButton.interactable = interactable;
        LanguageButton.interactable = interactable;
        MagicWellButton.interactable = interactable;
        MagicWellLockButton.interactable = interactable;
        TreasuryButton.interactable = interactable;
    }

    private void OnLimitedTimeOfferButtonClicked()
    {
        _menuManager.PresentMenu(MenuType.LimitedTimeOfferPopup);
        AnalyticsUtils.SendOfferEvent("starterPack", "click");
    }

    private void OnHatSelectButtonClicked()
    {
        _menuManager.PresentMenu(MenuType.HatSelectPopup);
        AnalyticsUtils.SendUIEvent("hat_select_popup", "main_menu");
    }

    private void OnRestorePurchaseButtonClicked()
    {
        // The popup status is emptied before it is shown, so it does not display the previous
        // result until the store callback reports "success" or "fail".
        UiUtils.UpdateRestorePurchasesPopup(string.Empty);
        _menuManager.PresentMenu(MenuType.RestorePurchasesPopup);
        GameServices.GetStore().RestorePurchases(OnRestorePurchases);
        AnalyticsUtils.SendUIEvent("restore_purchase", "main_menu");
    }

    private void OnRestorePurchases(bool isSuccesful, Product[] products)
    {
        // The status text is set even when products is null; in that case nothing else happens.
        UiUtils.UpdateRestorePurchasesPopup(isSuccesful ? "success" : "fail");

        if(products == null) return;

		var storeItems = (StoreItem[])Context.GetInstance().GetData("game_context", "store_data");

		// Each restored product is compared with the store items and stops at the first item with
		// the same id. Each matching product therefore grants once, plays the success sound and
		// marks the player as having made a purchase.
		for(int i=0; i<products.Length; ++i)
		{
			for(int j=0; j<storeItems.Length; ++j)
			{
				if(products[i].id == storeItems[j].id)
				{
					GameServices.GetAudioService().PlayEffect("purchasesuccessful", 1f, 1f, false);

					if(storeItems[j].id == "bounzy_removeads")
					{
						PlayerUtils.AddRemoveAds();
						AnalyticsUtils.SendStoreFunnelEvent("success_restore", "store_menu", storeItems[j].id);
					}

					if(storeItems[j].id == "bounzy_skiprv")
					{
						PlayerUtils.AddSkipRV();
                        AnalyticsUtils.SendStoreFunnelEvent("success_restore", "store_menu", storeItems[j].id);
                    }

					// The starter pack grants the hat and its diamonds and gold only when not
					// already owned, so restoring it twice gives no second reward. AddStartedPack
					// runs before Save so the ownership flag is stored.
					if(storeItems[j].id == "bounzy_starterpack" && !PlayerUtils.HasStarterPack())
					{
						HatFactory.Instance.UnlockHat("HatViking");
						PlayerUtils.EarnCurrency(storeItems[j].diamonds, Currency.Hard, true);
	                    PlayerUtils.EarnCurrency(storeItems[j].gold, Currency.Soft, true);

	                    AnalyticsUtils.SendEconEarnEvent("iap", 0, Currency.Hard, storeItems[j].diamonds);
						AnalyticsUtils.SendStoreFunnelEvent("success_restore", "store_menu", storeItems[j].id);

						PlayerUtils.AddStartedPack();
						PlayerUtils.Save();
					}

					PlayerUtils.SetDidIAP(true, true);
					GameServices.GetAdManager().HideBanner();
					break;
				}
			}
		}
    }

	private void OnSettingsClicked()
	{   
        GameServices.GetAdManager().HideBanner();
        GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
        // Flips the current state, so the same button both opens and closes the panel.
        ToggleSettings(!isSettingsOn);
	}

    private void ToggleSettings(bool value)
    {
        isSettingsOn = value;

        if(isSettingsOn)
        {
            AnalyticsUtils.SendUIEvent("settings", "main_menu");
        }
        else
        {
            AnalyticsUtils.SendUIEvent("close", "settings_menu");
        }

        // Spreads 0.2 s over the buttons. With 4 buttons the spacing is 0.05: opening uses delays
        // 0, 0.05, 0.1 and 0.15, and closing uses 0.2, 0.15, 0.1 and 0.05, so the last button
        // shrinks first.
        float delaySpacing = 0.2f/SettingsButtons.Length;

        for(int i = 0; i < SettingsButtons.Length; i++)
        {
            float delay = value ? delaySpacing * i : 0.2f - (delaySpacing * i);

            RectTransform svgRect = SettingsButtons[i];

            // Cancels any scale tween still pending on the button, so a quick re-toggle does not
            // let an older delayed tween finish after the new one.
            LeanTween.cancel(svgRect);

            LeanTween.scale(svgRect, (value ? Vector2.one : Vector2.zero), 0.05f).setDelay(delay);
        }

        int desiredSize = 1120;

        // The restore purchase button is hidden on both opening and closing.
        RestorePurchaseButton.gameObject.SetActive(false);

        // The container height tweens between 165 and 1120 over 0.2 s. When opening it starts 0.1
        // s late, after the first buttons begin scaling.
        LeanTween.value(gameObject, ResizeSettings, (isSettingsOn ? 165 : desiredSize), (isSettingsOn ? desiredSize : 165), 0.2f)
                .setDelay(isSettingsOn ? 0.1f : 0f);

        // Rotates the settings image -180 degrees when opening and +180 when closing, so a full
        // open and close returns it to its starting angle.
        LeanTween.rotateAround(settingsImage, Vector3.forward, 180 * (isSettingsOn ? -1 : 1), 0.2f);
    }

	private void OnAboutButtonClicked()
	{
        GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
        AnalyticsUtils.SendUIEvent("about", "settings_menu");
        _menuManager.PresentMenu(MenuType.Credits);
	}

	private void OnSupportButtonClicked()
	{
        GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
        Util.SendMail();
        AnalyticsUtils.SendUIEvent("support", "settings_menu");
	}

	private void OnPolicyButtonClicked()
	{
		GameServices.GetGDPRClientService().ShowPrivacyPolicySettings();
		AnalyticsUtils.SendUIEvent("privacy_settings", "settings_menu");
	}

    private void OnLanguageButtonClicked()
    {
		_menuManager.PresentMenu(MenuType.LanguagePopUp);
    }

    private void OnMenuButtonClicked(MenuType menuToGo, string eventToFire)
    {
        Debug.Log(isActive);
        // Store-type buttons still run their second listener when this returns early.
        if (!isActive) return;

		GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
        _menuManager.PresentMenu(menuToGo);
        AnalyticsUtils.SendUIEvent(eventToFire, "main_menu");
    }

    private void OnStoreButtonClicked()
    {
        // Persisting false makes OnMenuDidAppear's showShiny condition fail from now on. The next
        // call swaps back to the plain store button at once.
        GameServices.GetDB().SetBool("can_show_shiny_button", false, true);

        ToggleStoreButton(false);

        AnalyticsUtils.SendStoreFunnelEvent("store_open", "main_menu", null);

    }

	private void OnMagicWellButtonClicked()
	{
        GameServices.GetAdManager().HideBanner();
        GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
        AnalyticsUtils.SendUIEvent("magic_well", "main_menu");
        // Level 0 means the well is not yet unlocked, so the lock popup is shown instead of the
        // well.
        if (PlayerUtils.GetMagicWellLevel() != 0)
        {
            _menuManager.PresentMenu(MenuType.MagicWell);
        }
        else
        {
            _menuManager.PresentMenu(MenuType.MagicWellLock);
        }
	}

    private void OnTreasuryButtonClicked()
    {
        GameServices.GetAdManager().HideBanner();
        GameServices.GetAudioService().PlayEffect("uitap", 1f, 1f, false);
        _menuManager.PresentMenu(MenuType.ChestPopUp);
    }

    private void UpdateUI()
    {
        GameServices.GetAdManager().HideBanner();

        // Called from Start, level-up, sound and music toggles and OnMenuDidAppear, so the badges
        // reflect current upgrade options after each of these.
        BarracksBadge.gameObject.SetActive(PlayerUtils.CanUpgradeBarracks());
		WallBadge.gameObject.SetActive(PlayerUtils.CanUpgradeWall() == UpgradeInfo.AVAILABLE);
		// The well badge lights when the well can be upgraded or when any hero can be upgraded.
		MagicWellBadge.gameObject.SetActive(PlayerUtils.CanUpgradeMagicWell() == UpgradeInfo.AVAILABLE || UnitUtils.CanUpgradeHeroes());
		// The live event button container is hidden on every refresh.
		liveEventButtonContainer.SetActive(false);

        // Child 0's Image is the toggle icon and the button's own Image is its background. Both
        // switch to their off sprites while muted.
        var soundToggleVisuals = SoundButton.transform.GetChild(0).GetComponent<Image>();
        var soundButtonVisuals = SoundButton.transform.GetComponent<Image>();

        soundToggleVisuals.sprite = GameServices.GetAudioService().IsMuted() ? SoundSprites.offSprite : SoundSprites.onSprite;
        soundButtonVisuals.sprite = GameServices.GetAudioService().IsMuted() ? BackgroundSprites.offSprite : BackgroundSprites.onSprite;

        var musicToggleVisuals = MusicButton.transform.GetChild(0).GetComponent<Image>();
        var musicButtonVisuals = MusicButton.transform.GetComponent<Image>();
		
        musicToggleVisuals.sprite = GameServices.GetAudioService().IsMusicMuted() ? MusicSprites.offSprite : MusicSprites.onSprite;
        musicButtonVisuals.sprite = GameServices.GetAudioService().IsMusicMuted() ? BackgroundSprites.offSprite : BackgroundSprites.onSprite;

		// Exactly one of the well lock and the well button is visible, depending on whether the
		// well level is 0.
		magicWellLock.gameObject.SetActive(PlayerUtils.GetMagicWellLevel() == 0);
		MagicWellButton.gameObject.SetActive(PlayerUtils.GetMagicWellLevel() != 0);

        PlayerUtils.UpdateContext();
    }

	private void ToggleSettingsBool(SettingsType type)
	{
		switch(type)
		{
			case SettingsType.SFX:
                GameServices.GetAudioService().ToggleAudio();
                // The muted state is read after toggling, so the event name describes the new
                // state.
                AnalyticsUtils.SendUIEvent(GameServices.GetAudioService().IsMuted() ? "sound_off" : "sound_on", "settings_menu");
                break;
            case SettingsType.MUSIC:
                GameServices.GetAudioService().ToggleMusic();
                AnalyticsUtils.SendUIEvent(GameServices.GetAudioService().IsMusicMuted() ? "music_off" : "music_on", "settings_menu");
                break;
            // The ads and notifications settings change nothing here, but UpdateUI still runs
            // after the switch.
            case SettingsType.ADS_ENABLED:
            	break;
            case SettingsType.NOTIFICATIONS_ENABLED:
            	break;
		}
        
        UpdateUI();
	}

    private void ResizeSettings(float value)
    {
        // Called every frame by the height tween in ToggleSettings.
        settingsContainer.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value);
    }

    private void OnPlayerLevelUp()
    {
        UpdateUI();
    }

	internal override void OnMenuWillAppear()
    {
        base.OnMenuWillAppear();

        var gameData = (GameData)Context.GetInstance().GetData("game_context", "game_data");

        ToggleButtonsInteractable(gameData.player.stageLevel > 1);

        // Restarting the timer means the first banner hide from Update comes half a second after
        // the menu starts appearing.
        hideBannerTimer = 0f;

        CheckIfCanSeeAds ();

        UiUtils.UpdateContext();
        animatedSprites.SetActive(true);

        // Resets the commander health shown through the "ui" binding context to full.
        BrataRen.DataBinding.Core.ContextManager.Inst["ui"].SetValue ("commander.healthPercentage", 1);

        if(gameData.player.canSeeAds)
        {
            Debug.Log("Main Menu : Prepare Rewarded Video");
            GameServices.GetAdManager().PrepareRewardedVideo();
        }

		// With exactly 5 stars and ChestHuntStep2 not completed, the chest hunt tutorial is
		// triggered from its first step.
		if(gameData.player.stars == 5)
		{
			foreach(var tutorial in gameData.player.tutorials)
			{
                if(tutorial.id.Equals("ChestHuntStep2") && !tutorial.isCompleted)
				{
                    TutorialController.context.AddTrigger("chest_hunt_step1");
				}
			}
		}

		// Input is enabled only here, after all the setup above has run.
		isActive = true;
        ToggleButtonsInteractable(true);

        CheckForStarterPack();

		storeProvider = GameServices.GetStore();
        // The store reports each restored product id to ProcessRestoredItem.
        storeProvider.FetchStoreItem(OnItemFetched, ProcessRestoredItem);
    }

	private void OnItemFetched(bool success)
	{

	}

	/// <summary>
	/// The starter pack grants currency from the first store item with its id. The hat and the
	/// ownership flag are granted even if no such item exists. Any id, even an unknown one, marks a
	/// purchase and hides the banner.
	/// </summary>
	private void ProcessRestoredItem(string restoredId)
	{
		GameServices.GetAudioService().PlayEffect("purchasesuccessful", 1f, 1f, false);

		if(restoredId == "bounzy_removeads")
		{
			PlayerUtils.AddRemoveAds();
		}

		if(restoredId == "bounzy_skiprv")
		{
			PlayerUtils.AddSkipRV();
        }

		if(restoredId == "bounzy_starterpack" && !PlayerUtils.HasStarterPack())
		{
			var storeItems = (StoreItem[])Context.GetInstance().GetData("game_context", "store_data");

			foreach(var item in storeItems)
			{
				if(item.id == "bounzy_starterpack")
				{
					PlayerUtils.EarnCurrency(item.diamonds, Currency.Hard, true);
                    PlayerUtils.EarnCurrency(item.gold, Currency.Soft, true);

                    AnalyticsUtils.SendEconEarnEvent("iap", 0, Currency.Hard, item.diamonds);
					AnalyticsUtils.SendStoreFunnelEvent("success", "store_menu", item.id);

					break;
				}
			}

			HatFactory.Instance.UnlockHat("HatViking");
			PlayerUtils.AddStartedPack();
			PlayerUtils.Save();
		}

		PlayerUtils.SetDidIAP(true, true);
		GameServices.GetAdManager().HideBanner();
    }

    private void CheckForStarterPack()
    {
        // Hidden first, so the button stays off unless every condition below is met on this pass.
        limitedTimeOfferButtonContainer.SetActive(false);

        if(GameServices.GetStore().didFetchProducts && !PlayerUtils.HasStarterPack() && GameServices.GetOffers().GetOfferStatus(OfferProvider.OFFER_STARTER_PACK, true).isActive)
        {
            limitedTimeOfferButtonContainer.SetActive(true);
            UiUtils.UpdateLimitedTimeOfferTimeText();
            AnalyticsUtils.SendOfferEvent("starterPack", "visible");
        }
        else if(!GameServices.GetStore().didFetchProducts)
        {
            GameServices.GetStore().FetchProducts(OnFetchProducts);
        }
    }

    private void OnFetchProducts(bool isSuccessful)
    {
        // A failed fetch leaves the offer button hidden until the next time the menu appears.
        if(isSuccessful)
        {
            CheckForStarterPack();
        }
    }

    private void CheckIfCanSeeAds()
    {
        var game = PlayerUtils.GetGame();

        // Any stage level above 0 turns ads on and saves. Nothing here ever turns them back off.
        if(game.player.stageLevel > 0)
        {
            game.player.canSeeAds = true;
            PlayerUtils.Save();
        }
    }

	internal override void OnMenuDidAppear()
	{
		base.OnMenuDidAppear();

        GameServices.GetAdManager().HideBanner();

        string rvStatus = GameServices.GetDB().GetString("rewarded_video", "control");
        bool canShowShinyButton = GameServices.GetDB().GetBool("can_show_shiny_button", false);
        bool starterPackExpired = GameServices.GetDB().GetBool("starter_pack_offer_expired", false);
        int shinyButtonCount = GameServices.GetDB().GetInt("shiny_button_shown", 0);

        Debug.Log("Shiny button shown: " + shinyButtonCount);

        // The shiny store button needs all of these: the "rewarded_iap" variant, no skip-RV
        // purchase, the starter pack either expired or owned, stage 4 or later, a stored count
        // below 3, and the shiny flag still set.
        bool showShiny = rvStatus.Equals("rewarded_iap") && !PlayerUtils.HasSkipRV()
                       && (starterPackExpired || PlayerUtils.HasStarterPack()) && PlayerUtils.GetCurrentStage() >= 4
                       && shinyButtonCount < 3 && canShowShinyButton;

        if (showShiny)
        {
            // The count rises each time the button is shown, so it appears on at most three menu
            // appearances.
            GameServices.GetDB().SetInt("shiny_button_shown", shinyButtonCount + 1, true);
        }

        ToggleStoreButton(showShiny);

        var gameData = (GameData)Context.GetInstance().GetData("game_context", "game_data");
        // Clears the stored live event name each time the menu is shown.
        GameServices.GetDB().SetString("liveeventnamekey", string.Empty, true);

        if (GameServices.GetDB().GetBool("hasleveledup", false))
        {
            levelPopup.Appear();
        }

        // Removed again in OnMenuDidDisappear, so tutorials see this trigger only while the menu
        // is on screen.
        TutorialController.context.AddTrigger("main_menu_visible");

        // Unlocking runs once the player qualifies, and the magic well tutorial starts at the same
        // moment.
        if(PlayerUtils.CanUnlockMagicWell())
        {
            PlayerUtils.UnlockMagicWell();
            TutorialController.context.AddTrigger("magicwell_tutorial_started");
        }

        if(GameServices.GetReviewRequestService().ShouldAskForReview())
        {
            GameServices.GetReviewRequestService().AskForReview();
        }

        UpdateUI();
        // OnMenuWillDisappear clears this again, so the canvas accepts input only between full
        // appearance and the start of leaving.
        canvasGroup.interactable = true;
	}

    private void ToggleStoreButton(bool isShiny)
    {
        ShinyStoreButton.gameObject.SetActive(isShiny);
        StoreButton.gameObject.SetActive(!isShiny);
    }


	internal override void Present(Action onComplete)
	{
        // The menu has no entrance animation; the completion callback runs immediately.
        onComplete();
	}

	internal override void OnMenuWillDisappear()
	{
		base.OnMenuWillDisappear();
        isActive = false;
        ToggleButtonsInteractable(false);

        // Collapses an open settings panel, so the menu reappears with settings closed.
        if(isSettingsOn)
        {
            ToggleSettings(false);
        }

        canvasGroup.interactable = false;
	}

    internal override void OnMenuDidDisappear()
    {
        base.OnMenuDidDisappear();
        TutorialController.context.RemoveTrigger("main_menu_visible");

        // CheckForStarterPack decides again on the next appearance whether to show the offer
        // button.
        limitedTimeOfferButtonContainer.SetActive(false);
    }

    internal override bool HandleBackButton()
    {
        // On Android, back sends the app's task to the background through the Unity player's
        // current activity instead of closing it. Returning true reports the press as handled.
        using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call<bool>("moveTaskToBack", true);
        }

        return true;
    }

    internal override void OnBackButtonClicked()
    {
        base.OnBackButtonClicked();
        // Runs the base handling first, then backgrounds the app the same way as HandleBackButton.
        using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call<bool>("moveTaskToBack", true);
        }
    }

    private void OnDestroy()
    {
        // Clears listeners from seven of the buttons. Unsubscribing from the static level-up event
        // stops it keeping a reference to this destroyed menu.
        PlayButton.onClick.RemoveAllListeners();
		BarracksButton.onClick.RemoveAllListeners();
		StoreButton.onClick.RemoveAllListeners();
        ShinyStoreButton.onClick.RemoveAllListeners();
        TreasuryButton.onClick.RemoveAllListeners();
		WallButton.onClick.RemoveAllListeners();
		SettingsButton.onClick.RemoveAllListeners();
        PlayerUtils.OnPlayerLevelUp -= OnPlayerLevelUp;
    }
}
