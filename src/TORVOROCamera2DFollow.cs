using UnityEngine;

/// <summary>
/// Keeps the camera on the player in x and y, catching up smoothly; the camera keeps its own z.
/// </summary>
public class TORVOROCamera2DFollow : MonoBehaviour
{
    public float followSpeed = 5f;
    private Transform target;

    private bool findTarget()
    {
        if (target == null)
        {
            Player player = InGameController.getPlayer();
            target = player != null ? player.transform : null;
        }
        return target != null;
    }

    private Vector3 targetPosition()
    {
        return new Vector3(target.position.x, target.position.y, transform.position.z);
    }

    /// <summary>
    /// Snaps to the player at once, e.g. after a teleport.
    /// </summary>
    public void showPlayerPosRightNow()
    {
        if (findTarget())
        {
            transform.position = targetPosition();
        }
    }

    void LateUpdate()
    {
        if (findTarget())
        {
            transform.position = Vector3.Lerp(transform.position, targetPosition(), followSpeed * Time.deltaTime);
        }
    }
}
