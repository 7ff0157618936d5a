/*
 * Plays matches through the player's own input, taps on named objects and drags on the field,
 * stepping the engine frame by frame. It reads the outcome from the shared game pool, the saved
 * game and the stage data. Each test starts from StartTests at a stage. Shoot begins a volley,
 * NextTurn steps until input is awaited again, and CancelledTurn spends a turn so the next wave
 * comes. Most tests end by checking that no exception reached the engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrataRen.Bounzy;
using Entitas;
using UnityEngine;
using Xunit;

// A match as GameController runs it, in the host's scene, played with the player's finger.
public class MatchTests
{
	static Pool Game => Pools.sharedInstance.game;
	static GameStatus Status => Game.gameStatus.value;
	static StageData Stage => PlayerUtils.GetGame().world.stage;
	static Entity[] Enemies => Game.GetGroup(GameMatcher.Enemy).GetEntities();
	static Entity[] Balls => Game.GetGroup(Matcher.AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit)).GetEntities();
	static Entity Commander => Game.GetGroup(GameMatcher.Commander).GetSingleEntity();
	static List<UnitData> Army => PlayerUtils.GetGame().player.commander.units;

	/// <summary>
	/// Single throws unless exactly one enemy has that grid origin, so a column and row must name
	/// one enemy.
	/// </summary>
	static Entity EnemyAt(int column, int row) => Enemies.Single(e => e.node.origin == new Vector2(column, row));

	/// <summary>
	/// The handler is never removed, so the returned list keeps growing while the test steps. It
	/// gets one entry per status set after this call, in order, and none for the status already
	/// present.
	/// </summary>
	static List<GameStatus> Record()
	{
		var seen = new List<GameStatus>();
		Game.GetGroup(GameMatcher.GameStatus).OnEntityAdded += (g, e, i, c) => seen.Add(((GameStatusComponent)c).value);
		return seen;
	}

	/// <summary>
	/// The condition is checked before each step, so one already true costs no frame. The assertion
	/// fails with timed out once the given number of frames has passed without it.
	/// </summary>
	static void StepUntil(Func<bool> done, int frames = 1500)
	{
		for (int i = 0; !done(); i++) {
			Assert.True(i < frames, "timed out");
			Engine.Step();
		}
	}

	// A drag from the mage, let go on the line to the field point (x, y); returns once the attack is under way.
	static void Shoot(float x, float y)
	{
		Vector3 mage = Pools.sharedInstance.common.magePosition.position;
		// t is how far along the line from the mage to the target the height -5 lies. Were the
		// mage at (0, -9), aiming at (3, 11) gives t = 4 / 20 = 0.2 and a release at (0.6, -5).
		float t = (-5f - mage.y) / (y - mage.y);
		Program.Drag(new Vector2(0f, -11f), new Vector2(mage.x + (x - mage.x) * t, -5f));
		StepUntil(() => Status == GameStatus.PLAYER_ATTACKING, 5);
	}

	/// <summary>
	/// Steps through the whole turn, balls, enemies and next wave, within the 1500 frame default.
	/// </summary>
	static void NextTurn() => StepUntil(() => Status == GameStatus.WAITING_INPUT);

	/// <summary>
	/// The volley is cancelled at once, so the turn is used up and the next wave comes.
	/// </summary>
	static void CancelledTurn(Main main)
	{
		Shoot(3, 11);
		((InGameMenu)main.menuManager.activeMenu).CancelAttack();
		NextTurn();
	}

	// What a ball's hits do to an enemy, enough to kill it.
	static void Kill(Entity enemy) => enemy.health.ApplyDamage(new Damage(enemy.health.value));

	// The rest of the waves come in; the last shot kills whatever is left.
	static void ClearTheStage(Main main)
	{
		// Each cancelled turn plays one more wave, until the last one has come in.
		while (StageUtils.GetLastWavePlayed() < Stage.waveCount) {
			CancelledTurn(main);
		}
		Shoot(3, 11);
		Array.ForEach(Enemies, Kill);
		Engine.Step(300);
	}

	[Fact]
	public void AStageSpawnsItsFirstWaveThenWaitsForTheShot()
	{
		StartTests.StartAt(4);
		List<GameStatus> seen = Record();
		Assert.True(Program.Tap("MainMenu/PlayButton"));
		Engine.Step(120);

		Assert.Equal(new[] { GameStatus.ENEMIES_SPAWNING, GameStatus.WAITING_INPUT }, seen);
		// No hero is unlocked, so the HUD shows no hero button.
		Assert.Null(GameObject.Find("InGameMenu/HeroManager/frontlineButton"));
		Assert.Equal(1, Stage.currentWaveIndex);
		// Wave rows hold six columns, and a cell above zero is an enemy. The count of nonzero
		// cells in row 0 is therefore the number spawned.
		Assert.Equal(Enumerable.Range(0, 6).Count(x => Stage.waves[0, x] > 0), Enemies.Length);
		foreach (Entity e in Enemies) {
			int column = (int)e.node.origin.x;
			// A cell's value of 1, 2 or 3 picks standard, strong or superstrong.
			Assert.Equal(new[] { "standard", "strong", "superstrong" }[Stage.waves[0, column] - 1], e.enemy.data.type);
			Assert.Equal(EnemyFactory.CreateForStage(4, e.enemy.data.type).health, e.health.value);
			Assert.Equal(1, e.speed.value);
			Assert.True(e.hasEnemyVisual);
			Assert.Equal("Game Views", e.view.controller.transform.parent.name);
			// Columns sit 2 units apart from -5, so column 0 is at x -5 and column 5 at x 5, all
			// at y 11.
			Assert.Equal(new Vector2(-5 + 2 * column, 11), (Vector2)e.view.controller.position);
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AfterTheBallsAreBackTheEnemiesAdvanceARowAndTheNextWaveComes()
	{
		StartTests.StartMatchAt(4);
		Entity[] first = Enemies;
		List<GameStatus> seen = Record();
		Shoot(3, 11);
		NextTurn();

		// One turn runs through these statuses in this order, ending on the next wave's input.
		Assert.Equal(new[] { GameStatus.PLAYER_START_ATTACK, GameStatus.PLAYER_ATTACKING, GameStatus.PLAYER_ATTACK_OVER,
			GameStatus.ENEMIES_ADVANCING, GameStatus.ENEMIES_ATTACKING, GameStatus.ENEMIES_ATTACK_OVER,
			GameStatus.ENEMIES_SPAWNING, GameStatus.WAITING_INPUT }, seen);
		Assert.Empty(Balls);
		// One row down is 2 units lower, from 11 to 9.
		Assert.All(first, e => Assert.Equal(9, e.view.controller.position.y));
		Assert.Equal(2, Stage.currentWaveIndex);
		// The new wave takes row 0, which the first wave has left.
		Assert.Equal(Enumerable.Range(0, 6).Count(x => Stage.waves[1, x] > 0), Enemies.Count(e => e.node.origin.y == 0));
		Assert.Empty(Engine.Exceptions);
	}

	// The leftmost enemy is put on the last row; the shot goes right, and the enemies' turn takes it to the wall.
	static Entity ToTheWallNextTurn()
	{
		Entity e = Enemies.OrderBy(x => x.node.origin.x).First();
		e.ReplaceNode(new Vector2(e.node.origin.x, 9));
		Shoot(3, 11);
		return e;
	}

	[Fact]
	public void AnEnemyAtTheWallHurtsTheCommanderAndAFallenWallLosesTheStage()
	{
		Main main = StartTests.StartMatchAt(4);
		int wall = Commander.health.value;
		Entity enemy = ToTheWallNextTurn();
		int damage = enemy.enemy.data.damage;
		NextTurn();
		Assert.DoesNotContain(enemy, Enemies);
		Assert.Equal(wall - damage, Commander.health.value);
		Assert.Equal(damage, StageUtils.GetDamageTaken());

		// Health is set to exactly one hit, so the next enemy at the wall brings the wall to zero.
		Commander.ReplaceHealth(damage, new List<Damage>());
		ToTheWallNextTurn();
		Engine.Step(300);
		Assert.IsType<StageFailedMenu>(main.menuManager.activeMenu);
		Assert.Null(GameObject.Find("Game"));

		// Stage 1, after its tutorial.
		World.Fresh();
		main = StartTests.Boot();
		// Continue is tapped until the tap fails, with 60 frames after each tap.
		while (Program.Tap("MenuManager/TutorialPanel/continueButton")) {
			Engine.Step(60);
		}
		Commander.ReplaceHealth(damage, new List<Damage>());
		ToTheWallNextTurn();
		Engine.Step(300);
		// Stage 1 offers a retry popup where stage 4 showed the failed menu.
		Assert.IsType<TryAgainPopUp>(main.menuManager.activeMenu);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ADragFromTheMageLaunchesEachUnitAlongTheAimedLine()
	{
		StartTests.StartMatchAt(4);
		Shoot(3, 11);
		Engine.Step(8);

		Vector2 mage = (Vector3)Pools.sharedInstance.common.magePosition.position;
		Vector2 aim = new Vector2(3, 11) - mage;
		// The lists are compared sorted: each unit of the army gives one ball with its own damage.
		Assert.Equal(Army.Select(u => u.damage).OrderBy(d => d), Balls.Select(b => b.damage.value).OrderBy(d => d));
		foreach (Entity ball in Balls) {
			// Both the velocity and the offset from the mage must lie within 1 degree of the aim.
			Assert.True(Vector3.Angle(aim, ball.view.controller.GetComponent<Rigidbody2D>().velocity) < 1f);
			Assert.True(Vector3.Angle(aim, (Vector2)ball.view.controller.position - mage) < 1f);
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BallsHurtAnEnemyUnlessItsShieldFacesThemAndADeadEnemyPaysItsReward()
	{
		StartTests.StartMatchAt(4);
		Entity target = EnemyAt(4, 0);
		int health = target.health.value;
		// A shield facing the volley leaves the health unchanged after the whole turn.
		target.IsShield(true);
		Shoot(3, 11);
		NextTurn();
		Assert.Equal(health, target.health.value);

		target.IsShield(false);
		// The enemies moved down a row, so the aim drops 2 units with the target: 11, then 9, then
		// 7.
		Shoot(3, 9);
		NextTurn();
		// Every ball hit it once this turn, so it lost the army's total damage. Still alive, it
		// paid no gold.
		Assert.Equal(health - Army.Sum(u => u.damage), target.health.value);
		Assert.Equal(0, StageUtils.GetGoldEarned());

		EnemyData data = target.enemy.data;
		Shoot(3, 7);
		NextTurn();
		Assert.DoesNotContain(target, Enemies);
		Assert.DoesNotContain(target, Game.grid.nodes.Cast<Entity>());
		Assert.Equal(1, StageUtils.GetEnemyKilled());
		Assert.Equal(data.currencyReward, StageUtils.GetGoldEarned());
		Assert.Equal(data.xpReward, StageUtils.GetXpEarned());
		Assert.Empty(Engine.Exceptions);
	}

	// A volley that does not come back: the balls fly through everything and off the field.
	static void ShootAway()
	{
		Shoot(3, 11);
		foreach (Entity ball in Balls) {
			// Kinematic bodies are not turned back by collisions, so the balls never return and
			// the attack must end another way.
			ball.view.controller.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		}
	}

	[Fact]
	public void AnAttackThatDragsOnEndsOnEndAttackOrByItself()
	{
		StartTests.StartMatchAt(4);
		ShootAway();
		Engine.Step(200);
		// 200 frames in, the end-attack button cannot yet be tapped. 60 frames later it can.
		Assert.False(Program.Tap("InGameMenu/EndAttackButton"));
		Engine.Step(60);
		Assert.True(Program.Tap("InGameMenu/EndAttackButton"));
		Assert.All(Balls, b => Assert.True(b.hasBringDownBalls));
		NextTurn();
		// Each finished turn moves the last wave played up by one: 2 now, and 3 after the second
		// volley.
		Assert.Equal(2, StageUtils.GetLastWavePlayed());

		ShootAway();
		// At 390 frames the attack still runs with fast forward on. By 450 frames the balls are
		// being brought down without a tap, and fast forward is off.
		Engine.Step(390);
		Assert.Equal(GameStatus.PLAYER_ATTACKING, Status);
		Assert.DoesNotContain(Balls, b => b.hasBringDownBalls);
		Assert.True(Game.enableFastForward);
		Engine.Step(60);
		Assert.NotEmpty(Balls);
		Assert.All(Balls, b => Assert.True(b.hasBringDownBalls));
		Assert.False(Game.enableFastForward);
		NextTurn();
		Assert.Equal(3, StageUtils.GetLastWavePlayed());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AHeroPickedWhenTheEnemiesAdvanceFliesFirstWithItsOwnDamage()
	{
		Main main = StartTests.StartAt(4);
		HeroUnitData hero = HeroUnitUtils.GetHeroUnitOfType(HeroType.Juggernaut);
		hero.level = 1;
		Assert.True(Program.Tap("MainMenu/PlayButton"));
		Engine.Step(120);
		Assert.False(Game.hasFrontlineHeroUnit);
		// Until a hero is picked its button opens nothing.
		Assert.True(Program.Tap("HeroManager/frontlineButton"));
		Assert.Null(GameObject.Find("HeroInfoPopup/container"));
		CancelledTurn(main);
		Assert.Same(hero, Game.frontlineHeroUnit.value);
		// The HUD's hero button shows the hero's power and opens what it does, until closed.
		Engine.Step(30);
		Assert.Equal(hero.Damage.ToString(), GameObject.Find("HeroManager/frontlineButton/powerFrontline/frontlinePower").GetComponent<TMPro.TMP_Text>().text);
		Assert.True(Program.Tap("HeroManager/frontlineButton"));
		Assert.Equal(hero.name, GameObject.Find("HeroInfoPopup/container/heroName").GetComponent<TMPro.TMP_Text>().text);
		Assert.True(Program.Tap("HeroInfoPopup/container/closeButton"));
		Assert.Null(GameObject.Find("HeroInfoPopup/container"));

		// Row 1, where the first wave stands after one advance, lies at y 9.
		Entity target = EnemyAt(4, 1);
		int health = target.health.value;
		Shoot(3, 9);
		Assert.Equal(HeroType.Juggernaut, Balls.Single(b => b.hasHeroUnit).heroUnit.data.heroType);
		// Only the first hit is awaited, and its size being the hero's damage shows the hero's
		// ball struck first.
		StepUntil(() => target.health.value != health, 60);
		Assert.Equal(health - hero.Damage, target.health.value);
		Assert.Equal(hero.Damage, StageUtils.GetUsedHeroes()[hero.id].damage);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TwoStormcallerHitsInOneFrameEachChainOnlyFromTheirOwnEnemy()
	{
		StartTests.StartAt(4);
		HeroUnitUtils.GetHeroUnitOfType(HeroType.Stormcaller).level = 1;
		Assert.True(Program.Tap("MainMenu/PlayButton"));
		Engine.Step(120);
		Entity[] row = Enemies.OrderBy(e => e.node.origin.x).ToArray();
		int firstHealth = row.First().health.value, lastHealth = row.Last().health.value;
		row.First().IsStormcallerHero(true);
		row.Last().IsStormcallerHero(true);
		Engine.Step(5);
		// The struck enemies are the chains' heads: the bolts hurt only the enemies they go on to.
		Assert.Equal(firstHealth, row.First().health.value);
		Assert.Equal(lastHealth, row.Last().health.value);
		Assert.Empty(Engine.Exceptions);
	}

	// Balls that the walls send back nearly flat, fast or slow, from each kind of ball's own collision script.
	[Fact]
	public void ABallBouncingNearlyFlatKeepsItsSpeedAndASlowOneGoesOnUp()
	{
		StartTests.StartMatchAt(4);
		var balls = new List<Rigidbody2D>();
		foreach (string prefab in new[] { "Heroes/Hotshot", "Heroes/PoisonIvy", "Heroes/Stormcaller" }) {
			foreach (Vector2 velocity in new[] { new Vector2(-10f, -0.5f), new Vector2(-0.5f, 0f) }) {
				Rigidbody2D ball = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab)).GetComponent<Rigidbody2D>();
				// Each ball starts at x -5.55, 2 units above the previous one: y -8, -6, up to 2
				// for the sixth.
				ball.transform.position = new Vector2(-5.55f, -8f + 2f * balls.Count);
				// Even indexes get the fast, nearly flat velocity, and odd indexes the slow flat
				// one.
				ball.velocity = velocity;
				balls.Add(ball);
			}
		}
		Engine.Step();
		for (int i = 0; i < balls.Count; i += 2) {
			Assert.True(balls[i].velocity.x > 0f);
			// The speed is kept to 3 decimal places: the square root of 100.25, about 10.012.
			Assert.Equal(new Vector2(-10f, -0.5f).magnitude, balls[i].velocity.magnitude, 3);
			Assert.Equal(new Vector2(0f, 1f), balls[i + 1].velocity);
		}
		Assert.Empty(Engine.Exceptions);
	}

	// A new process has no tutorial tickets; World.Fresh leaves those of earlier tests.
	static void NoTicket(string name)
	{
		while (TutorialController.HasTicket(name)) {
			TutorialController.RemoveTicket(name);
		}
	}

	// The spell row's buy button sits in its tooltip, which its tooltip button opens.
	static bool Buy(string name)
	{
		string row = "InGameMenu/PowerUpContainer/" + name;
		Assert.True(Program.Tap(row + "/openToolTip"));
		Engine.Step(15);
		return Program.Tap(row + "/toolTipContainer/toolTip/buy");
	}

	static void Cast(string name)
	{
		Assert.True(Buy(name));
		// The spell must start within 5 frames, and then the rest of the turn plays out.
		StepUntil(() => Status == GameStatus.POWERUP, 5);
		NextTurn();
	}

	// Each enemy has lost the damage it was dealt, or is gone when that was all its health.
	static void AssertDamage(Dictionary<Entity, int> health, Func<Entity, int> damage)
	{
		Assert.All(health, e => {
			int left = e.Value - damage(e.Key);
			// An enemy left with 0 or less must have lost its health component. One above 0 must
			// hold exactly what remains.
			Assert.Equal(left > 0, e.Key.hasHealth);
			if (left > 0) Assert.Equal(left, e.Key.health.value);
		});
	}

	[Fact]
	public void SpellsBoughtWithDiamondsStrikeTheEnemiesAndWithoutThemTheStoreOpens()
	{
		Main main = StartTests.StartMatchAt(6);
		NoTicket("meteor");
		NoTicket("lightning");
		CancelledTurn(main);
		// Diamonds are added so both spells can be paid for. After both, none are left.
		PlayerUtils.EarnCurrency(5, Currency.Hard);
		Dictionary<Entity, int> health = Enemies.ToDictionary(e => e, e => e.health.value);
		// The first enemy of each of the six columns, as GridUtils gives it, is taken before the
		// meteor falls.
		Entity[] first = Enumerable.Range(0, 6).Select(x => GridUtils.GetFirstEnemy(Game, x)).ToArray();
		Assert.False(Program.Tap("InGameMenu/PowerUpContainer/meteor/toolTipContainer/toolTip/buy"));

		Cast("meteor");
		Assert.Equal(15, PlayerUtils.GetCurrency(Currency.Hard));
		// The meteor hurts only the enemies picked above, and the lightning below hurts every
		// enemy.
		AssertDamage(health, e => first.Contains(e) ? StageUtils.GetMeteorStrikeDamage() : 0);

		health = Enemies.ToDictionary(e => e, e => e.health.value);
		Cast("lightning");
		Assert.Equal(0, PlayerUtils.GetCurrency(Currency.Hard));
		AssertDamage(health, e => StageUtils.GetLightningStrikeDamage());

		// With no diamonds, buying opens the store instead, and the meteor's use count stays at 1.
		Assert.True(Buy("meteor"));
		Engine.Step(5);
		Assert.IsType<StoreMenu>(main.menuManager.activeMenu);
		Assert.Equal(1, StageUtils.GetUsedPowerUps()["meteor"]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void KillingTheChestCarrierDropsAChestAndClearingTheLastWaveWinsTheStage()
	{
		Main main = StartTests.StartMatchAt(4);
		while (StageUtils.GetLastWavePlayed() < StageUtils.GetChestWave()) {
			Assert.DoesNotContain(Enemies, e => e.isChest);
			CancelledTurn(main);
		}
		Entity carrier = Enemies.Single(e => e.isChest);
		Assert.False(StageUtils.IsChestDropped());
		Kill(carrier);
		Engine.Step();
		Assert.DoesNotContain(carrier, Enemies);
		Assert.True(StageUtils.IsChestDropped());
		int gold = PlayerUtils.GetCurrency(Currency.Soft), chestGold = Stage.chest.Value.softCurrency;
		// The chest's gold is at least the reward of every enemy still on the field.
		Assert.True(chestGold >= Enemies.Sum(e => e.enemy.data.currencyReward));

		ClearTheStage(main);
		Assert.IsType<StageCompletedMenu>(main.menuManager.activeMenu);
		Assert.Null(GameObject.Find("Game"));
		Assert.Equal(5, PlayerUtils.GetCurrentStage());
		// The StageCompleted menu opens the stage's chest at once.
		Assert.Equal(gold + chestGold, PlayerUtils.GetCurrency(Currency.Soft));
		// The carrier's chest light went back to the pool once, though its view served another enemy after it.
		Assert.NotSame(ObjectPool.GetInstance().GetObject("EnemyChestFX"), ObjectPool.GetInstance().GetObject("EnemyChestFX"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WinningAStageGrantsNoTicketOfTheNextStage()
	{
		Main main = StartTests.StartMatchAt(4);
		NoTicket("lightning");
		ClearTheStage(main);
		// Clearing stage 4 leaves the lightning ticket absent.
		Assert.False(TutorialController.HasTicket("lightning"));
	}
}
