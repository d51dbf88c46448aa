/*
 * Shows the boss life bar while BossCageController reports boss mode and hides it otherwise.
 * updateBossLife is the entry point, and the isBossLifeVisible flag lets the panel animation play
 * only on the first show after a hide.
 */
using UnityEngine;

public class BossLifeScript : MonoBehaviour
{
    public UIProgressBar lifeBar;
    public Animator uiAnimator;
    private bool isBossLifeVisible = false;

    private void Awake()
    {
        uiAnimator.enabled = true;
        hideBossLife();
    }

    public void showBossLife()
    {
        if (isBossLifeVisible)
        {
            return;
        }
        isBossLifeVisible = true;
        lifeBar.value = 1f;
        uiAnimator.enabled = true;
        uiAnimator.Play("ShowBossLifePanelAnim", 0, 0f);
    }

    public void hideBossLife()
    {
        isBossLifeVisible = false;
        gameObject.SetActive(false);
    }

    public void updateBossLife()
    {
        if (BossCageController.isBossMode())
        {
            showBossLife();
            // Overwrites the full value that showBossLife just set with the boss's current life.
            lifeBar.value = BossCageController.getBossController().getCurrentBossLifeValue();
        }
        else
        {
            hideBossLife();
        }
    }
}
