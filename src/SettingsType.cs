// The settings panel's switches.
public enum SettingsType
{
	SFX,
	MUSIC,
	ADS_ENABLED,
	NOTIFICATIONS_ENABLED
}
