//indices into MusicPlayer.soundEffects
public class SFXes
{
	public const int button_up = 18; //button release, next to 17, the button down
}
