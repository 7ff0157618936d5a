/*
 * Runs the stage-completed reward screen. When it appears it grants the last chest's soft and hard
 * currency and, if a unit slot is free, a new unit shown as an orb. After 2.5 seconds it moves the
 * gold and diamond displays up and bursts pooled coin and diamond particles into their icons.
 * Every tween started through the Tweens setter is recorded, so a tap during the sequence can
 * cancel them and jump to the end state. The home, back and rewarded paths all finish by
 * presenting the main menu. Once the screen is fully shown, shareButtonShown makes the appear and
 * disappear hooks skip their work, so a trip to the share menu and back neither replays nor tears
 * down the sequence.
 */
using BrataRen.Framework.Services.InputService;
using MenuSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{

    public class StageCompletedMenu : Menu
    {
        public Button HomeButtonStageCompleted;
        public Button WatchRewardedButton;
        public Button ShareButton;
        public GameObject currencyTopContainer;
        public GameObject currencyMiddleContainer;
        public GameObject endScreenlight;

        [SerializeField]
        private GameObject gold;
        [SerializeField]
        private GameObject diamond;

        /// <summary>
        /// Pooled orb object, taken in MoveGoldDiamond when the chest gave a unit and returned in
        /// MoveBackGoldDiamond.
        /// </summary>
        private GameObject orb;

        [SerializeField]
        private GameObject goldIcon;
        [SerializeField]
        private GameObject diamondIcon;
        [SerializeField]
        private GameObject OrbEarned;

        /// <summary>
        /// True between appearing and disappearing; every delayed or chained animation step checks
        /// it, so callbacks that fire after the menu has closed do nothing.
        /// </summary>
        private bool appear;
        private UnitData unit;
        private bool chestHasOrb;
        /// <summary>
        /// Particles spawned so far in this showing; both counters are reset to zero on appear.
        /// </summary>
        private int goldAnimCount;
        private int diamondAnimCount;
        /// <summary>
        /// Coins and diamonds currently in flight. Each one is removed when it reaches its icon,
        /// and whatever remains is returned to the pool on disappear.
        /// </summary>
        private List<GameObject> particles;
        /// <summary>
        /// Chest read in OpenChest; the particle code reads chest.Value without a null check.
        /// </summary>
        private ChestData? chest;
        /// <summary>
        /// Soft currency of the opened chest, the base for the rewarded bonus.
        /// </summary>
        private int softCurrencyAmount;
        /// <summary>
        /// Set by the first tap inside the skip window; it makes MoveGoldDiamond place items
        /// instantly and EnableCurrencyContainers skip the particles.
        /// </summary>
        private bool isFastForwarded;
        /// <summary>
        /// True from appear until EnableCurrencyContainers, the only window in which a tap can skip
        /// ahead.
        /// </summary>
        private bool canEnableFastForward;
        /// <summary>
        /// Recreated on each appear, so the Tweens setter only works after OnMenuWillAppear has
        /// run.
        /// </summary>
        private List<LTDescr> tweens;
        /// <summary>
        /// Set once the buttons are shown; while it is true the appear and disappear hooks return
        /// early.
        /// </summary>
        private bool shareButtonShown;

        [SerializeField]
        private Animator chestAnimator;

		void Start()
        {
            HomeButtonStageCompleted.onClick.AddListener(onHomeButtonClicked);
            WatchRewardedButton.onClick.AddListener(onWatchRewardedButtonClicked);
            ShareButton.onClick.AddListener(OnShareButtonClicked);
            // The particle list exists from Start onward, before any showing can add to it.
            particles = new List<GameObject>();
        }

        public void onHomeButtonClicked()
        {
            // Cleared before leaving, so that OnMenuWillDisappear, which returns early while this
            // is true, runs its cleanup when the main menu replaces this one.
            shareButtonShown = false;
            GameServices.GetAudioService().PlayEffect("uitap");
            Main.GetInstance().ToggleVillage(true);
            ClosePopup();
        }

        private void ClosePopup()
        {
            _menuManager.PresentMenu(MenuType.Main);
        }

        public void onWatchRewardedButtonClicked(){
            // Called before any branch, so it also happens when no video is available.
            UiUtils.UpdateRewardedStatus(false);
            AnalyticsUtils.SendRewardedFunnelEvent("reward_double", "click");
            // With skip-RV the bonus is granted at once without an ad, and the screen then closes
            // exactly as it does after a watched ad.
            if(PlayerUtils.HasSkipRV()){
                AnalyticsUtils.SendRewardedFunnelEvent("reward_double", "rewarded_skip");
                // Bonus is the chest's soft currency times the multiplier, truncated by the int
                // cast, so a product of 166.5 grants 166. It comes on top of the base amount
                // already granted in OpenChest.
                int bonus = (int)(softCurrencyAmount * Constants.CHEST_REWARDED_MULTIPLIER);
                PlayerUtils.EarnCurrency(bonus, Currency.Soft, false);
                AnalyticsUtils.SendEconEarnEvent("rewarded", chest.Value.earnedStage, Currency.Soft, bonus);
                GameServices.GetAudioService().PlayEffect("uitap");
                Main.GetInstance().ToggleVillage(true);
                shareButtonShown = false;
                ClosePopup();
                return;
            }
            if (GameServices.GetAdManager().CanShowRewardedVideo())
            {
                
                AnalyticsUtils.SendUIEvent("extra_gold_rewarded","stage_completed");
        
                // The callback grants the same bonus and closes the screen the same way as the
                // skip path.
                GameServices.GetAdManager().ShowRewardedVideo(() =>
                {
                    GameServices.GetDB().SetBool("can_show_shiny_button", true, true);
                    AnalyticsUtils.SendRewardedFunnelEvent("reward_double", "success");
                    AnalyticsUtils.SendUIEvent("rewarded", "stage_completed");
                    int bonus = (int)(softCurrencyAmount * Constants.CHEST_REWARDED_MULTIPLIER);
                    PlayerUtils.EarnCurrency(bonus, Currency.Soft, false);
                    AnalyticsUtils.SendEconEarnEvent("rewarded", chest.Value.earnedStage, Currency.Soft, bonus);
                    GameServices.GetAudioService().PlayEffect("uitap");
                    Main.GetInstance().ToggleVillage(true);
                    shareButtonShown = false;
                    ClosePopup();
                });
            }
            else
            {
                AnalyticsUtils.SendRewardedFunnelEvent("reward_double", "fail_to_fill");
                Debug.Log("no video available");
            }
        }

        private void OnShareButtonClicked(){
            AnalyticsUtils.SendUIEvent("share_open", "stage_completed");
            GameServices.GetAudioService().PlayEffect("uitap");
            // Records which screen opened the share menu. shareButtonShown stays true, so coming
            // back here skips the appear reset.
            GameServices.GetDB().SetString("sharescreen", "stagecomplete", true);
            _menuManager.PresentMenu(MenuType.Share);
        }

        internal override void Present(Action onComplete)
        {
           // Completes at once, with no transition animation.
           onComplete.Invoke();
        }

        private void Update()
        {
            if(MainMenu.tutorialController != null){
                MainMenu.tutorialController.Update(Time.deltaTime);
            }

            // Only the first tap in the window counts. Cancelling the recorded tweens and playing
            // the chest clip at normalized time 1 puts both at their end.
            if(canEnableFastForward && !isFastForwarded && Input.GetMouseButtonDown(0))
            {
                isFastForwarded = true;
                CancelTweens();
                chestAnimator.Play("Chest3D_Open", -1, 1);
                UiUtils.CancelChestOpenPopupAnimation();
                // The same trigger StartSecondGoldAnimation raises, so it is still raised when
                // skipping keeps the coin animation from starting.
                if(PlayerUtils.GetGame().player.stageLevel == 2){
                    TutorialController.context.AddTrigger("first_stage_completed");
                }
            }
        }

        public void OpenChest()
        {
            // Grants the chest contents right away, before any animation runs; if GetLastChest
            // returns null, nothing is granted or updated.
            chest = PlayerUtils.GetLastChest();

            if(chest != null)
            {
                softCurrencyAmount = chest.Value.softCurrency;
                
                PlayerUtils.EarnCurrency(chest.Value.hardCurrency, Currency.Hard, false);
                PlayerUtils.EarnCurrency(chest.Value.softCurrency, Currency.Soft, false);
                AnalyticsUtils.SendEconEarnEvent("chest", chest.Value.earnedStage, Currency.Hard, chest.Value.hardCurrency);
                AnalyticsUtils.SendEconEarnEvent("chest", chest.Value.earnedStage, Currency.Soft, chest.Value.softCurrency);

                PlayerUtils.OpenChest(chest.Value, true);

                // With a free slot the chest also yields a new unit of that slot's type, and unit
                // and chestHasOrb drive the orb shown later. Without one, analytics get level 0
                // and UnitType.Frontline.
                if(UnitUtils.IsUnitSlotAvailable()){
                    UnitType type = UnitUtils.GetAvailableSlot();
                    AnalyticsUtils.SendChestOpenEvent("end", chest.Value.softCurrency, chest.Value.hardCurrency, CalcUtils.CalculateTP(chest.Value.earnedStage), UnitUtils.GetUnitLevel(type), type);
                    this.unit = UnitUtils.AddNewUnit(type);
                    chestHasOrb = true;
                    GameServices.GetDB().SetBool("has_new_spell", true, true);
                    TutorialController.context.AddTrigger("orb_gained");
                } else {
                    AnalyticsUtils.SendChestOpenEvent("end", chest.Value.softCurrency, chest.Value.hardCurrency, CalcUtils.CalculateTP(chest.Value.earnedStage), 0, UnitType.Frontline);
                }

                UiUtils.UpdateChestOpenPopupContext(chest.Value.softCurrency, chest.Value.hardCurrency, CalcUtils.CalculateTP(chest.Value.earnedStage));
                UiUtils.UpdateContext();

                // Shows the no-chest container when this was the last chest; otherwise the chest
                // service rechecks the remaining ones.
                if (PlayerUtils.GetChestCount() == 0)
                {
                    UiUtils.UpdateNoChestContainerContext(true);
                }
                else
                {
                    GameServices.GetChestService().CheckChestState();
                }
            }
        }
        
        private void MoveGoldDiamond()
        {
            // Fast-forwarded: gold, diamond and orb are placed at their final state at once and
            // EnableCurrencyContainers is called directly. Otherwise both displays move over
            // CHESTANIM_TIME1, and the diamond tween's completion calls it.
            if (appear)
            {
                if (isFastForwarded)
                {
                    Debug.Log("(instant) chest has orb : " + chestHasOrb);
                    gold.SetActive(true);
                    diamond.SetActive(true);
                    OrbEarned.SetActive(chestHasOrb);
                    if(chestHasOrb)
                    {
                        orb = ObjectPool.GetInstance().GetObject("Orb");
                        orb.GetComponentInChildren<SpriteRenderer>().sprite = UnitVisualFactory.Instance.GetUnitVisual(unit.powerLevel).visual;
                        orb.SetActive(true);
                        orb.transform.position = new Vector3(0f, 0f, Constants.CHEST_ITEMS_Z);
                        // Normalized time 1 jumps the orb's ChestOpenUnit clip to its last frame.
                        orb.GetComponentInChildren<Animator>().Play("ChestOpenUnit", -1, 1);
                    }
                    // These final positions match EnableCurrencyContainers and the particle spawn
                    // points.
                    gold.transform.position = new Vector3(-2.1f, 3.87f, gold.transform.position.z);
                    diamond.transform.position = new Vector3(2.31f, 3.87f, diamond.transform.position.z);
                    EnableCurrencyContainers();
                }
                else
                {
                    Debug.Log("(animated) chest has orb : " + chestHasOrb);
                    gold.SetActive(true);
                    diamond.SetActive(true);
                    OrbEarned.SetActive(chestHasOrb);
                    if (chestHasOrb)
                    {
                        orb = ObjectPool.GetInstance().GetObject("Orb");
                        orb.GetComponentInChildren<SpriteRenderer>().sprite = UnitVisualFactory.Instance.GetUnitVisual(unit.powerLevel).visual;
                        orb.transform.position = new Vector3(0f, 0f, Constants.CHEST_ITEMS_Z);
                        orb.SetActive(true);
                    }
                    Tweens = LeanTween.move(gold, new Vector3(-2.1f, 3.87f, gold.transform.position.z), Constants.CHESTANIM_TIME1);
                    Tweens = LeanTween.move(diamond, new Vector3(2.31f, 3.87f, diamond.transform.position.z), Constants.CHESTANIM_TIME1).setOnComplete(EnableCurrencyContainers);
                }
            }
        }

        private void MoveBackGoldDiamond()
        {
            // Restores the starting layout for the next showing: moves cancelled, orb returned,
            // gold and diamond back at their lower start positions and hidden.
            LeanTween.cancel(gold);
            LeanTween.cancel(diamond);
            ObjectPool.GetInstance().ReturnObject(orb);
            orb = null;
            gold.transform.position = new Vector3(-0.6f, -3.68f, gold.transform.position.z);
            diamond.transform.position = new Vector3(0.7f, -3.96f, diamond.transform.position.z);

            gold.SetActive(false);
            diamond.SetActive(false);
            OrbEarned.SetActive(false);

            // A zero-duration scale followed by cancel snaps each icon back to normal size if a
            // pulse was running.
            LeanTween.scale(goldIcon, Vector3.one, 0f);
            LeanTween.cancel(goldIcon);
            LeanTween.scale(diamondIcon, Vector3.one, 0f);
            LeanTween.cancel(diamondIcon);
        }

        private void StartFirstGoldAnimation()
        {
            // Spawns one coin per call and reschedules itself until goldAnimCount reaches
            // soft/100. For 350 soft the limit is 3.5, so 4 coins spawn, spaced
            // CHESTANIM_TIME4/3.5 apart. With 0 soft one coin still spawns, because the count
            // check comes after spawning.
            if (appear)
            {
                goldAnimCount++;
                var goldObject = ObjectPool.GetInstance().GetObject("Coin");
                particles.Add(goldObject);
                goldObject.transform.position = new Vector3(-2.1f, 3.87f, Constants.CHEST_ITEMS_Z);
                goldObject.transform.localScale = new Vector3(1.37f, 1.7f, 1.7f);
                goldObject.SetActive(true);
                float ran_x = UnityEngine.Random.Range(-1.5f, 1.5f);
                float ran_y = UnityEngine.Random.Range(5.7f, 7.26f);

                // Spins 1000 degrees about the y axis over 0.8 s while it rises.
                Tweens = LeanTween.rotateAround(goldObject, new Vector3(0,1,0), 1000f, 0.8f);

                // First phase rises to a random point above; its completion starts the flight to
                // the icon.
                Tweens = LeanTween.move(goldObject, new Vector3(ran_x, ran_y, Constants.CHEST_ITEMS_Z), Constants.CHESTANIM_TIME2).setOnComplete(() =>
                {
                    StartSecondGoldAnimation(goldObject);
                });

                if(goldAnimCount < chest.Value.softCurrency / 100f)
                {
                    Tweens = LeanTween.delayedCall(Constants.CHESTANIM_TIME4 / (chest.Value.softCurrency / 100f), StartFirstGoldAnimation);
                }

            }
        }

        private void StartSecondGoldAnimation(GameObject goldObject)
        {
            if (appear)
            {
                if (PlayerUtils.GetGame().player.stageLevel == 2)
                {
                    TutorialController.context.AddTrigger("first_stage_completed");
                }
                // Flies to the icon's current position; on arrival DestroyGold returns the coin
                // and pulses the icon.
                Tweens = LeanTween.move(goldObject, goldIcon.transform.position, Constants.CHESTANIM_TIME3).setOnComplete(() =>
                {
                    DestroyGold(goldObject);
                });

            }
        }

        private void DestroyGold(GameObject go)
        {
            // Removed from particles before returning, so ReturnParticles never returns it a
            // second time.
            particles.Remove(go);
            ObjectPool.GetInstance().ReturnObject(go);
            StartUiAnimation(goldIcon);
        }

        private void DestroyDiamond(GameObject go)
        {
            particles.Remove(go);
            ObjectPool.GetInstance().ReturnObject(go);
            StartUiAnimation(diamondIcon);
        }

        private void StartUiAnimation(GameObject icon)
        {
            GameServices.GetAudioService().PlayEffect("prizecount");
            // Scale is reset first, so overlapping pulses start from normal size; each pulse grows
            // to 1.2 over 0.05 s and back once.
            icon.transform.localScale = Vector3.one;
            Tweens = LeanTween.scale(icon, Vector3.one * 1.2f, 0.05f).setLoopPingPong(1);
            
        }

        private void StartFirstDiamondAnimation()
        {
            // One diamond per unit of hard currency: 3 hard spawns 3, spaced CHESTANIM_TIME4/3
            // apart. With 0 hard one spawns and the division is never reached.
            if (appear)
            {
                diamondAnimCount++;
                var diamondObject = ObjectPool.GetInstance().GetObject("Diamond");
                particles.Add(diamondObject);
                diamondObject.transform.position = new Vector3(2.31f, 3.87f, Constants.CHEST_ITEMS_Z);
                diamondObject.transform.localScale = new Vector3(1.13f, 1.13f, 1.13f);
                diamondObject.SetActive(true);
                // x from 2 to 5 scatters diamonds to the right, while coins use -1.5 to 1.5.
                float ran_x = UnityEngine.Random.Range(2f, 5f);
                float ran_y = UnityEngine.Random.Range(5.7f, 7.26f);

                Tweens = LeanTween.rotateAround(diamondObject, new Vector3(0, 1, 0), 1000f, 0.8f);

                Tweens = LeanTween.move(diamondObject, new Vector3(ran_x, ran_y, Constants.CHEST_ITEMS_Z), Constants.CHESTANIM_TIME2).setOnComplete(() =>
                {
                    StartSecondDiamondAnimation(diamondObject);
                });

                if(diamondAnimCount < chest.Value.hardCurrency)
                {
                    Tweens = LeanTween.delayedCall(Constants.CHESTANIM_TIME4 / chest.Value.hardCurrency, StartFirstDiamondAnimation);
                }
            }
        }

        private void StartSecondDiamondAnimation(GameObject diamondObject)
        {
            if (appear)
            {
                Tweens = LeanTween.move(diamondObject, diamondIcon.transform.position, Constants.CHESTANIM_TIME3).setOnComplete(() =>
                {
                    DestroyDiamond(diamondObject);
                });

            }
        }

        private void EnableCurrencyContainers()
        {
            // End of the move sequence: buttons appear, shareButtonShown is set and the skip
            // window closes. Particles start only when not fast-forwarded.
            HomeButtonStageCompleted.gameObject.SetActive(true);
            ShareButton.gameObject.SetActive(true);
            shareButtonShown = true;
            canEnableFastForward = false;
            // Final positions are set whichever path led here.
            gold.transform.position = new Vector3(-2.1f ,3.87f, gold.transform.position.z);
            diamond.transform.position = new Vector3(2.31f, 3.87f, diamond.transform.position.z);

            if (!isFastForwarded)
            {
                StartFirstGoldAnimation();
                StartFirstDiamondAnimation();
            }
            currencyTopContainer.SetActive(true);

            currencyMiddleContainer.SetActive(true);

            
        }

        private void DisableCurrencyContainers()
        {
            currencyTopContainer.SetActive(false);
            currencyMiddleContainer.SetActive(false);
        }

        internal override void OnMenuWillAppear()
		{
			base.OnMenuWillAppear();
            // Coming back from the share menu keeps the current state untouched.
            if(shareButtonShown) return;
            GameServices.GetAudioService().PauseMusic();

            tweens = new List<LTDescr>();
            // The light spins once every 40 s, repeated 999 times. It is not recorded in tweens,
            // so a tap does not stop it; disappear cancels it.
            LeanTween.rotateAround(endScreenlight, Vector3.forward, -360, 40f).setRepeat(999);
            // Cleared here; OpenChest sets it again if the chest gives a unit.
            GameServices.GetDB().SetBool("has_new_spell", false, true);
            isFastForwarded = false;
            canEnableFastForward = true;
            HomeButtonStageCompleted.gameObject.SetActive(false);
            ShareButton.gameObject.SetActive(false);
            appear = true;
            goldAnimCount = 0;
            diamondAnimCount = 0;
            chestHasOrb = false;

            // Must run after the counters and chestHasOrb are reset, since it sets chestHasOrb and
            // chest for the animation.
            OpenChest();

            GameServices.GetAudioService().PlayEffect("chestunlocked");

            // This delay is recorded through Tweens like the animation steps.
            Tweens = LeanTween.delayedCall(2.5f, MoveGoldDiamond);

            // Rewarded status is true when an ad can be shown or skip-RV is held.
            UiUtils.UpdateRewardedStatus(GameServices.GetAdManager().CanShowRewardedVideo() || PlayerUtils.HasSkipRV());
            UiUtils.UpdateSkipRV(PlayerUtils.HasSkipRV());
            if(PlayerUtils.HasSkipRV()){
                AnalyticsUtils.SendRewardedFunnelEvent("reward_double", "visible");
            }
        }

		internal override void OnMenuWillDisappear()
		{
			base.OnMenuWillDisappear();
            // Leaving for the share menu skips this. Otherwise it stops the light and clears
            // appear so pending callbacks stop, then resets the layout, hides the containers,
            // returns particles and resumes music.
            if(shareButtonShown) return;
            LeanTween.cancel(endScreenlight);
            appear = false;
            shareButtonShown = false;
            this.MoveBackGoldDiamond();
            this.DisableCurrencyContainers();
            this.ReturnParticles();
            GameServices.GetAudioService().UnpauseMusic();
            GameServices.GetDB().SetBool("has_new_spell", false, true);
        }

        private void ReturnParticles()
        {
            foreach(GameObject go in particles)
            {
                // Null entries are skipped; every entry is still cleared afterwards.
                if (go != null)
                {
                    LeanTween.cancel(go);
					ObjectPool.GetInstance().ReturnObject(go);
                }
            }
            particles.Clear();
        }

        /// <summary>
        /// Write-only: each assignment appends to tweens instead of replacing.
        /// </summary>
        private LTDescr Tweens
        {
            set
            {
                tweens.Add(value);
            }
        }

        private void CancelTweens()
        {
            // For each recorded tween it runs the completion callbacks when hasExtraOnCompletes is
            // set, then cancels by ltRect and uniqueId; the list is emptied afterwards.
            for (int i = 0; i < tweens.Count; i++)
            {
                if (tweens[i].hasExtraOnCompletes)
                {
                    tweens[i].callOnCompletes();
                }
                LeanTween.cancel(tweens[i].ltRect, tweens[i].uniqueId);
            }
            tweens.Clear();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            // Back behaves like the home button.
            onHomeButtonClicked();
        }
    }
}
