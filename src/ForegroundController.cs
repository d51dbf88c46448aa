/*
 * Builds the parallax foreground for the current world. The world part picks the IceTop or
 * IceBottom prefab under Resources/Foregrounds, which is instantiated, placed under the given
 * parent at the origin, and bound to the moving object and camera before InitializeParallax runs.
 * A missing input or resource is logged and gives null.
 */
using UnityEngine;

public static class ForegroundController  {

    public static EZParallax loadForegroundFor(Transform parent, GameObject movableObject, GameObject camera)
    {
        if (movableObject == null || camera == null)
        {
            TORVOROBaseAbstract.e("Loading foreground - camera or movable object are null");
            return null;
        }

        // which index?
        string foregroundPath = "Ice"; // default

        // Any worldPart other than 0 picks the Bottom variant, e.g. 0 gives "IceTop" and 3 gives
        // "IceBottom".
        int worldPart = PlayerController.world().worldPart;

        if (worldPart == 0) // top land
        {
            foregroundPath += "Top";
        }
        else // deeper lands
        {
            foregroundPath += "Bottom";
        }

        // load!
        EZParallax retParalax = loadResource("Foregrounds/" + foregroundPath);

        

        if (retParalax == null)
        {
            TORVOROBaseAbstract.e("Resource foreground doesn't have exparalax object as top...");
            return null;
        }

        retParalax.transform.SetParent(parent);
        retParalax.transform.localScale = new Vector3(1f, 1f, 1f);
        retParalax.transform.position = new Vector3(0f, 0f, 0f);
        retParalax.name = "Foreground";
        retParalax.AssignPlayer(movableObject, false);
        retParalax.AssignCamera(camera, false);
        retParalax.InitializeParallax();

        return retParalax;
    }

    private static EZParallax loadResource(string resource)
    {
        Object prefab = Resources.Load(resource, typeof(GameObject));
        if (prefab == null)
        {
            TORVOROBaseAbstract.e("Resource foreground doesn't exist: " + resource);
            return null;
        }

        GameObject go = MonoBehaviour.Instantiate(prefab) as GameObject;

        if (go == null)
        {
            TORVOROBaseAbstract.e("Resource foreground doesn't exist: " + resource);
            return null;
        }

        // Gives null when the prefab root has no EZParallax, which the caller logs with its own
        // message.
        return go.GetComponent<EZParallax>();
    }
}
