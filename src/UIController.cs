/*
 * Static helpers that send button-visibility updates to the current PhoneSC instance.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public static PhoneSC getUI()
    {
        return PhoneSC.get();
    }

    public static void updateVisibilityForBaseButtons(bool buildBase, bool enterBase)
    {
        UIController.getUI().updateBaseBuildButton(buildBase, enterBase);
    }

    public static void updateVisibilityForTeleport(bool teleportBase)
    {
        // Passing false twice hides the build and enter base buttons before the teleport button is
        // set.
        UIController.getUI().updateBaseBuildButton(false, false);
        UIController.getUI().updateTeleportButton(teleportBase);
    }
}
