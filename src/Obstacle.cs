/*
 * Tags a scene object with a Part value and an associated target object.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public enum Part
	{
		None = 0,
		Head = 1,
		Body = 2,
		PolePoint = 3,
	}

	public GameObject target;

	public Part part;
}
