/*
 * Drives a MenuManager in a small scene and checks the order of appearance callbacks each menu
 * receives. The scene holds two RecordingMenu children: a main menu set as the root, and a store
 * menu. BuildScene resets the engine and builds the scene between BeginScene and EndScene. Each
 * test then advances with Engine.Step and reads the recorded call lists. A presentation waits for
 * the next step, while Pop and the back button act at once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MenuSystem;
using UnityEngine;
using Xunit;

public class MenuManagerTests
{
	/// <summary>
	/// Records each lifecycle callback by name before passing it on to Menu. Present skips the base
	/// and calls onComplete at once, so a presentation finishes within the step that starts it.
	/// That is why "present" always sits between "willAppear" and "didAppear".
	/// </summary>
	public class RecordingMenu : Menu
	{
		public List<string> calls = new List<string>();

		internal override void OnMenuWillAppear() { calls.Add("willAppear"); base.OnMenuWillAppear(); }
		internal override void OnMenuDidAppear() { calls.Add("didAppear"); base.OnMenuDidAppear(); }
		internal override void OnMenuWillDisappear() { calls.Add("willDisappear"); base.OnMenuWillDisappear(); }
		internal override void OnMenuDidDisappear() { calls.Add("didDisappear"); base.OnMenuDidDisappear(); }
		internal override void Present(Action onComplete) { calls.Add("present"); onComplete(); }
	}

	/// <summary>
	/// GetField on a derived type does not return private fields declared on its base class, so the
	/// lookup goes through BaseType, the Menu class. A wrong field name makes GetField return null,
	/// and SetValue then throws.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().BaseType.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	static MenuManager BuildScene(out RecordingMenu main, out RecordingMenu store)
	{
		Engine.Reset();
		Engine.BeginScene();
		MenuManager manager = new GameObject("MenuManager").AddComponent<MenuManager>();
		main = AddMenu(manager, "MainMenu", MenuType.Main);
		store = AddMenu(manager, "StoreMenu", MenuType.Store);
		// _rootMenu is set before EndScene, so it is already in place when the scene closes. The
		// first test shows main as the active menu as soon as BuildScene returns.
		manager.GetType().GetField("_rootMenu", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, main);
		Engine.EndScene();
		return manager;
	}

	static RecordingMenu AddMenu(MenuManager manager, string name, MenuType type)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(manager.transform);
		RecordingMenu menu = go.AddComponent<RecordingMenu>();
		Set(menu, "_type", type);
		return menu;
	}

	[Fact]
	public void RootIsPresentedOneFrameAfterAwake()
	{
		MenuManager manager = BuildScene(out RecordingMenu main, out RecordingMenu store);

		Assert.Same(main, manager.activeMenu);
		Assert.True(manager.isPresenting);
		Assert.Empty(main.calls);

		// One step runs the root's whole appearance, because RecordingMenu.Present completes
		// synchronously.
		Engine.Step();

		Assert.Equal(new[] { "willAppear", "present", "didAppear" }, main.calls);
		Assert.False(manager.isPresenting);
		Assert.Empty(store.calls);
	}

	[Fact]
	public void PresentingHidesThePresenterAndPopReturnsToIt()
	{
		MenuManager manager = BuildScene(out RecordingMenu main, out RecordingMenu store);
		Engine.Step();
		main.calls.Clear();

		// PresentMenu returns its target at once but holds back the transition: nothing is
		// recorded on either menu until the next step.
		Assert.Same(store, manager.PresentMenu(MenuType.Store));
		Assert.Empty(store.calls);
		Engine.Step();

		Assert.Equal(new[] { "willDisappear", "didDisappear" }, main.calls);
		Assert.Equal(new[] { "willAppear", "present", "didAppear" }, store.calls);
		Assert.Same(main, store.presentingMenu);
		Assert.False(main.gameObject.activeSelf);

		main.calls.Clear();
		store.calls.Clear();
		// Pop needs no step. The presenter is reactivated and gets only willAppear and didAppear,
		// with no second Present, while the store is deactivated and loses its presentingMenu.
		manager.Pop();

		Assert.Same(main, manager.activeMenu);
		Assert.Equal(new[] { "willAppear", "didAppear" }, main.calls);
		Assert.Equal(new[] { "willDisappear", "didDisappear" }, store.calls);
		Assert.True(main.gameObject.activeSelf);
		Assert.False(store.gameObject.activeSelf);
		Assert.Null(store.presentingMenu);
	}

	[Fact]
	public void BackButtonPopsOnlyASettledMenuAboveTheRoot()
	{
		MenuManager manager = BuildScene(out RecordingMenu main, out RecordingMenu store);
		// The back button is refused while the root is still presenting, on the settled root, and
		// while a presentation is pending. Only a settled store above the root is popped, which
		// returns to main.
		Assert.False(manager.HandleBackButton());
		Engine.Step();

		Assert.False(manager.HandleBackButton());
		Assert.Same(main, manager.activeMenu);

		manager.PresentMenu(MenuType.Store);
		Assert.False(manager.HandleBackButton());
		Engine.Step();

		Assert.True(manager.HandleBackButton());
		Assert.Same(main, manager.activeMenu);
	}
}
