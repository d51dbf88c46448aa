/*
 * Runs the caged boss's fight, and setParentController must come first: it records the home point
 * and life and disables a boss already killed in this world. startBoss and restartBoss then switch
 * the fight on and off. While it fights, Update patrols, drops stones on a timer and hurts the
 * player on contact, with a cooldown between hits. Bombs reach it through hitByBomb, and at zero
 * life the kill is recorded in the world's boss data and saved, and the boss is deactivated.
 */
using System;
using UnityEngine;

/// <summary>
/// The boss in the cage ("Bosses/boss_world_&lt;world&gt;"). While the fight runs it patrols around
/// its start point, jumps every few seconds so stones fall over the digger, and hurts the digger
/// on contact. Bombs used in boss mode take its life; its death sets the Beat_Boss goal.
/// </summary>
public class BossController : MonoBehaviour
{
    private const float RUN_SPEED = 3f;
    private const float CONTACT_COOLDOWN = 1.5f;

    private BossCageController cage;
    private Vector3 homePos;
    private float maxLife = 100f;
    private float life = 100f;
    private bool isFighting = false;
    private bool isDead = false;
    private int runDirection = 1;
    private float timeToJump;
    private float contactCooldown = 0f;

    public void setParentController(BossCageController parent)
    {
        cage = parent;
        homePos = transform.position;
        // Life comes from the data table (default 100) and is at least 1, so the ratio in
        // getCurrentBossLifeValue never divides by zero.
        maxLife = Math.Max(1, TORVORO.data().getInt("boss_life", 100));
        life = maxLife;
        if (wasKilled())
        {
            setAsDead();
        }
    }

    private static bool wasKilled()
    {
        return PlayerController.world() != null && PlayerController.world().getBossData() != null &&
            PlayerController.world().getBossData().wasBossKilled;
    }

    public void startBoss()
    {
        if (isDead || wasKilled())
        {
            return;
        }
        isFighting = true;
        runDirection = 1;
        // The first jump comes two seconds into the fight; later ones use the interval from the
        // data table.
        timeToJump = 2f;
        contactCooldown = 0f;
        FactorySound.factory().playMamutRun();
    }

    /// <summary>
    /// The player left the cage: the boss goes back to the start with full life and the stones are
    /// cleared. A killed boss stays dead.
    /// </summary>
    public void restartBoss(Transform startPos)
    {
        isFighting = false;
        FactorySound.factory().stopMamutRun();
        if (startPos != null)
        {
            transform.position = startPos.position;
            homePos = startPos.position;
        }
        if (cage != null)
        {
            cage.restartFallingFields();
        }
        // The stones are cleared and the boss is moved even when it is dead; only a living boss
        // gets its life back.
        if (isDead || wasKilled())
        {
            return;
        }
        life = maxLife;
    }

    public float getCurrentBossLifeValue()
    {
        // Clamped to 0..1; for example, a life of 30 out of a maxLife of 120 gives 0.25.
        return Math.Max(0f, Math.Min(1f, life / maxLife));
    }

    /// <summary>
    /// A bomb hurts the boss only within 5 fields of it.
    /// </summary>
    public void hitByBomb(float damage, Vector3 bombPosition)
    {
        if (!isFighting || isDead)
        {
            return;
        }
        // Five field widths in world units; with a field width of 0.5, a bomb must land within 2.5
        // units.
        float range = 5f * GC.worldBoxSize.x;
        if (Mathf.Abs(Vector2.Distance(transform.position, bombPosition)) > range)
        {
            return;
        }
        life -= damage;
        if (life > 0)
        {
            FactorySound.factory().playMamutHit();
            FactorySound.factory().playMamutRun();
            return;
        }
        life = 0;
        killBoss();
    }

    private void killBoss()
    {
        isFighting = false;
        FactorySound.factory().playMamutDead();
        // The kill is flagged in the world's boss data before the save, so later wasKilled checks
        // see the boss as dead.
        PlayerController.world().getBossData().wasBossKilled = true;
        PlayerController.get().callUpdateBeatBossGoal(true);
        GC.get().unlockAchievementsFor(GameCenter.killedMamutBoss);
        PlayerController.get().save(true);
        setAsDead();
    }

    private void setAsDead()
    {
        isDead = true;
        isFighting = false;
        life = 0;
        if (cage != null)
        {
            cage.restartFallingFields();
        }
        // Deactivating the object stops Update, which ends the patrols, jumps and contact hits.
        gameObject.SetActive(false);
    }

    void Update()
    {
        // A zero frame step, as when time is paused, leaves the boss still.
        if (!isFighting || isDead || Time.deltaTime <= 0)
        {
            return;
        }
        Player player = InGameController.getPlayer();
        if (player == null || player.isPlayerDead())
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        patrol(deltaTime);

        timeToJump -= deltaTime;
        if (timeToJump <= 0)
        {
            // The interval is read in milliseconds, so the default of 4000 gives a jump every 4
            // seconds.
            timeToJump = TORVORO.data().getInt("boss_jump_interval_ms", 4000) / 1000f;
            FactorySound.factory().playMamutJump();
            if (cage != null && cage.fallingStoneStartPos != null)
            {
                // The player's rounded horizontal offset from the drop line; a player at x 7.6
                // with the line at x 3 gives 5.
                int pX = (int)Math.Round(player.transform.position.x - cage.fallingStoneStartPos.position.x);
                cage.showRandomFallingFields(pX);
            }
            FactorySound.factory().playMamutRun();
        }

        contactCooldown -= deltaTime;
        Vector3 playerPos = player.transform.position;
        Vector3 bossPos = transform.position;
        // A hit needs the player within one field width sideways and 1.5 field heights up or down;
        // the cooldown then allows one hit per 1.5 seconds.
        if (contactCooldown <= 0 && Mathf.Abs(playerPos.x - bossPos.x) < GC.worldBoxSize.x && Mathf.Abs(playerPos.y - bossPos.y) < 1.5f * GC.worldBoxSize.y)
        {
            contactCooldown = CONTACT_COOLDOWN;
            player.takeHitDamage(TORVORO.data().getInt("damage_boss_hit", 25), PlayerTriggerTypes.DeathFallHit);
        }
    }

    private void patrol(float deltaTime)
    {
        // The boss runs at 3 units a second between home minus range and home plus range, turning
        // at each end; with home x at 10 and a range of 6 units it bounces between 4 and 16.
        float range = TORVORO.data().getInt("boss_run_range", 6) * GC.worldBoxSize.x;
        Vector3 pos = transform.position;
        pos.x += runDirection * RUN_SPEED * deltaTime;
        if (pos.x > homePos.x + range)
        {
            pos.x = homePos.x + range;
            runDirection = -1;
        }
        else if (pos.x < homePos.x - range)
        {
            pos.x = homePos.x - range;
            runDirection = 1;
        }
        transform.position = pos;
    }
}
