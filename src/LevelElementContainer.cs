/*
 * Keeps one LevelElement parented under this object. Assigning a new element swaps it in and
 * detaches the old one to the scene root.
 */
using UnityEngine;

public class LevelElementContainer : MonoBehaviour
{
	private LevelElement element;
	public LevelElement Element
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
