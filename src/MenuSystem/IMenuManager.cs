/*
 * Declares menu navigation: a root and an active menu, Pop, and PresentMenu by type.
 */
namespace MenuSystem
{
	public interface IMenuManager
	{
		Menu rootMenu { get; }

		Menu activeMenu { get; }

		void Pop();

		Menu PresentMenu(MenuType type);
	}
}
