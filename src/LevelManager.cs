/// <summary>
/// Plain state for blue time and pellet counts; IsBlueTimeOn just returns the flag.
/// </summary>
public class LevelManager
{
	public bool m_bBlueTimeOn = false;
	public int totalNumOfPelletsToEat = 0;
	public int crtNumOfPelletsEaten = 0;

	public bool IsBlueTimeOn()
	{
		return m_bBlueTimeOn;
	}
}
