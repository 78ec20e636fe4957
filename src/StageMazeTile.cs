/*
 * Lists the kinds of content on one maze tile; HasContentOfType reports whether a kind is in that
 * list.
 */
using System.Collections.Generic;

public class StageMazeTile
{
	public List<EInteractiveObjectType> m_listContentTypes = new List<EInteractiveObjectType>();

	public bool HasContentOfType(EInteractiveObjectType eInteractiveObjectType)
	{
		return m_listContentTypes.Contains(eInteractiveObjectType);
	}
}
