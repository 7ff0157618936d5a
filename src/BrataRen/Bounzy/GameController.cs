using System;
using System.Linq;
using Entitas;
using BrataRen.Bounzy;
using UnityEngine;
using Framework = BrataRen.Framework;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Per-match controller: builds the Entitas systems, drives them each frame and tears the pools
    /// down when the scene ends.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static event Action OnSystemsCreated;

        public static TutorialController tutorialController { get; private set; }

        private Entitas.Systems _systems;
        private float timeElapsedSinceHittingEnemy = 0.0f;

        public static GameInitializingEvent OnGameInitializing = new GameInitializingEvent();

        private void Awake()
        {
            // Counts matches played; the first match stores 1, since the default is 0.
            GameServices.GetDB().SetInt("game_index", GameServices.GetDB()
                .GetInt("game_index", 0) + 1);

            var game = PlayerUtils.CreateWorld();

            // Listeners receive the world before tutorials are built from it.
            GameController.OnGameInitializing.Invoke(game);

            InitializeTutorials(game);

            AnalyticsUtils.SendStartEvent("newg");
        }

        private void Start()
        {
            // Systems are created in Start, after Awake has built the world and tutorials, so
            // InitializeGameSystem sees a ready game.
            _systems = CreateSystems(Pools.sharedInstance);
            _systems.Initialize();

            var inputIndicator = Instantiate(Main.GetInstance().inputControllerGO);
            inputIndicator.transform.SetParent(transform);
            Main.GetInstance().inputController = inputIndicator.GetComponent<InputController>();
            GameServices.GetAudioService().SetMusic(Music.InGame);
            GameServices.GetAudioService().PlayMusic();
            // Raised only after Initialize, so subscribers find the systems already set up.
            if (GameController.OnSystemsCreated != null)
            {
                GameController.OnSystemsCreated();
            }
        }

        private void Update()
        {
            if (tutorialController != null)
            {
                tutorialController.Update(Time.deltaTime);
            }

            // Systems are skipped while gameStatus is missing or paused, but tutorials and stage
            // time still advance every frame.
            if (Pools.sharedInstance.game.gameStatus != null &&
                Pools.sharedInstance.game.gameStatus.value != GameStatus.PAUSED)
            {
                _systems.Execute();
            }

            StageUtils.AddStageTimeElapsed(Time.deltaTime);
            DebugFunctionForTesting();
        }

        /// <summary>
        /// Order matters: progress is saved before the pools are reset, and the world reference is
        /// cleared after the pools are emptied.
        /// </summary>
        private void OnDestroy()
        {
            if (tutorialController != null)
            {
                tutorialController.Disable();
            }

            PlayerUtils.Save();
            _systems.TearDown();
            _systems.ClearReactiveSystems();
            // Every pool is emptied so the next match starts with no leftover entities, groups or
            // reactive state.
            foreach (var pool in Pools.sharedInstance.allPools)
            {
                pool.ClearGroups();
                pool.ClearComponentPools();
                pool.Reset();
            }

            PlayerUtils.GetGame().world = null;
            GameServices.GetAudioService().SetMusic(Music.Menu);
            GameServices.GetAudioService().PlayMusic();
        }

        /// <summary>
        /// Saves on backgrounding because the app may be killed without OnDestroy being called.
        /// </summary>
        private void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                PlayerUtils.Save();
            }
        }

        private void InitializeTutorials(GameData game)
        {
            // Only tutorials of type "game" are handled by this controller.
            tutorialController = new TutorialController(game.player.tutorials.Where(t => t.type.Equals("game"))
                .ToArray());

            tutorialController.InitializeGameStartTutorials(game);
        }

        /// <summary>
        /// Systems run in the order added: input first, then attack, spawning, visuals, damage,
        /// end-of-stage, and InputDestroySystem last so this frame's input entities are consumed
        /// before removal.
        /// </summary>
        Systems CreateSystems(Pools pools)
        {
            var systems = new Feature("Systems")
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

            return systems;
        }

        private void DebugFunctionForTesting()
        {
        }
    }
}
