using UnityEngine;

public class TutorialSmallSceneScript : MonoBehaviour {

	public TutorialAnimatorScript[] animTable;
	// Use this for initialization
	void Start () {
        restartAnimations();
    }

	/// <summary>
	/// Restarts the animations.
	/// </summary>
	public void restartAnimations() {
        //should be ok
        if(animTable == null) {
            return;
        }

        // Restarts every listed animator; a null entry in the array would throw.
        for (int i = 0; i < animTable.Length; i++) {
            animTable[i].restartTweens();
        }
    }
}
