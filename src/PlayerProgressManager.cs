public static class PlayerProgressManager
{
	/// <summary>
	/// Static, so it stays between tests; Scene resets both fields.
	/// </summary>
	public static bool bSoundIsOn = true;

	//empezando desde 0 - (-1 => ningun stage completado)
	public static int nClassicBiggestStageCompleted = -1;
}
