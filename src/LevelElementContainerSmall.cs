/*
 * Does the same for a LevelElementSmall. A new assignment parents it here and unparents the
 * previous one; assigning null only detaches.
 */
using UnityEngine;

public class LevelElementContainerSmall : MonoBehaviour
{
	private LevelElementSmall element;
	public LevelElementSmall Element
	{
		get
		{
			return element;
		}
		set
		{
			if (element == value)
			{
				return;
			}
			if (element != null)
			{
				element.gameObject.transform.SetParent(null);
			}
			element = value;
			if (element != null)
			{
				element.gameObject.transform.SetParent(transform);
			}
		}
	}
}
