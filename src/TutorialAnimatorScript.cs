using UnityEngine;

public class TutorialAnimatorScript : MonoBehaviour {

    UITweener[] tweens;
	// Use this for initialization
	void Awake () {
        tweens = GetComponents<UITweener>();
    }

    /// <summary>
    /// Restarts the tweens.
    /// </summary>
    public void restartTweens() {

        //should be ok
        if(tweens == null) {
            return;
        }
        // Each tween rewinds to its start before playing forward, so a restart always plays from
        // the beginning.
        for(int i = 0 ; i < tweens.Length ; i++) {
            tweens[i].ResetToBeginning();
            tweens[i].PlayForward();
        }
    }
}
