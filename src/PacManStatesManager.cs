/// <summary>
/// Holds the current state, starting as PLAYING; the getter returns the public field.
/// </summary>
public class PacManStatesManager
{
	public enum EStateTypes
	{
		PLAYING,
		DYING,
		END,
	}

	public EStateTypes m_eCurrentStateType = EStateTypes.PLAYING;

	public EStateTypes GetCurrentStateType()
	{
		return m_eCurrentStateType;
	}
}
