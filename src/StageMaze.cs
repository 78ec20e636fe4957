/// <summary>
/// Starts with no tiles, so every cell id is out of range.
/// </summary>
public class StageMaze
{
	//los tiles del maze por cell id
	public StageMazeTile[] m_arrStageMazeTiles = new StageMazeTile[0];
}
