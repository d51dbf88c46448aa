using UnityEngine;

public class TutorialAnimatorScript : MonoBehaviour {

    UITweener[] twennAnim;
	// Use this for initialization
	void Awake () {
        twennAnim = GetComponents<UITweener>();
    }

    /// <summary>
    /// Restarts the tweens.
    /// </summary>
    public void restartTweens() {

        //should be ok
        if(twennAnim == null) {
            return;
        }
        // Each tween rewinds to its start before playing forward, so a restart always plays from
        // the beginning.
        for(int i = 0 ; i < twennAnim.Length ; i++) {
            twennAnim[i].ResetToBeginning();
            twennAnim[i].PlayForward();
        }
    }
}
