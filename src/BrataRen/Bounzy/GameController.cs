/*
 * Boots the game and runs one play session. GameServices starts the framework app, and when its
 * init-complete event arrives it registers every service with the ServiceLocator, wires ads and
 * notifications, marks itself ready and runs the caller's callback once. Its static getters are
 * plain type lookups in that locator. GameController drives a session in Unity order. Awake bumps
 * a game counter, builds the world, raises OnGameInitializing and sets up tutorials. Start builds
 * and initializes the Entitas systems and the input controller. Update ticks tutorials and runs
 * the systems unless paused, and OnDestroy saves, tears the systems down and empties every pool.
 */
using System;
using System.Linq;
using Entitas;
using BrataRen.Bounzy;
using UnityEngine;
using Framework = BrataRen.Framework;

/// <summary>
/// Static entry point for app startup and for looking up registered services from anywhere in the
/// game.
/// </summary>
public static class GameServices
{
    /// <summary>
    /// Becomes true only inside InitGGAppCallback, after all services are loaded and ads and
    /// notifications are set up.
    /// </summary>
    public static bool IsInit { get; private set; }

    /// <summary>
    /// Holds the Initialize caller's callback until init completes; it is invoked at most once and
    /// then cleared.
    /// </summary>
    private static Action callback;

    public static void Initialize(System.Action i_callback)
    {
        callback = i_callback;
        string appKey = "YOUR_APP_ID";

        // The listener is added before Init runs, so a completion event dispatched during Init
        // still reaches InitGGAppCallback.
        Framework.Core.EventSystem.EventDispatcher
            .AddEventListener("ggapp-init-complete", InitGGAppCallback, true);
        // The config carries the A/B test handlers below and the device data wipe handler.
        Framework.Core.App.GGApp.Init(
            new Framework.Core.App.GGAppConfig(appKey, OnABRegisterSuccess, OnABRegisterFail,
                OnABExitTest,
                OnABTestBootFlowCompleted, DeleteDataFromDevice),
            null);
    }

    public static void
        InitGGAppCallback(string i_eventType, System.Collections.Generic.Dictionary<string, object> i_payload)
    {
        #region Register Services

        // Each entry maps the type the getters look up to the instance that answers it. For
        // example, GetAdManager asks for IAdProvider and gets the AdService, while GetAds asks for
        // IAdvertising and gets the ad adapter built by InitAdProvider.
        Framework.Services.ServiceLocator.Instance.LoadServices(
            new System.Collections.Generic.Dictionary<Type, Framework.Services.IService>()
            {
                {
                    typeof(Framework.Services.AudioService.IMusicAudio), new Framework.Services.AudioService.AudioProvider()
                },
                {
                    typeof(INotification), new NotificationProvider()
                },
                {
                    typeof(Framework.Services.StoreSystem.IStore), InitStoreProvider()
                },
                {
                    typeof(Framework.Services.Advertising.IAdvertising), InitAdProvider()
                },
                {
                    typeof(StoreManager), new StoreManager()
                },
                {
                    typeof(Framework.Services.TimeService.ServerTime), new Framework.Services.TimeService.ServerTime()
                },
                {
                    typeof(ChestService), new ChestService()
                },
                {
                    typeof(IAdProvider), new AdService()
                },
                {
                    typeof(IReviewRequestService), new ReviewRequestService()
                },
                {
                    typeof(OfferProvider), new OfferProvider()
                },
                {
                    typeof(Framework.Services.InstrumentsSDK.IInstrumentsSDKService),
                    new Framework.Services.InstrumentsSDK.InstrumentsSDKService()
                },
                {
                    typeof(Framework.Services.OFACIntegrationSDK.IOFACIntegrationService),
                    new Framework.Services.OFACIntegrationSDK.OFACIntegrationService()
                },
                {
                    typeof(Framework.Services.GameBackend.IGameBackendService), new Framework.Services.GameBackend.LocalGameBackend()
                },
                {
                    typeof(ITournamentService), new BrataRen.ALDATIA.TournamentService()
                }
            }, null);

        #endregion

        // This runs only after LoadServices, because GetAds, GetAnalytics and GetNotifications all
        // resolve through the locator.
        GetAds().RegisterProvider(GetAnalytics());
        GetNotifications().Init();
        IsInit = true;
        if (callback != null)
        {
            callback();
        }

        // Cleared so that a repeated init-complete event does not run the caller's callback a
        // second time.
        callback = null;
    }

    /// <summary>
    /// This getter and each one below asks the ServiceLocator for the same type on every call;
    /// nothing is cached in this class.
    /// </summary>
    public static Framework.Services.Database.IPersistencyService GetDB()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.Database.IPersistencyService>();
    }

    public static Framework.Services.AudioService.IMusicAudio GetAudioService()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.AudioService.IMusicAudio>();
    }

    public static Framework.Services.UserService.IUserService GetUserService()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.UserService.IUserService>();
    }

    public static Framework.Services.Analytics.IAnalytics GetAnalytics()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.Analytics.IAnalytics>();
    }

    public static INotification GetNotifications()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<INotification>();
    }

    public static Framework.Services.TimeService.ServerTime GetServerTime()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<Framework.Services.TimeService.ServerTime>();
    }

    public static ChestService GetChestService()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<ChestService>();
    }

    public static Framework.Services.StoreSystem.IStore GetStore()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<Framework.Services.StoreSystem.IStore>();
    }

    public static StoreManager GetStoreManager()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<StoreManager>();
    }

    public static Framework.Services.Advertising.IAdvertising GetAds()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<Framework.Services.Advertising.IAdvertising>();
    }

    public static IAdProvider GetAdManager()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<IAdProvider>();
    }

    public static IReviewRequestService GetReviewRequestService()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<IReviewRequestService>();
    }

    public static OfferProvider GetOffers()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<OfferProvider>();
    }

    public static ITournamentService GetTournamentService()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<ITournamentService>();
    }

    public static Framework.Services.GameBackend.IGameBackendService GetBackendService()
    {
        return Framework.Services.ServiceLocator.Instance.GetService<Framework.Services.GameBackend.IGameBackendService>();
    }

    public static Framework.Services.DataPolicy.IGDPRClientService GetGDPRClientService()
    {
        return Framework.Services.ServiceLocator.Instance.
            GetService<Framework.Services.DataPolicy.IGDPRClientService>();
    }

    private static Framework.Services.StoreSystem.IStore InitStoreProvider()
    {
        // The store service is an Android store adapter built from a new StoreConfig on each call.
        return new Framework.Services.StoreSystem.AndroidStoreAdapter(new StoreConfig());
    }

    private static Framework.Services.Advertising.IAdvertising InitAdProvider()
    {
        // Builds one log line per ad unit, listing its device type, info id, unit id and ad type.
        String log = "Ad Ids\n";
        foreach (var adUnit in MoPubAdConfig.IDs)
        {
            log += String.Format("{0} - {1} - {2} - {3}\n", adUnit.deviceType, adUnit.infoId, adUnit.adUnitId, adUnit.adType);
        }

        Debug.Log(log);
        // The same ID list logged above is passed to the adapter, together with the test-mode flag
        // from the ad config.
        return new Framework.Services.Advertising.MoPubAdapter(MoPubAdConfig.IDs, "BANNER", true, null, null,
            MoPubAdConfig.TestMode);
    }

    /// <summary>
    /// Wipes analytics data, the persistency database and Unity PlayerPrefs; Save writes the
    /// emptied prefs to disk right away.
    /// </summary>
    private static void DeleteDataFromDevice()
    {
        GetAnalytics().DestroyAnalyticsData();
        GetDB().DeleteAll();
        // Destroy Unity PlayerPrefs
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// On successful A/B registration, each variant attribute is copied into the database, the test
    /// and variant keys are stored, and the game starts. The failure path also starts the game, so
    /// boot goes on either way.
    /// </summary>
    private static void OnABRegisterSuccess(Framework.Services.ABTesting.ABTestInstanceData i_testInstanceData)
    {
        //Apply data to DB.
        foreach (var attribute in i_testInstanceData.VariandDataAsDict)
        {
            Debug.Log("Key:" + attribute.Key + "Value:" + attribute.Value);
            // Values are stored with ToString, so whatever type a variant attribute has, readers
            // get a string and must parse it themselves.
            GetDB().SetString(attribute.Key, attribute.Value.ToString());
        }

        GetDB().SetString("abtestkey", i_testInstanceData.TestKey);
        GetDB().SetString("abtestvariantkey", i_testInstanceData.VariantKey);
        StartGame();
    }

    private static void OnABRegisterFail(int i_errorCode, string i_errorMessage)
    {
        StartGame();
    }

    private static void OnABExitTest(string i_testKey, string i_extraPayload = null)
    {
    }

    private static void OnABTestBootFlowCompleted()
    {
    }

    private static void StartGame()
    {
    }
}

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Unity component that owns one game session: the world, the tutorial controller and the
    /// ordered Entitas systems.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Raised at the end of Start, after the systems are initialized and the input controller
        /// is assigned.
        /// </summary>
        public static event Action OnSystemsCreated;

        /// <summary>
        /// Static so other code can reach the session's tutorials; it is replaced in Awake each
        /// time a new session starts.
        /// </summary>
        public static TutorialController tutorialController { get; private set; }

        private Entitas.Systems _systems;
        private float timeElapsedSinceHittingEnemy = 0.0f;

        /// <summary>
        /// Listeners receive the freshly created world in Awake, before tutorials are set up and
        /// before any system exists.
        /// </summary>
        public static GameInitializingEvent OnGameInitializing = new GameInitializingEvent();

        private void Awake()
        {
            // The stored game counter defaults to 0, so the first session stores 1 and each later
            // session adds one.
            GameServices.GetDB().SetInt("game_index", GameServices.GetDB()
                .GetInt("game_index", 0) + 1);

            // The world must exist first, because both the initializing event and the tutorial
            // setup read from it.
            var game = PlayerUtils.CreateWorld();

            GameController.OnGameInitializing.Invoke(game);

            InitializeTutorials(game);

            AnalyticsUtils.SendStartEvent("newg");
        }

        private void Start()
        {
            // Systems are built in Start, after every Awake has run, so the world from Awake is
            // already in place when Initialize runs.
            _systems = CreateSystems(Pools.sharedInstance);
            _systems.Initialize();

            // The input controller is created as a child of this object, so it is destroyed with
            // the session, and Main keeps a reference to it.
            var inputIndicator = Instantiate(Main.GetInstance().inputControllerGO);
            inputIndicator.transform.SetParent(transform);
            Main.GetInstance().inputController = inputIndicator.GetComponent<InputController>();
            GameServices.GetAudioService().SetMusic(Music.InGame);
            GameServices.GetAudioService().PlayMusic();
            if (GameController.OnSystemsCreated != null)
            {
                GameController.OnSystemsCreated();
            }
        }

        private void Update()
        {
            if (tutorialController != null)
            {
                // Tutorials tick every frame, paused or not.
                tutorialController.Update(Time.deltaTime);
            }

            // Systems execute only when a game status exists and is not PAUSED; while there is no
            // status yet, Execute is skipped.
            if (Pools.sharedInstance.game.gameStatus != null &&
                Pools.sharedInstance.game.gameStatus.value != GameStatus.PAUSED)
            {
                _systems.Execute();
            }

            // Stage time accumulates every frame, including paused frames.
            StageUtils.AddStageTimeElapsed(Time.deltaTime);
            DebugFunctionForTesting();
        }

        private void OnDestroy()
        {
            // Teardown order: tutorials are disabled, player data is saved, and then the systems
            // are torn down before the pools they use are cleared and reset.
            if (tutorialController != null)
            {
                tutorialController.Disable();
            }

            PlayerUtils.Save();
            _systems.TearDown();
            _systems.ClearReactiveSystems();
            // Every pool loses its groups and component pools and is reset, so a new session
            // starts from empty pools.
            foreach (var pool in Pools.sharedInstance.allPools)
            {
                pool.ClearGroups();
                pool.ClearComponentPools();
                pool.Reset();
            }

            // The game data drops its world reference, so the finished world is not reused by the
            // next session.
            PlayerUtils.GetGame().world = null;
            GameServices.GetAudioService().SetMusic(Music.Menu);
            GameServices.GetAudioService().PlayMusic();
        }

        private void OnApplicationPause(bool isPaused)
        {
            // Player data is saved when the app goes to the background, as well as on destroy.
            if (isPaused)
            {
                PlayerUtils.Save();
            }
        }

        private void InitializeTutorials(GameData game)
        {
            // Only tutorials whose type is "game" are handed to the in-game tutorial controller.
            tutorialController = new TutorialController(game.player.tutorials.Where(t => t.type.Equals("game"))
                .ToArray());

            tutorialController.InitializeGameStartTutorials(game);
        }

        Systems CreateSystems(Pools pools)
        {
            // The systems run in the order they are added. Input systems come first, then mage and
            // attack handling, waves and enemies, views, physics and damage, hero and power-up
            // effects, and end-of-stage and tutorial logic. InputDestroySystem comes last, after
            // every system that reads input this frame.
            return new Feature("Systems")
                .Add(pools.game.CreateSystem(new InitializeGameSystem()))
                .Add(pools.input.CreateSystem(new FingerDownSystem()))
                .Add(pools.input.CreateSystem(new FingerDragSystem()))
                .Add(pools.input.CreateSystem(new FingerHeldDownSystem()))
                .Add(pools.input.CreateSystem(new FingerHeldUpSystem()))
                .Add(pools.input.CreateSystem(new FingerSetSystem()))
                .Add(pools.input.CreateSystem(new FingerSwipeSystem()))
                .Add(pools.input.CreateSystem(new FingerUpSystem()))
                .Add(pools.input.CreateSystem(new PowerUpToolTipCloseSystem()))
                .Add(pools.game.CreateSystem(new IndicatorMoveSystem()))
                .Add(pools.game.CreateSystem(new IndicatorDisableSystem()))
                .Add(pools.game.CreateSystem(new MageSystem(), pools))
                .Add(pools.common.CreateSystem(new MagePositioningSystem()))
                .Add(pools.common.CreateSystem(new MageAnimationSystem()))
                .Add(pools.game.CreateSystem(new AttackLineCreatorSystem()))
                .Add(pools.input.CreateSystem(new AttackLineDrawSystem(), pools))
                .Add(pools.input.CreateSystem(new AttackCancelSystem(), pools))
                .Add(pools.game.CreateSystem(new AttackStartSystem(), pools))
                .Add(pools.input.CreateSystem(new AttackFastForwardSystem(), pools))
                .Add(pools.game.CreateSystem(new AdvanceWaveSystem()))
                .Add(pools.game.CreateSystem(new SimpleEnemySystem()))
                .Add(pools.game.CreateSystem(new RangedEnemySystem()))
                .Add(pools.game.CreateSystem(new AddHealthToEnemySystem()))
                .Add(pools.game.CreateSystem(new AddSpeedToEnemySystem()))
                .Add(pools.game.CreateSystem(new AddEnemyVisualSystem()))
                .Add(pools.game.CreateSystem(new EndSpawnSystem()))
                .Add(pools.game.CreateSystem(new AddViewSystem()))
                .Add(pools.game.CreateSystem(new PositionSystem()))
                .Add(pools.game.CreateSystem(new EnemyVisualSystem()))
                .Add(pools.game.CreateSystem(new EnemyColorSystem()))
                .Add(pools.game.CreateSystem(new EnemyHealthBarColorSystem()))
                .Add(pools.game.CreateSystem(new GridSystem()))
                .Add(pools.game.CreateSystem(new EnemySpawnParticleSystem()))
                .Add(pools.game.CreateSystem(new HeroUnitSystem()))
                .Add(pools.game.CreateSystem(new UnitSystem()))
                .Add(pools.game.CreateSystem(new BallsTurnedSystem()))
                .Add(pools.game.CreateSystem(new AttackCheckSystem()))
                .Add(pools.game.CreateSystem(new ForceSystem()))
                .Add(pools.game.CreateSystem(new BringDownBallsSystem()))
                .Add(pools.game.CreateSystem(new HealthSystem()))
                .Add(pools.game.CreateSystem(new LastHitSystem()))
                .Add(pools.game.CreateSystem(new HealthIndicatorSystem()))
                .Add(pools.game.CreateSystem(new HighlightPowerUpSystem()))
                .Add(pools.game.CreateSystem(new FallSystem()))
                .Add(pools.game.CreateSystem(new HitWallSystem()))
                .Add(pools.game.CreateSystem(new ChestWarningSystem()))
                .Add(pools.game.CreateSystem(new EnemyWarningSystem()))
                .Add(pools.game.CreateSystem(new ChestSystem()))
                .Add(pools.game.CreateSystem(new CheckFallSystem()))
                .Add(pools.game.CreateSystem(new PoisonHeroSystem()))
                .Add(pools.game.CreateSystem(new NinjaDamageSystem()))
                .Add(pools.game.CreateSystem(new JuggernautDamageSystem()))
                .Add(pools.game.CreateSystem(new StormcallerHeroSystem()))
                .Add(pools.game.CreateSystem(new LightningStrikePowerUpSystem()))
                .Add(pools.game.CreateSystem(new MeteorStrikePowerUpSystem()))
                .Add(pools.game.CreateSystem(new AutomaticEndAttackSystem()))
                .Add(pools.game.CreateSystem(new AutomaticFastForwardSystem()))
                .Add(pools.game.CreateSystem(new EndStageSystem()))
                .Add(pools.game.CreateSystem(new TutorialSystem()))
                .Add(pools.game.CreateSystem(new GameStatusSystem()))
                .Add(pools.game.CreateSystem(new TutorialTriggerSystem()))
                .Add(pools.input.CreateSystem(new InputDestroySystem()));
        }

        private void DebugFunctionForTesting()
        {
        }
    }
}
