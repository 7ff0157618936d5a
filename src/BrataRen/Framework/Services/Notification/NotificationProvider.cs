public class NotificationProvider : INotification
{
	// The code schedules no notification, so there is nothing to set up.
	public void Init()
	{
	}
}
