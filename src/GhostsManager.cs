/// <summary>
/// Counts dead ghosts; IsAnyGhostDead is true once that count exceeds zero.
/// </summary>
public class GhostsManager
{
	public int m_nNumDeadGhosts = 0;

	public bool IsAnyGhostDead()
	{
		return m_nNumDeadGhosts > 0;
	}
}
