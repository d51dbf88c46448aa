// Stand-in for EZParallax (asset-store parallax scroller, not rebuilt): keeps the player and camera it is
// given and checks both are there when initialized; the layers are not scrolled (purely visual).
using UnityEngine;

public class EZParallax : MonoBehaviour
{
    private GameObject playerObject;
    private GameObject cameraObject;

    public void AssignPlayer(GameObject playerObj, bool isPrefab)
    {
        playerObject = playerObj;
    }

    public void AssignCamera(GameObject cam, bool isPrefab)
    {
        cameraObject = cam;
    }

    public void InitializeParallax()
    {
        if (playerObject == null || cameraObject == null)
        {
            Debug.LogError("EZParallax: player and camera must be assigned before InitializeParallax");
        }
    }
}
