/// <summary>
/// The touch buttons of the running player. UIJumpButton and UIStopButton set the flags;
/// PlayerMotor reads them and clears jumpButtonDown once it has read it, so a tap jumps once.
/// </summary>
public static class PlayerInput
{
	public static bool jumpButtonDown;
	public static bool jumpButtonHold;
	public static bool stopButtonDown;
	public static bool stopButtonHold;
	public static bool stopButtonRelease;
}
