/*
 * Distance helpers; distanceBetweenTwoPoints ignores z, since its Vector3 arguments convert to
 * Vector2 before measuring.
 */
using UnityEngine;

public class MathUtils
{
	public static float distanceBetweenTwoPoints(Vector3 pointOne, Vector3 pointTwo)
	{
		return Mathf.Abs(Vector2.Distance(pointOne, pointTwo));
	}

	public static float distanceBetween(float distanceOne, float distanceTwo)
	{
		return Mathf.Abs(distanceOne - distanceTwo);
	}
}
