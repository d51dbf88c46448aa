/*
 * Loads a digger prefab from Resources into this UI object as a display-only model. Gameplay
 * components are removed, the hierarchy is moved to the UI layer and sorting layer, and a
 * PlayerForUI component is attached to drive its skeleton, so clicks can trigger its animation.
 */
using UnityEngine;
using Spine.Unity;

public class ClicablePlayerScript : MonoBehaviour
{
    private GameObject playerForUI;
    private PlayerForUI playerAnimator;
    private int prevPlayerID = -1;

    public void loadPlayer(int playerID = 0)
    {
        // Asking for the id already shown does nothing. prevPlayerID starts at -1, so the first
        // call always loads.
        if(prevPlayerID == playerID)
        {
            return;
        }
        
        if(playerForUI != null)
        {
            Destroy(playerForUI.gameObject);
            playerForUI = null;
        }
        // The id is recorded before loading, so a failed load is not retried by calling again with
        // the same id.
        prevPlayerID = playerID;
        try
        {
            // Prefabs are looked up at Players/digger_ followed by the id, for example
            // Players/digger_2.
            playerForUI = Instantiate(Resources.Load("Players/digger_" + playerID, typeof(GameObject))) as GameObject;
            if(playerForUI == null)
            {
                return;
            }
            playerForUI.name = "ActiveDigger";
            this.MoveToLayer(playerForUI.transform, LayerMask.NameToLayer("UI"));
            Destroy(playerForUI.GetComponent<PlayerCheckCollision>());
            Destroy(playerForUI.GetComponent<PlayerActionChecker>());
            Destroy(playerForUI.GetComponent<DiggerMove>());
            playerForUI.transform.SetParent(this.gameObject.transform);
            playerForUI.transform.localScale = new Vector3(160f, 160f, 1f);
            playerForUI.transform.localPosition = new Vector3(37f, -30f, 0f);

            // A missing child named digger throws here and lands in the catch, which clears both
            // fields and logs the id.
            GameObject playerSkeleton = playerForUI.transform.Find("digger").gameObject;
            Destroy(playerSkeleton.GetComponent<Animator>());
            Destroy(playerSkeleton.GetComponent<DiggerAnimations>());

            playerAnimator = playerForUI.AddComponent<PlayerForUI>();
            playerAnimator.createPlayer(playerSkeleton.GetComponent<SkeletonAnimation>());

        }
        catch
        {
            playerForUI = null;
            playerAnimator = null;
             TORVOROBaseAbstract.e("ClicablePlayerScript - Player doesn't exist! - " + playerID);
        }
    }

    /// <summary>
    /// Recursively puts root and every descendant on layer, and puts each MeshRenderer on the UI
    /// sorting layer at order 5.
    /// </summary>
    void MoveToLayer(Transform root, int layer)
    {
        MeshRenderer rend = root.gameObject.GetComponent<MeshRenderer>();
        if (rend != null)
        {
            rend.sortingOrder = 5;
            rend.sortingLayerName = "UI";
        }
        root.gameObject.layer = layer;
        foreach (Transform child in root)
        {
            MoveToLayer(child, layer);
        }
    }

    public void onClickedPlayer()
    {
        // Clicks are ignored until a model has loaded.
        if(playerAnimator == null || playerForUI == null)
        {
            //player doesn't exist!
            return;
        }
        playerAnimator.onClicked();
    }
}
