// The start: stands in for the engine's player. It builds the main scene, runs it frame by frame, and takes typed
// lines for the screen and the finger: tap <path>, drag <x1> <y1> <x2> <y2>, back, frames <n>, menu, quit.
using System;
using System.Globalization;
using MenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const int FramesPerAction = 180;

	public static void Main(string[] args)
	{
		Main main = MainScene.Build();
		Engine.Step(FramesPerAction);
		PrintMenu(main.menuManager);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			switch (words[0]) {
			case "tap":
				Tap(words.Length > 1 ? words[1] : "");
				Engine.Step(FramesPerAction);
				break;
			case "drag":
				float[] p = new float[4];
				for (int i = 0; i < 4; i++) {
					p[i] = float.Parse(words[i + 1], CultureInfo.InvariantCulture);
				}
				Drag(new Vector2(p[0], p[1]), new Vector2(p[2], p[3]));
				Engine.Step(FramesPerAction);
				break;
			case "back":
				Engine.PressKey(KeyCode.Escape);
				Engine.Step(FramesPerAction);
				break;
			case "frames":
				Engine.Step(int.Parse(words[1]));
				break;
			case "menu":
				PrintMenu(main.menuManager);
				break;
			case "quit":
				Quit();
				return;
			default:
				Console.WriteLine("commands: tap <path>, drag <x1> <y1> <x2> <y2>, back, frames <n>, menu, quit");
				break;
			}
		}
		Quit();
	}

	// A player closing the app sends it to the background first.
	static void Quit()
	{
		Engine.SendApplicationPause(true);
		PlayerPrefs.Save();
	}

	public static bool Tap(string path)
	{
		GameObject go = GameObject.Find(path);
		Button button = go != null ? go.GetComponent<Button>() : null;
		if (button == null || !Reachable(button)) {
			Console.WriteLine("nothing to tap at " + path);
			return false;
		}
		// What is no menu's, such as a tutorial's panel, stays tappable.
		Menu menu = button.GetComponentInParent<Menu>();
		if (menu != null && Covered(menu)) {
			return false;
		}
		Engine.Click(button);
		return true;
	}

	// A finger on a menu that another menu covers lands on the covering one.
	static bool Covered(Menu menu)
	{
		Menu active = global::Main.GetInstance().menuManager.activeMenu;
		if (menu == active) {
			return false;
		}
		Console.WriteLine("the finger lands on " + active.name);
		return true;
	}

	public static void Drag(Vector2 from, Vector2 to)
	{
		// A finger on a screen that covers the field lands on that screen, not in the match.
		if (Covered(global::Main.GetInstance().menuManager.gameObject.GetComponentInChildren<InGameMenu>(true))) {
			return;
		}
		// The finger goes down, moves over a quarter of a second and is lifted.
		Lean.LeanTouch.SimulateFingerDown(from);
		for (int i = 1; i <= 15; i++) {
			Engine.Step();
			Lean.LeanTouch.SimulateFingerMove(new Vector2(from.x + (to.x - from.x) * i / 15f, from.y + (to.y - from.y) * i / 15f));
		}
		Engine.Step();
		Lean.LeanTouch.SimulateFingerUp(to);
	}

	public static void PrintMenu(MenuManager menuManager)
	{
		Menu menu = menuManager.activeMenu;
		Console.WriteLine("menu: " + (menu != null ? menu.name : "none"));
		if (menu == null) {
			return;
		}
		foreach (var value in BrataRen.DataBinding.Core.ContextManager.Inst["ui"].values) {
			Console.WriteLine("  ui " + value.Key + " = " + value.Value);
		}
		PrintScreen(menu.gameObject);
		// What shows over the menus, such as a tutorial's panel.
		foreach (Transform child in menuManager.transform) {
			if (child.gameObject.activeSelf && child.GetComponent<Menu>() == null) {
				PrintScreen(child.gameObject);
			}
		}
		// The playfield of a match: each view where it stands, with its texts (an enemy's health).
		GameObject views = GameObject.Find("Game Views");
		if (views != null) {
			foreach (Transform view in views.transform) {
				if (!view.gameObject.activeSelf) continue;
				string texts = "";
				foreach (TMP_Text text in view.GetComponentsInChildren<TMP_Text>()) {
					if (!string.IsNullOrEmpty(text.text)) texts += " " + text.name + "=" + text.text;
				}
				Vector3 p = view.position;
				Console.WriteLine("  field " + view.name + " at (" + p.x.ToString("0.#", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.#", CultureInfo.InvariantCulture) + ")" + texts);
			}
		}
	}

	static void PrintScreen(GameObject screen)
	{
		foreach (Text text in screen.GetComponentsInChildren<Text>()) {
			if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("  " + PathOf(text.transform) + ": " + text.text);
		}
		foreach (TMP_Text text in screen.GetComponentsInChildren<TMP_Text>()) {
			if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("  " + PathOf(text.transform) + ": " + text.text);
		}
		foreach (Button button in screen.GetComponentsInChildren<Button>()) {
			if (Reachable(button)) Console.WriteLine("  [" + PathOf(button.transform) + "]");
		}
	}

	// A button the finger can hit: enabled, interactable and not shrunk to nothing, itself or a parent.
	static bool Reachable(Button button)
	{
		for (Transform t = button.transform; t != null; t = t.parent) {
			if (t.localScale.x == 0f || t.localScale.y == 0f) return false;
		}
		return button.enabled && button.interactable;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
