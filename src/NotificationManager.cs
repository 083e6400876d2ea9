/// <summary>
/// Holds the push-notification registration id sent with sign-up on Android and iOS. No push
/// service registers here, so it stays empty.
/// </summary>
public class NotificationManager : Singleton<NotificationManager>
{
	public string notificationRegId = string.Empty;
}
