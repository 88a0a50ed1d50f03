//false for one click after the kion exchange panel closes, so that its closing click presses nothing else
public class buttonData
{
	public static bool buttons_active = true;
}
