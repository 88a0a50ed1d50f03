//the values of SettingsManager.iControlsScheme
public class ControlSchemes
{
	public const int tilt = 0;
	public const int touch = 1;
	public const int slide = 2;
}
