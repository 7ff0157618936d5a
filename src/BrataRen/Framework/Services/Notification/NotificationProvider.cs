// Stand-in for the local notifications plug-in: the code schedules no notification, so there is nothing to set up.
public class NotificationProvider : INotification
{
	public void Init()
	{
	}
}
