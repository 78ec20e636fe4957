/// <summary>
/// Reports whether Pac-Man can eat ghosts: true unless its state is DYING or END.
/// </summary>
public class PacMan
{
	public PacManStatesManager statesManager = new PacManStatesManager();

	public bool CanEatGhosts()
	{
		return statesManager.GetCurrentStateType() != PacManStatesManager.EStateTypes.DYING &&
			statesManager.GetCurrentStateType() != PacManStatesManager.EStateTypes.END;
	}
}
