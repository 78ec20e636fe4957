//el estado del juego
public class Logics
{
	/// <summary>
	/// Each part starts as a fresh instance; Scene replaces all four before every test.
	/// </summary>
	public StageMaze pStageMaze = new StageMaze();
	public PacMan pPacman = new PacMan();
	public GhostsManager pGhostsManager = new GhostsManager();
	public LevelManager pLevelManager = new LevelManager();
}
