using UnityEngine;

public class MathUtils
{
	public static float distanceBetweenTwoPoints(Vector3 distanceOne, Vector3 distanceTwo)
	{
		// The points are converted to Vector2, so z is ignored.
		return Mathf.Abs(Vector2.Distance(distanceOne, distanceTwo));
	}

	public static float distanceBetween(float distanceOne, float distanceTwo)
	{
		return Mathf.Abs(distanceOne - distanceTwo);
	}

	public MathUtils()
	{
	}
}
