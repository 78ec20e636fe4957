/// <summary>
/// Keeps one static instance whose single Logics, made once, is shared by every caller of
/// GetLogics.
/// </summary>
public class LogicsManager
{
	private static LogicsManager m_pInstance = new LogicsManager();

	private Logics m_pLogics = new Logics();

	public static LogicsManager Instance
	{
		get { return m_pInstance; }
	}

	public Logics GetLogics()
	{
		return m_pLogics;
	}
}
