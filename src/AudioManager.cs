/// <summary>
/// Sound settings. Sound effects scale their volume by effectsVolume (0 to 1).
/// </summary>
public class AudioManager
{
	public static float effectsVolume = 1f;
}
