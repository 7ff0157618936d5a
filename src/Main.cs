/*
 * Runs the game's top-level flow. Awake sets the frame rate and input, listens for the GDPR boot
 * event and starts GameServices, whose callback InitializeGame builds the game context, object
 * pool and Entitas pools before StartGame shows the main menu. Play builds a new "Game" object
 * with a GameController two frames later. The end-of-round methods set the game status to
 * GAME_OVER, idle the mage and show a result menu, mostly behind a cloud transition, and then call
 * DestroyGame. The static instance, the current game object and the background positions are
 * shared across these calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MenuSystem;
using BrataRen.Bounzy;
using Entitas;
using BrataRen.Framework.Services.Advertising;
using BrataRen.DataBinding.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BrataRen.Framework.Core;
using BrataRen.Framework.Core.Timer;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.DataPolicy;
using BrataRen.Framework.Services.StoreSystem;
using BrataRen.Framework.Core.EventSystem;
using BrataRen.Framework.SceneAttach;

public class Main : MonoBehaviour
{
    //Scrollable BG parameters
    private float bgTop = 701.4f;
    /// <summary>
    /// Background y positions: DestroyGame restores bgTop after leaving a round, and Play sets
    /// bgDown when a round starts fresh.
    /// </summary>
    private float bgDown = -582f;
    //state controllers
    private GameObject game;
    /// <summary>
    /// Set in Awake and returned by GetInstance; it is null until this component's Awake has run,
    /// and a later Main's Awake replaces it.
    /// </summary>
    private static Main instance;

    //UI and object definitions
    public MenuManager menuManager;
    public GameObject inputControllerGO;
    public GameObject background;
    public GameObject EntranceImage;
    public GameObject backgroundContainer;
    public GameObject backgroundContainerSaga;
    public GameObject village;
    public GameObject StoreBuilding;
    public GameObject[] Clouds;
    
    public GameObject gameLogo;
    public GameObject iphoneXObjects;
    
    public UnityEngine.EventSystems.StandaloneInputModule inputModule;
    public InputController inputController;

    /// <summary>
    /// Play sets this to false when it builds a round, and DestroyGame sets it to true.
    /// </summary>
    private bool isDestroyingTweens = false;
    private bool updateLiveEventTimeText = false;
    private float UPDATE_INTERVAL = 1f;
    float currentUpdateTime = 0f;

    private IStore storeProvider;
    
    #region MonoBehaviour Functions
    /// <summary>
    /// getting main class instance
    /// </summary>
    /// <returns></returns>
    public static Main GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// game initiator after initializing GameServices
    /// </summary>
    private void Awake()
    {
        // The iPhone X objects are switched on here when the device matches; this class never
        // switches them off.
        if (GGDeviceInfo.IsPhoneX())
        {
            iphoneXObjects.SetActive(true);
        }
        // The instance is set before any service starts, so callbacks from ContextInitializer or
        // GameServices can already reach it through GetInstance.
        instance = this;
        //limiting multitouch so that It can't expand to magic in main menu
        Input.multiTouchEnabled = false;
        //target frame limit to 60 fps
        Application.targetFrameRate = 60;

        // The listener is registered before services start, so a consent event raised while they
        // initialize already reaches GdprBootComplete.
        EventDispatcher.AddEventListener("gdpr-boot-complete", GdprBootComplete, false); 

        ContextInitializer.Initialize();
        // InitializeGame is passed as the completion callback because its first steps read the
        // GameServices database.
        GameServices.Initialize(InitializeGame);
    }

    /// <summary>
    /// Static, so every Main shares one consent manager and it outlives scene reloads.
    /// </summary>
    public static GDPRManager gdprManager = new GDPRManager();
    private void GdprBootComplete(string i_eventtype, Dictionary<string, object> i_eventpayload)
    {
        // Events without the consent key are ignored; a status other than ACCEPT or DENY leaves
        // consent unchanged.
        if (!i_eventpayload.ContainsKey("gdpr-boot-complete-payload-concent-status")) {
            return;
        }

        // The unboxing cast throws if the payload value is not a ConsentStatus.
        ConsentStatus consent = (ConsentStatus)i_eventpayload["gdpr-boot-complete-payload-concent-status"];
        Debug.Log("Consent Status Completed To : " + consent);

        if (consent == ConsentStatus.ACCEPT) {
            gdprManager.GrantConsent();
        } else if (consent == ConsentStatus.DENY) {
            gdprManager.RevokeConsent();
        }

    }

    /// <summary>
    /// Initializes the game. Call it
    /// only after GameServices is initialized..
    /// </summary>
    public void InitializeGame()
    {
        UiUtils.ToggleLiveEventBackground(false);
        
        // game_index defaults to 0 when unset and is used here only for the log line.
        int index = GameServices.GetDB().GetInt("game_index", 0);
        Debug.Log("Main : startgame from awake : gameindex: " + index);
        // All prefabs are registered before the game context and the first round exist.
        initializeObjectPool();
        ContextBuilder.Create()
            .BeginContext("game_context")
            .PutData("game_data", GameFactory.Create(), false)
            .EndContext();

        // Magic well and hero onboarding run only when the player qualifies for the magic well,
        // and they run before ContextManager.Inst.Init.
        if (PlayerUtils.CanUnlockMagicWell()) {
            PlayerUtils.OnboardMagicWell();
            HeroUnitUtils.OnboardHeroUnits();
        }
        ContextManager.Inst.Init();

        MigrateFrom25to26();

        PlayerUtils.UpdateContext();
        UiUtils.UpdateContext();
        UiUtils.UpdateGrids(true);
        UiUtils.UpdateStarCount();
        UiUtils.UpdateLiveEventCountingDown(false);

        // All Entitas pools are set up before the meta pool gets an entity holding 0 gold.
        var pools = Pools.sharedInstance;
        pools.SetAllPools();

        pools.meta.CreateEntity().AddGold(0);

        GameServices.GetChestService().CheckChestState();

        // The banner is placed bottom centre but starts hidden; DestroyGame hides it again after
        // each round.
        GameServices.GetAdManager().SetBannerPosition(BannerPosition.BottomCenter);
        GameServices.GetAdManager().HideBanner();
        
        // StartGame runs last, once data, pools and chest state are ready.
        StartGame();
    }

    /// <summary>
    /// Runs once per install. The AdRemoveSystemUpdate flag is written before the purchase check,
    /// so a player who has made an in-app purchase is given remove-ads only on the first launch
    /// that reaches this method.
    /// </summary>
    private void MigrateFrom25to26() {
        bool didItAlready = GameServices.GetDB().GetBool("AdRemoveSystemUpdate", false);
        if (!didItAlready) {
            GameServices.GetDB().SetBool("AdRemoveSystemUpdate", true, true);
            if (PlayerUtils.DidIAP()) {
                PlayerUtils.AddRemoveAds();
            }
        }
    }

    /// <summary>
    /// shows and hides village and game mode(village instance)
    /// </summary>
    /// <param name="value"></param>
    public void ToggleVillage(bool value)
    {
        village.SetActive(value);
    }
    /// <summary>
    /// Allowing the InputModule to be enabled
    /// </summary>
    public void EnableInput()
    {
        if (!inputModule.enabled)
        {
            inputModule.enabled = true;
        }
    }

    /// <summary>
    /// Running game when InMenu/Play did run
    /// </summary>
    public void StartGame()
    {
        Debug.Log("&&& : startgame");
        GameData gameData = PlayerUtils.GetGame();

        // -1 means the key was never set, so this stores the stage level seen on the first
        // StartGame and leaves the key unchanged on later runs.
        if (GameServices.GetDB().GetInt("updatestage", -1) == -1)
        {
            GameServices.GetDB().SetInt("updatestage", gameData.player.stageLevel, false);
            Debug.Log("[Main] Update stage key is set to: " + gameData.player.stageLevel);
        }

        // The main menu is always presented first; gameLogo stays hidden until a fresh Play shows
        // it.
        menuManager.PresentMenu(MenuType.Main);
        gameLogo.SetActive(false);

        // Stage 1 goes straight into a round: two frames later the GDPR client's rollback time
        // scale is overridden to 0, and clouds cover the switch to the in-game menu and Play.
        // Stage 2 does the same only if the PlayEnd tutorial is completed. Other stages stay on
        // the main menu.
        if (gameData.player.stageLevel == 1) {
            SceneAttachment.AttachCoroutine(PerformAfter(2, () => {
                GameServices.GetGDPRClientService().OverrideRollbackTimeScaleValue(0.0f);
            
                ShowMenuWithCloudAnimation(MenuType.InGame, () =>
                {
                    ToggleVillage(false);
                    Play(isRestart: false);
                });
            }));
        }
        else if (gameData.player.stageLevel == 2)
        {
            // Takes the first tutorial whose id is PlayEnd; ToArray()[0] throws if the player has
            // no such tutorial.
            TutorialData firstTutorial = gameData.player.tutorials.Where(t =>
                t.id.Equals("PlayEnd")).ToArray()[0];
            if (firstTutorial.isCompleted)
            {
                ShowMenuWithCloudAnimation(MenuType.InGame, () =>
                {
                    ToggleVillage(false);
                    Play(isRestart: false);
                });
            }
        }
    }

    public void Play(bool isRestart = false)
    {
        Debug.Log("&&&play run " + isRestart);
        // The round is built two frames later, so after a restart the old Game object, which
        // Destroy removes at the end of its frame, is already gone.
        StartCoroutine(PerformAfter(2, () =>
        {
            isDestroyingTweens = false;
            // A restart only builds a new GameController. A fresh start also hides the store,
            // fades the clouds in, moves the background down to bgDown and shows the logo.
            if (isRestart)
            {
                game = new GameObject("Game");
                game.AddComponent<GameController>();
            }
            else
            {
                BuildingsIsActive(false);
                game = new GameObject("Game");
                game.AddComponent<GameController>();
                background.transform.localPosition = new Vector3(background.transform.position.x, bgDown, background.transform.position.z);
                gameLogo.SetActive(true);
            }
            
            // These UI refreshes run for both kinds of start, after the GameController exists.
            UiUtils.UpdateGrids(false);
            UiUtils.UpdateBackgrounds(true);
            UiUtils.UpdatePowerUpsDamage();
            UiUtils.UpdateChestStatus(true);
        }));
    }

    private void Update()
    {
        DebugFunctions();
        // Menu handle
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape, which Unity also raises for the Android back button, is ignored while either
            // the main-menu or the in-game tutorial is running or has an active tutorial;
            // otherwise the active menu handles it.
            if (MainMenu.tutorialController != null)
            {
                if (MainMenu.tutorialController.isRunning || MainMenu.tutorialController.ActiveTutorial != null)
                {
                    return;
                }
            }
            if (GameController.tutorialController != null)
            {
                if (GameController.tutorialController.isRunning || GameController.tutorialController.ActiveTutorial != null)
                {
                    return;
                }
            }
            
            menuManager.activeMenu.OnBackButtonClicked();
        }
    }
    #endregion
    
    /// <summary>
    /// Store And Buildings is active
    /// </summary>
    /// <param name="status"></param>
    private void BuildingsIsActive(bool status)
    {
        StoreBuilding.SetActive(status);
        // Each cloud fades over 0.25 s to alpha 0 when the buildings are shown and to 1 when they
        // are hidden; ignoring time scale keeps the fade running when Time.timeScale is 0.
        for (int i = 0; i < Clouds.Length; i++)
        {
            LeanTween.alpha(Clouds[i], status ? 0 : 1, 0.25f).setIgnoreTimeScale(true);
        }
    }
    
    #region Game State Controllers
    /// <summary>
    /// Replace Current Game State to GameOver for ui animations and others
    /// </summary>
    public void GameOver()
    {
        // The status is set and the mage idled before the menu changes, as in the other
        // end-of-round methods.
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        Pools.sharedInstance.common.ReplaceMagePosition(Constants.MAGE_MAIN_MENU_POSITION, 0.0f);
        AnalyticsUtils.SendEndEvent("lose");

        // The failure menu depends on whether the stage dropped a chest; both paths tear down the
        // round while the clouds cover the screen.
        if (PlayerUtils.GetGame().world.stage.isChestDropped)
        {
            ShowMenuWithCloudAnimation(
                MenuType.StageFailedChestGained, GameOverUpdateVillage);
        }
        else
        {
            ShowMenuWithCloudAnimation(
                MenuType.StageFailed, GameOverUpdateVillage);
        }
    }

    /// <summary>
    /// Order: destroy the round, refresh the UI context, show the village, then show an
    /// interstitial ad.
    /// </summary>
    private void GameOverUpdateVillage()
    {
        DestroyGame();
        UiUtils.UpdateContext();
        ToggleVillage(true);
        GameServices.GetAdManager().ShowInterstitial();
    }
    
    /// <summary>
    /// Replace Current Game State to Complete Current Stage for ui animations and others
    /// </summary>
    public void CompleteStage()
    {
        Entitas.Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Entitas.Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        Pools.sharedInstance.common.ReplaceMagePosition(Constants.MAGE_MAIN_MENU_POSITION, 0.0f);
        // Unlike GameOver, the result is handled one frame later in CompleteStageCoroutine.
        StartCoroutine(CompleteStageCoroutine());

    }

    IEnumerator CompleteStageCoroutine()
    {
        yield return null;

        bool hasChest = StageUtils.IsChestDropped();

        AnalyticsUtils.SendEndEvent("success");
        
        // With a chest, the round is torn down at once and StageCompleted is shown without clouds
        // and without bringing back the village. Otherwise StagePassed is shown behind clouds and
        // the village returns.
        if (hasChest) {
            DestroyGame();
            GameServices.GetAdManager().ShowInterstitial();
            menuManager.PresentMenu(MenuType.StageCompleted);
        }
        else
        {
            ShowMenuWithCloudAnimation(
                MenuType.StagePassed, () =>
                {
                    DestroyGame();
                    GameServices.GetAdManager().ShowInterstitial();
                    ToggleVillage(true);
                });
        }
    }
    
    /// <summary>
    /// Replace Current Game State to Restart Current Stage for ui animations and others
    /// </summary>
    public void Restart()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");

        // Unlike GameOver and CompleteStage, the mage position is not reset here.
        StartCoroutine(RestartCoroutine());
    }
    
    IEnumerator RestartCoroutine()
    {
        yield return null;
        
        AnalyticsUtils.SendEndEvent("restart");
        GameServices.GetAdManager().ShowInterstitial();
        // The current menu is popped, and teardown runs with isRestart true so the background,
        // buildings and logo stay. One more frame passes before Play(true), which then waits two
        // more frames.
        menuManager.Pop();
        DestroyGame(true);
        yield return null;
        Play(true);

    }

    public void FailTutorialLevel()
    {
        // Ends a tutorial round with the TryAgain menu; unlike GameOver, no interstitial ad is
        // shown.
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        AnalyticsUtils.SendEndEvent("lose");
        ShowMenuWithCloudAnimation(
            MenuType.TryAgain, () =>
            {
                DestroyGame();
                ToggleVillage(true);
                UiUtils.UpdateContext();
            });
    }

    /// <summary>
    /// Try again and restart game from beginning
    /// </summary>
    public void TryAgain()
    {
        // The same entry path as StartGame's first stages: clouds close, the village is hidden,
        // then a fresh Play starts.
        ShowMenuWithCloudAnimation(MenuType.InGame, ()=>{
            ToggleVillage(false);
            Play(isRestart: false);
        });
    }

    public void BackToTheMenu()
    {
        Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.GAME_OVER);
        Pools.sharedInstance.common.CreateEntity().AddMageAnimation("idle");
        
        // Once the clouds close, the village returns and the round is torn down, and a
        // "stage_failed" trigger goes to the tutorial context before the ad and the chest check.
        ShowMenuWithCloudAnimation(MenuType.Main, () =>
        {
            ToggleVillage(true);
            DestroyGame();
            UiUtils.ToggleLiveEventBackground(false);
            TutorialController.context.AddTrigger("stage_failed");
            GameServices.GetAdManager().ShowInterstitial();
            GameServices.GetChestService().CheckChestState();
        });
    }

    #endregion
    
    /// <summary>
    /// Setting mage animation and it's by TRIGGER
    /// We need use them when we need to change mage's animation 
    /// </summary>
    /// <param name="id"></param>
    public void SetMageAnimation(string id)
    {
        // The three known triggers are cleared first so that none set earlier fires after the new
        // one; an id outside these three is still set.
        MageController.GetMageAnimator().ResetTrigger("idle");
        MageController.GetMageAnimator().ResetTrigger("popup");
        MageController.GetMageAnimator().ResetTrigger("attack");
        MageController.GetMageAnimator().SetTrigger(id);
    }

    /// <summary>
    /// Shows asked menu type with
    /// In and Out cloud animations
    /// </summary>
    /// <param name="menuToShow">Menu's type from MenuType</param>
    public void ShowMenuWithCloudAnimation(MenuType menuToShow, Action onCloudsClose = null, Action onComplete = null)
    {
       // Clouds close over 0.5 s. While the screen is covered, onCloudsClose runs and the menu is
       // presented, and 0.15 s later, ignoring time scale, the clouds open over 0.5 s with
       // onComplete handed to that animation. Either callback may be null.
       CloudsController.instance.StartAnimateCloudsIn(0.5f, () =>
       {
           onCloudsClose?.Invoke();
           menuManager.PresentMenu(menuToShow);
           LeanTween.delayedCall(0.15f, () =>
           { 
               CloudsController.instance.StartAnimateCloudsOut(0.5f, onComplete);
           }).setIgnoreTimeScale(true);           
       });

    }
    
    /// <summary>
    /// Destroys the running game
    /// </summary>
    /// <param name="isRestart"></param>
    void DestroyGame(bool isRestart = false)
    {
        // Every direct child of this object is deactivated, whatever created it.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
        if (!isDestroyingTweens)
        {
            isDestroyingTweens = true;
        }
        // A teardown that is not a restart moves the background back to bgTop one frame later,
        // shows the store, fades the clouds out and hides the logo.
        if (!isRestart)
        {
            StartCoroutine(PerformAfter(1, () =>
            {
                background.transform.localPosition = new Vector3(background.transform.position.x, bgTop, background.transform.position.z);
            }));
            BuildingsIsActive(true);
            gameLogo.SetActive(false);
        }

        GameServices.GetAdManager().HideBanner();
        
        // The Game object is removed at the end of this frame and the "Game Views" object 0.2 s
        // later.
        var gameViews = GameObject.Find("Game Views");
        Destroy(game);
        Destroy(gameViews, 0.2f);
    }
    
    /// <summary>
    /// initializing obj in object pool
    /// </summary>
    void initializeObjectPool()
    {
        // Each RegisterObject call gives a prefab path, a lookup key and a number, such as 20 for
        // Enemy_1x1 and Unit but 1 for bosses. Particle keys are lower-case with underscores, so a
        // lookup must use the key, for example "destroy_enemy_particle", not the prefab name.
        ObjectPool.GetInstance().Init(transform);

        ObjectPool.GetInstance().RegisterObject("Prefab/AttackLine", "AttackLine", 3);

        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Enemy_1x1", "Enemy_1x1", 20);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Enemy_2x2", "Enemy_2x2", 1);

        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/GreenOrc", "GreenOrc", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/RedOrc", "RedOrc", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/PurpleOrc", "PurpleOrc", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/BlueOrc", "BlueOrc", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Barbar", "Barbar", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/RedDragon", "RedDragon", 2);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/BlackDragon", "BlackDragon", 2);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/Knight", "Knight", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/LawaKnight", "LawaKnight", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/GhostKnight", "GhostKnight", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/SpecialKnight", "SpecialKnight", 5);

        ObjectPool.GetInstance().RegisterObject("Prefab/EnemiesSaga/DefaultEnemy", "DefaultEnemy", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/EnemiesSaga/BossDjinn", "BossDjinn", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/EnemiesSaga/BossNinja", "BossNinja", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/EnemiesSaga/SpecialDjinn", "SpecialDjinn", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/EnemiesSaga/SpecialNinja", "SpecialNinja", 5);
        
        ObjectPool.GetInstance().RegisterObject("Prefab/Enemies/ChestEnemy", "ChestEnemy", 5);

        ObjectPool.GetInstance().RegisterObject("Prefab/Unit", "Unit", 20);

        ObjectPool.GetInstance().RegisterObject("Heroes/PoisonIvy", "PoisonIvy", 1);
        ObjectPool.GetInstance().RegisterObject("Heroes/Hotshot", "Hotshot", 1);
        ObjectPool.GetInstance().RegisterObject("Heroes/HotshotUnit", "HotshotUnit", 3);
        ObjectPool.GetInstance().RegisterObject("Heroes/Juggernaut", "Juggernaut", 1);
        ObjectPool.GetInstance().RegisterObject("Heroes/Stormcaller", "Stormcaller", 5);
        ObjectPool.GetInstance().RegisterObject("Heroes/Ninja", "Ninja", 1);
        ObjectPool.GetInstance().RegisterObject("Heroes/Kamikaze", "Kamikaze", 1);

        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Fire", "Fire", 3);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/DestroyEnemyParticle", "destroy_enemy_particle", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/DestroyUnitParticle", "destroy_unit_particle", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/SpawnEnemyParticle", "spawn_enemy_particle", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/EnemyHitWallParticle", "enemy_hit_wall_particle", 2);
        // This is the only registration that passes a fourth argument, false.
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/UnitAttackParticle", "unit_attack_particle", 10,
            false);

        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Lightning1", "lightning1", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Lightning2", "lightning2", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Lightning3", "lightning3", 10);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Lightning4", "lightning4", 10);

        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Meteor3", "Meteor3", 6);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/Meteor4", "Meteor4", 6);

        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/HotshotSmoke", "HotshotSmoke", 3);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/PoisonivySmoke", "PoisonivySmoke", 3);
        
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/PoisonivyDamage", "PoisonivyDamage", 3);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/KamikazeSmoke", "KamikazeSmoke", 3);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/NinjaDamage", "NinjaDamage", 3);

        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/JuggernautDestroy", "JuggernautDestroy", 1);

        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/BW_Chest_InGame", "BW_Chest_InGame", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/BW_Chest_Diamond", "BW_Chest_Diamond", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/BW_Chest_Gold", "BW_Chest_Gold", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/BW_Key_InGame", "BW_Key_InGame", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/EnemyChestFX", "EnemyChestFX", 1);

        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/coin", "Coin", 5);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/diamond", "Diamond", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/Particles/star", "Star", 1);

        ObjectPool.GetInstance().RegisterObject("Prefab/Orb", "Orb", 1);
        ObjectPool.GetInstance().RegisterObject("Prefab/TournamentUserInfo", "TournamentUserInfo", 10);
    }

    /// <summary>
    /// Waits the given number of frames and then runs work once; with 0 frames, work runs
    /// immediately when the coroutine starts.
    /// </summary>
    IEnumerator PerformAfter(int frames, Action work)
    {
        for (int i = 0; i < frames; i++)
        {
            yield return null;
        }

        work();
    }

    private void OnApplicationPause(bool pause) {
        // Lifecycle callbacks can arrive before GameServices is ready, so they return until IsInit
        // is true.
        if (!GameServices.IsInit) {
            return;
        }
        
        if (pause) {
            GameServices.GetChestService().KillCoroutine();
        } else {
            GameServices.GetChestService().CheckChestState();
        }
    }

    private void OnApplicationFocus(bool focus) {
        if (!GameServices.IsInit) {
            return;
        }
        
        // Losing focus stops the chest service's coroutine and regaining it re-checks chest state;
        // OnApplicationPause does the same, so both may fire for one app switch.
        if (!focus) {
            GameServices.GetChestService().KillCoroutine();
        } else {
            GameServices.GetChestService().CheckChestState();
        }
    }

    private void DebugFunctions()
    {
    }
}
