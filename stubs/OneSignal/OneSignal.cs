// Stands in for the OneSignal push-notification SDK, which is not here: only the two types that
// OneSignalPlatform names.
public class OneSignal
{
	public enum LOG_LEVEL
	{
	}

	public delegate void NotificationReceived (string jsonString);
}
