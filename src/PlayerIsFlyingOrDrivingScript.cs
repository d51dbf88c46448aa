/*
 * Tracks whether the player is touching a trigger tagged "field". Staying in such a trigger sets
 * the flag, and leaving any trigger clears it.
 */
using UnityEngine;
public class PlayerIsFlyingOrDrivingScript : MonoBehaviour
{
	private bool isDriving = false;
    private int fieldTag = "field".GetHashCode();

    void OnTriggerStay2D(Collider2D col)
	{
		// The tag is compared through its string hash, computed once in fieldTag.
		if (col.tag.GetHashCode () != fieldTag) {
			return;
		}
		isDriving = true;
	}

	/// <summary>
	/// Any trigger exit clears the flag, whatever its tag.
	/// </summary>
	void OnTriggerExit2D(Collider2D col)
	{
		isDriving = false;
	}

	public bool getIsDriving()
	{
		return isDriving;
	}

	public void setIsDriving(bool isDrivingNew)
	{
		isDriving = isDrivingNew;
	}
}
