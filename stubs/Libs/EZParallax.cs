// Stand-in for EZParallax (asset-store parallax scroller, not rebuilt): keeps the player and camera it is
// given and whether it was initialized; the layers are not scrolled (purely visual).
using UnityEngine;

public class EZParallax : MonoBehaviour
{
    private GameObject playerObject;
    private GameObject cameraObject;
    private bool initialized;

    public GameObject player
    {
        get { return playerObject; }
    }

    public GameObject parallaxCamera
    {
        get { return cameraObject; }
    }

    public bool isInitialized
    {
        get { return initialized; }
    }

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
        initialized = playerObject != null && cameraObject != null;
        if (!initialized)
        {
            Debug.LogError("EZParallax: player and camera must be assigned before InitializeParallax");
        }
    }
}
