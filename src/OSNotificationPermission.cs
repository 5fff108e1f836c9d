/// <summary>
/// Notification permission state; NotDetermined is zero, so it is the enum's default value.
/// </summary>
public enum OSNotificationPermission
{
	NotDetermined = 0,
	Denied = 1,
	Authorized = 2
}
