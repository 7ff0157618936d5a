// Stands in for the main scene, which is not in the tree: builds its root objects as the scene would set them.
using System;
using System.Linq;
using System.Reflection;
using BrataRen.Bounzy;
using MenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
	// Each menu the code presents, with the type the scene gives it; popups are overlays.
	static readonly (Type type, MenuType menuType, bool overlay)[] Menus = {
		(typeof(MainMenu), MenuType.Main, false),
		(typeof(InGameMenu), MenuType.InGame, false),
		(typeof(PauseMenu), MenuType.Pause, true),
		(typeof(StoreMenu), MenuType.Store, false),
		(typeof(LimitedTimeOfferPopup), MenuType.LimitedTimeOfferPopup, true),
		(typeof(StageCompletedMenu), MenuType.StageCompleted, false),
		(typeof(StagePassedMenu), MenuType.StagePassed, false),
		(typeof(StageFailedMenu), MenuType.StageFailed, false),
		(typeof(StageFailedChestGainedMenu), MenuType.StageFailedChestGained, false),
		(typeof(TryAgainPopUp), MenuType.TryAgain, true),
		(typeof(WallMenu), MenuType.Wall, false),
		(typeof(MagicWellLockPopUp), MenuType.MagicWellLock, true),
		(typeof(LanguagePopUp), MenuType.LanguagePopUp, true),
		(typeof(NameChangePopup), MenuType.NameChangePopup, true),
		(typeof(NoConnectionPopup), MenuType.NoConnectionPopup, true),
		(typeof(BarracksMenu), MenuType.Barracks, false),
		(typeof(MagicWellMenu), MenuType.MagicWell, false),
		(typeof(ChestPopUp), MenuType.ChestPopUp, true),
		(typeof(HatSelectPopup), MenuType.HatSelectPopup, true),
		(typeof(RestorePurchasesPopup), MenuType.RestorePurchasesPopup, true),
		(typeof(CreditsMenu), MenuType.Credits, true),
		(typeof(ShareMenu), MenuType.Share, false),
	};

	public static Main Build()
	{
		Engine.BeginScene();
		MenuManager menuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
		foreach (var menu in Menus) {
			GameObject go = new GameObject(menu.type.Name);
			go.transform.SetParent(menuManager.transform);
			go.SetActive(false);
			go.AddComponent<CanvasGroup>();
			Component component = go.AddComponent(menu.type);
			SetField(component, "_type", menu.menuType);
			SetField(component, "_isOverlay", menu.overlay);
			if (menu.menuType == MenuType.Main) {
				SetField(menuManager, "_rootMenu", component);
			}
			if (component is InGameMenu inGame) {
				// The HUD's spell rows, in the power-up container that shows from their unlock stage on.
				inGame.PowerUpContainer = AddChild(go.transform, "PowerUpContainer");
				inGame.PowerUpContainer.SetActive(false);
				inGame.powerUpManager = inGame.PowerUpContainer.AddComponent<PowerUpManager>();
				AddPowerUpRow(inGame.powerUpManager, 0, "meteor");
				AddPowerUpRow(inGame.powerUpManager, 1, "lightning");
				AddHeroPanel(go.transform);
			}
		}
		// What Main reaches while it wakes up is awake before it.
		new GameObject("CloudsController").AddComponent<CloudsController>();
		new GameObject("ArmyManager").AddComponent<ArmyManager>();
		// The mage, which the spells find by its tag.
		GameObject mage = new GameObject("Mage");
		mage.tag = "Hero";
		mage.AddComponent<MageController>().animator = mage.AddComponent<Animator>();
		// The playfield's walls, which the balls bounce off: inner edges at x = -6, x = 6 and y = 12.5, thick
		// enough that no ball crosses one in a frame.
		AddWall("LeftWall", new Vector2(-10f, 0f), new Vector2(8f, 40f));
		AddWall("RightWall", new Vector2(10f, 0f), new Vector2(8f, 40f));
		AddWall("TopWall", new Vector2(0f, 16.5f), new Vector2(28f, 8f));
		Main main = new GameObject("Main").AddComponent<Main>();
		main.menuManager = menuManager;
		main.inputController = new GameObject("InputController").AddComponent<InputController>();
		main.inputControllerGO = main.inputController.gameObject;
		// The village and the backgrounds are objects of their own in the scene, not under Main.
		main.background = new GameObject("background");
		main.EntranceImage = new GameObject("EntranceImage");
		main.backgroundContainer = new GameObject("backgroundContainer");
		main.backgroundContainerSaga = new GameObject("backgroundContainerSaga");
		main.village = new GameObject("village");
		main.StoreBuilding = new GameObject("StoreBuilding");
		main.gameLogo = new GameObject("gameLogo");
		main.iphoneXObjects = new GameObject("iphoneXObjects");
		main.iphoneXObjects.SetActive(false);
		Engine.EndScene();

		// The main menu's settings buttons, shrunk to nothing until the gear opens them; the well's lock button on its lock.
		MainMenu mainMenu = menuManager.gameObject.GetComponentInChildren<MainMenu>(true);
		Button[] settings = { mainMenu.MusicButton, mainMenu.SoundButton, mainMenu.AboutButton, mainMenu.SupportButton, mainMenu.PolicyButton, mainMenu.LanguageButton };
		mainMenu.SettingsButtons = settings.Select(b => (RectTransform)b.transform).ToArray();
		Array.ForEach(mainMenu.SettingsButtons, rect => rect.localScale = Vector3.zero);
		mainMenu.MagicWellLockButton.transform.SetParent(mainMenu.magicWellLock);
		StoreMenu store = menuManager.gameObject.GetComponentInChildren<StoreMenu>(true);
		CloseErrorPopUp(store.ConnectionErrorPopUp, store.ConnectionErrorCloseButton, store.ConnectionErrorOkButton);
		store.TransactionInProgress.gameObject.SetActive(false);
		store.AccessingStore.gameObject.SetActive(false);
		LimitedTimeOfferPopup offer = menuManager.gameObject.GetComponentInChildren<LimitedTimeOfferPopup>(true);
		CloseErrorPopUp(offer.ConnectionErrorPopUp, offer.ConnectionErrorCloseButton, offer.ConnectionErrorOkButton);
		LanguagePopUp language = menuManager.gameObject.GetComponentInChildren<LanguagePopUp>(true);
		language.languageList = I2.Loc.LocalizationManager.GetAllLanguages().ToArray();
		foreach (string name in language.languageList) {
			new GameObject(name).transform.SetParent(language.scrollSnap._container);
		}
		return main;
	}

	// A spell row: its tooltip button opens the tooltip, whose first child holds the buy and the watch-a-video buttons.
	static void AddPowerUpRow(PowerUpManager manager, int id, string name)
	{
		OptimizedPowerUpRow row = AddChild(manager.transform, name).AddComponent<OptimizedPowerUpRow>();
		row.powerUpIdInt = id;
		row.powerUp = name;
		GameObject toolTip = AddChild(AddChild(row.transform, "toolTipContainer").transform, "toolTip");
		toolTip.SetActive(false);
		SetField(row, "toolTipContainer", toolTip.transform.parent);
		row.buy = AddChild(toolTip.transform, "buy").AddComponent<Button>();
		row.WatchRewardedButton = AddChild(toolTip.transform, "WatchRewardedButton").AddComponent<Button>();
	}

	// The HUD's hero panel: a button for the volley's frontline and one for its backside hero, hidden until a hero of
	// that type is unlocked, each with the hero's power; and the popup that tells what a hero does, closed.
	static void AddHeroPanel(Transform hud)
	{
		HeroManager heroes = AddChild(hud, "HeroManager").AddComponent<HeroManager>();
		foreach (string side in new[] { "frontline", "backside" }) {
			GameObject button = AddChild(heroes.transform, side + "Button");
			button.SetActive(false);
			SetField(heroes, side + "Button", button.AddComponent<Button>());
			string power = "power" + char.ToUpper(side[0]) + side.Substring(1);
			GameObject powerLabel = AddChild(button.transform, power);
			SetField(heroes, power, powerLabel);
			SetField(heroes, side + "Power", AddChild(powerLabel.transform, side + "Power").AddComponent<TextMeshProUGUI>());
		}
		HeroInfoPopup popup = AddChild(hud, "HeroInfoPopup").AddComponent<HeroInfoPopup>();
		popup.container = AddChild(popup.transform, "container");
		popup.container.SetActive(false);
		popup.heroName = AddChild(popup.container.transform, "heroName").AddComponent<TextMeshProUGUI>();
		popup.heroInfo = AddChild(popup.container.transform, "heroInfo").AddComponent<TextMeshProUGUI>();
		popup.closeButton = AddChild(popup.container.transform, "closeButton").AddComponent<Button>();
	}

	// A connection error popup starts closed, with its buttons inside it.
	static void CloseErrorPopUp(GameObject popUp, params Button[] buttons)
	{
		popUp.SetActive(false);
		foreach (Button button in buttons) {
			button.transform.SetParent(popUp.transform);
		}
	}

	static GameObject AddChild(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		return go;
	}

	static void AddWall(string name, Vector2 position, Vector2 size)
	{
		GameObject wall = new GameObject(name);
		wall.layer = LayerMask.NameToLayer("Wall");
		wall.transform.position = position;
		wall.AddComponent<BoxCollider2D>().size = size;
	}

	static void SetField(object target, string name, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (field != null) {
				field.SetValue(target, value);
				return;
			}
		}
	}
}
