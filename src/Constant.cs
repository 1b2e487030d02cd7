/// <summary>
/// Values shared by the scripts: the running score, the pause flags and the preference keys.
/// </summary>
public class Constant {

	public static int score;
	public static bool gameInPauseState;
	public static bool isPausedVar;
	public static bool startHightlight;

	public const string NO_OF_TIMES_LEVEL_FAIL_SESSION_KEY = "NO_OF_TIMES_LEVEL_FAIL_SESSION";
	public const string NO_OF_TIMES_LEVEL_FAIL_KEY = "NO_OF_TIMES_LEVEL_FAIL";
}
