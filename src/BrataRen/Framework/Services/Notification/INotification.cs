/*
 * Notification service contract whose only member is Init.
 */
using BrataRen.Framework.Services;

public interface INotification : IService
{
	void Init();
}
