/*
 * Keeps a chain of menus linked by presentingMenu and presentedMenu, with activeMenu at the top.
 * Awake registers every child Menu, including inactive ones, and presents the root. PresentMenu
 * pushes a menu and runs the transition one frame later through Present. Pop links back to the
 * presenting menu and runs the hooks at once, without Present.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MenuSystem
{
	public class MenuManager : MonoBehaviour, IMenuManager
	{
		[SerializeField]
		private Menu _rootMenu;

		Dictionary<MenuType, Menu> _menus = new Dictionary<MenuType, Menu>();

		public Menu rootMenu
		{
			get
			{
				return _rootMenu;
			}
			private set
			{
				_rootMenu = value;
			}
		}

		public Menu activeMenu
		{
			get;
			private set;
		}

		public bool isPresenting
		{
			get;
			private set;
		}

		public void Pop()
		{
			// The root has no presenting menu, so popping it does nothing.
			if (activeMenu.presentingMenu == null) {
				return;
			}

			Menu requestedMenu = activeMenu.presentingMenu;
			// The links are cleared before ToggleMenus, so the returning menu sees presentedMenu
			// as null in OnMenuWillAppear.
			requestedMenu.presentedMenu = null;
			activeMenu.presentingMenu = null;

			Menu presentingMenu = activeMenu;
			activeMenu = requestedMenu;
			ToggleMenus(presentingMenu, requestedMenu, true, null);
		}

		public void PopToRoot()
		{
		}

		public Menu PresentMenu(MenuType type)
		{
			// The indexer throws for a type that was never registered.
			Menu requestedMenu = _menus[type];
			Menu presentingMenu = activeMenu;
			if (requestedMenu == null) {
				return null;
			}
			// Presenting the menu that is already active does nothing and returns null.
			if (requestedMenu == activeMenu) {
				return null;
			}

			if (presentingMenu != null) {
				presentingMenu.presentedMenu = requestedMenu;
			}
			requestedMenu.presentingMenu = activeMenu;
			activeMenu = requestedMenu;

			isPresenting = true;

			// activeMenu changes at once, but the hooks run one frame later. isPresenting makes
			// back presses fail until Present reports completion.
			StartCoroutine(PerformAfterFrame(1, ()=> {
				ToggleMenus(presentingMenu, requestedMenu, false, ()=> {
					isPresenting = false;
				});
			}));

			return requestedMenu;
		}

		public bool HandleBackButton()
		{
			if (isPresenting) {
				return false;
			}

			return activeMenu.HandleBackButton();
		}

		void InitMenus()
		{
			IList<Menu> menus = GetAllMenus();
			foreach (Menu menu in menus) {
				menu.Init(this);
				_menus.Add(menu.type, menu);
			}
		}

		// Use this for initialization
		void Awake()
		{
			InitMenus();
			PresentMenu(rootMenu.type);
		}

		IList<Menu> GetAllMenus()
		{
			// Passing true includes inactive children, so hidden menus are registered too.
			return GetComponentsInChildren<Menu>(true);
		}

		void ToggleMenus(Menu presentingMenu, Menu requestedMenu, bool isPop, Action completion)
		{
			if (presentingMenu != null) {
				presentingMenu.OnMenuWillDisappear();
			}
			requestedMenu.OnMenuWillAppear();

			Action presentAction = ()=> {
				if (presentingMenu != null) {
					presentingMenu.OnMenuDidDisappear();
				}
				requestedMenu.OnMenuDidAppear();
			};

			// A pop skips Present, so the Did hooks fire right after the Will hooks.
			if (isPop) {
				presentAction();
			} else {
				requestedMenu.Present(()=> {
					presentAction();
					if (completion != null) {
						completion();
					}
				});
			}
		}

		IEnumerator PerformAfterFrame(int count, Action work)
		{
			for (int i = 0; i < count; i++) {
				yield return null;
			}

			work();
		}
	}
}
