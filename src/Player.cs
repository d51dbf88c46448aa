using UnityEngine;

/// <summary>
/// The digger of the dig scene, on the "Player1" child of InGameController. It loads the digger
/// prefab ("Players/digger_&lt;id&gt;") whose DiggerMove, PlayerCheckCollision and
/// PlayerActionChecker do the frame work; this class holds the state (placed, started, dead),
/// applies damage and runs death and respawn.
/// </summary>
public class Player : MonoBehaviour
{
    private const int DEATH_ANIMATION_MS = 1500;

    /// <summary>
    /// Vertical speed of the digger; FieldInsideScript skips field actions while it is above 5.
    /// </summary>
    public static float playerSpeedY = 0f;
    public static GameIds lastUsedAction = GameIds.ActionNone;

    public bool isDyingAnimation = false;

    private GameObject diggerObj = null;
    private int loadedDiggerId = -1;
    private DiggerMove move;
    private PlayerCheckCollision collision;
    private PlayerActionChecker actionChecker;
    private DiggerAnimations anims;

    private bool isPlaced = false;
    private bool isStarted = false;
    private bool isDead = false;
    private bool isImmortal = false;
    private bool waitingForMap = false;
    private bool insideBuiltBase = false;
    private bool isSleeping = false;
    private bool onTeleport = false;

    /* ------------------- CREATION ------------------- */

    /// <summary>
    /// Loads the digger prefab as a child; the same digger is kept when asked again.
    /// </summary>
    public void createPlayerAs(int playerId, int diggerSettingsId)
    {
        if (diggerObj != null && loadedDiggerId == diggerSettingsId)
        {
            return;
        }
        if (diggerObj != null)
        {
            Destroy(diggerObj);
            diggerObj = null;
        }

        GameObject prefab = Resources.Load("Players/digger_" + diggerSettingsId, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            TORVOROBaseAbstract.e("Player - digger doesn't exist! - " + diggerSettingsId);
            return;
        }
        loadedDiggerId = diggerSettingsId;
        diggerObj = Instantiate(prefab) as GameObject;
        diggerObj.name = "Digger_" + playerId;
        diggerObj.transform.SetParent(transform);
        diggerObj.transform.localPosition = Vector3.zero;
        diggerObj.transform.localScale = Vector3.one;
        diggerObj.SetActive(true);

        move = getOrAdd<DiggerMove>(diggerObj);
        collision = getOrAdd<PlayerCheckCollision>(diggerObj);
        actionChecker = getOrAdd<PlayerActionChecker>(diggerObj);
        Transform skeleton = diggerObj.transform.Find("digger");
        anims = getOrAdd<DiggerAnimations>(skeleton != null ? skeleton.gameObject : diggerObj);

        move.setPlayer(this, collision, actionChecker);
        collision.setPlayer(this);
        actionChecker.setPlayer(this, move);
    }

    private static T getOrAdd<T>(GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        if (c == null)
        {
            c = go.AddComponent<T>();
        }
        return c;
    }

    /// <summary>
    /// Back to a live, stopped digger; it starts again with startPlayerWithParticle.
    /// </summary>
    public void initializePlayer()
    {
        isDead = false;
        isDyingAnimation = false;
        isImmortal = false;
        isStarted = false;
        waitingForMap = false;
        insideBuiltBase = false;
        isSleeping = false;
        playerSpeedY = 0f;
        if (anims != null)
        {
            anims.updateIsDead(false);
            anims.updateSleep(false);
            anims.updateBools(false, false);
        }
    }

    /// <summary>
    /// Places the digger at pos, or at the saved digger position when pos is zero, and makes the
    /// game world follow it.
    /// </summary>
    public void restartPlayer(SaveWorld world, Vector2 pos)
    {
        if (move != null && isPlaced)
        {
            move.stopAll();
        }
        isStarted = false;
        Vector2 start = pos == Vector2.zero ? new Vector2(world.diggerPosX, world.diggerPosY) : pos;
        int x = (int)System.Math.Floor(start.x / GC.worldBoxSize.x);
        int y = (int)System.Math.Round(start.y / GC.worldBoxSize.y);
        if (x < 0) x = 0;
        if (x >= world.xSize) x = world.xSize - 1;
        isPlaced = true;
        setPlayerField(x, y);

        // A field saved while it was being dug is opened.
        if (GameWorldHelper.getWorld(x, y) == MineralType.MineralDigging)
        {
            GameWorldHelper.updateWorld(MineralType.MineralEmpty, x, y);
        }

        GameWorld gameWorld = InGameController.getGameWorld();
        if (gameWorld != null)
        {
            gameWorld.movableObject = transform;
            gameWorld.repositionWorld();
        }
        // The digger's level goal takes the level the digger comes into the run with.
        PlayerController.get().callUpdateDiggerLevelGoal();
    }

    public void startPlayerWithParticle(PlayerParticleTypes particleType)
    {
        if (isDead || move == null)
        {
            return;
        }
        TORVOROBaseAbstract.d("Start player with " + particleType);
        waitingForMap = false;
        isStarted = true;
        move.resetAtCurrentField();
        playAnimationWithTrigger(PlayerTriggerTypes.Reset);
    }

    /// <summary>
    /// True stops the digger before it is moved by a teleport; startPlayerWithParticle resumes it.
    /// </summary>
    public void waitForMapUpdate(bool wait)
    {
        waitingForMap = wait;
        if (wait && move != null && isPlaced)
        {
            move.stopAll();
        }
    }

    public void playAnimationWithTrigger(string trigger)
    {
        if (anims == null || string.IsNullOrEmpty(trigger))
        {
            return;
        }
        anims.setTrigger(trigger);
    }

    /* ------------------- FRAME ------------------- */

    void Update()
    {
        if (!isStarted || isDead || waitingForMap || move == null)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        if (deltaTime <= 0)
        {
            return;
        }
        move.updateMove(deltaTime);
        if (isDead)
        {
            return;
        }
        // A built teleport station under the digger shows the teleport button, leaving it hides it.
        if (onTeleport != (GameWorldHelper.getWorld(getPlayerFieldX(), getPlayerFieldY()) == MineralType.MineralTeleport))
        {
            onTeleport = !onTeleport;
            UIController.updateVisibilityForTeleport(onTeleport);
        }
        if (!isImmortal && !insideBuiltBase)
        {
            collision.updateHazards(deltaTime);
        }
        if (!isDead && PlayerController.world().activeFuel <= 0)
        {
            die(PlayerTriggerTypes.Death);
        }
    }

    /* ------------------- STATE ------------------- */

    public int getPlayerFieldX()
    {
        return (int)System.Math.Floor(transform.position.x / GC.worldBoxSize.x);
    }

    /// <summary>
    /// Negative underground; 0 is the surface row.
    /// </summary>
    public int getPlayerFieldY()
    {
        return (int)System.Math.Round(transform.position.y / GC.worldBoxSize.y);
    }

    public float getPlayerPosX()
    {
        return isPlaced ? transform.position.x : -1;
    }

    public float getPlayerPosY()
    {
        return isPlaced ? transform.position.y : -1;
    }

    public Vector2 getFieldPosition(int x, int y)
    {
        return new Vector2(x * GC.worldBoxSize.x + GC.worldBoxSize.x * 0.5f, y * GC.worldBoxSize.y);
    }

    public void setPlayerField(int x, int y)
    {
        Vector2 p = getFieldPosition(x, y);
        transform.position = new Vector3(p.x, p.y, transform.position.z);
    }

    public bool isPlayerDead()
    {
        return isDead;
    }

    public bool isPlayerStarted()
    {
        return isStarted;
    }

    public bool isWaitingForMap()
    {
        return waitingForMap;
    }

    public bool isInsideBuiltBase()
    {
        return insideBuiltBase;
    }

    public bool checkIfPlayerMayDoAction()
    {
        return actionChecker != null && actionChecker.mayDoAction();
    }

    public void setAsImmortal(bool immortal)
    {
        isImmortal = immortal;
    }

    /// <summary>
    /// Inside a built base the digger takes no hazard damage and burns no idle fuel.
    /// </summary>
    public void updateIfIsInsideBase(bool isBuild)
    {
        insideBuiltBase = isBuild;
    }

    /// <summary>
    /// Called every 10 s by the game UI: adds the digger's regeneration value to its life.
    /// </summary>
    public void regenerateUserLifeIfCan()
    {
        if (isDead || !isStarted || PlayerController.world() == null)
        {
            return;
        }
        PlayerDiggerSettings digger = GC.digger(-1);
        int regeneration = GameData.getInt(digger.getData().level_regeneration, digger.getLevelFor(GameIds.Ico_Regeneration));
        if (regeneration <= 0 || PlayerController.world().activeLife >= PlayerController.get().getMaxLife())
        {
            return;
        }
        PlayerController.get().repairLifeBy(GameIds.Ico_Life, regeneration);
    }

    /* ------------------- ANIMATIONS ------------------- */

    public void updateAnimSpeed(float velX, float velY, int facing)
    {
        if (diggerObj != null)
        {
            Vector3 scale = diggerObj.transform.localScale;
            scale.x = facing < 0 ? -System.Math.Abs(scale.x) : System.Math.Abs(scale.x);
            diggerObj.transform.localScale = scale;
        }
        if (anims != null)
        {
            anims.updateSpeed(System.Math.Abs(velX), velY, velX, velY);
        }
    }

    public void updateAnimBools(bool isDigging, bool isFlying)
    {
        if (anims != null)
        {
            anims.updateBools(isDigging, isFlying);
        }
    }

    public void playDigAnimation(bool isDown)
    {
        if (anims == null)
        {
            return;
        }
        if (isDown)
        {
            anims.playDigDown();
        }
        else
        {
            anims.playDigHorizontal();
        }
    }

    public void setSleeping(bool sleeping)
    {
        if (isSleeping == sleeping)
        {
            return;
        }
        isSleeping = sleeping;
        if (anims != null)
        {
            anims.updateSleep(sleeping);
        }
    }

    /* ------------------- DAMAGE ------------------- */

    /// <summary>
    /// Damage already reduced by armour. The matching shield aura soaks it first, one aura point
    /// per life point; immortality and a built base block it.
    /// </summary>
    public void applyDamage(float damage, GameIds shieldId, string deathTrigger)
    {
        if (isDead || isImmortal || insideBuiltBase || damage <= 0)
        {
            return;
        }
        int shield = PlayerController.get().getAura(shieldId);
        if (shield > 0)
        {
            int absorbed = (int)System.Math.Min(shield, System.Math.Ceiling(damage));
            PlayerController.get().setAura(shieldId, shield - absorbed);
            damage -= absorbed;
            FactorySound.factory().playAbsorbShield();
            if (damage < 1)
            {
                playAnimationWithTrigger(PlayerTriggerTypes.HitShield);
                return;
            }
        }

        bool belowZero = PlayerController.get().playerLostLifes(damage);
        if (belowZero || PlayerController.world().activeLife <= 0)
        {
            die(deathTrigger);
            return;
        }
        playAnimationWithTrigger(PlayerTriggerTypes.Hit);
    }

    /// <summary>
    /// A hit by the boss or a falling stone, cut by the hit armour and shield.
    /// </summary>
    public void takeHitDamage(float rawDamage, string deathTrigger)
    {
        applyDamage(PlayerController.get().getFallArmorDamage(rawDamage), GameIds.ActionArmorHit, deathTrigger);
    }

    /// <summary>
    /// Death tiles kill whatever the armour (immortality still protects).
    /// </summary>
    public void killInstantly(string deathTrigger)
    {
        if (isDead || isImmortal)
        {
            return;
        }
        PlayerController.get().playerLostLifes(999999);
        die(deathTrigger);
    }

    /* ------------------- DEATH ------------------- */

    private void die(string deathTrigger)
    {
        if (isDead)
        {
            return;
        }
        isDead = true;
        isDyingAnimation = true;
        move.stopAll();
        playerSpeedY = 0f;
        if (anims != null)
        {
            anims.updateIsDead(true);
        }
        playAnimationWithTrigger(deathTrigger);
        FactorySound.factory().playDiggerDeath();
        if (DiggerInputManager.input() != null)
        {
            DiggerInputManager.input().reset();
        }

        // A paid respawn comes back where the digger died.
        PlayerController.world().diggerPosX = transform.position.x;
        PlayerController.world().diggerPosY = transform.position.y;

        TORVOROSyncThread.onPostStart(DEATH_ANIMATION_MS, () =>
        {
            if (this == null)
            {
                return;
            }
            isDyingAnimation = false;
            openRespawn();
        });
    }

    /// <summary>
    /// The respawn panel answers DialogOK when the player paid (diamonds or an ad): life and fuel
    /// are refilled in place. Anything else restarts at the first base with the death penalty.
    /// </summary>
    private void openRespawn()
    {
        bool wasHandled = false;
        UIController.getUI().openRespawn().setDelegate(delegate (int dialogId, TORVORODialogButtonType type)
        {
            if (wasHandled)
            {
                return;
            }
            wasHandled = true;
            respawn(type == TORVORODialogButtonType.DialogOK);
        });
    }

    private void respawn(bool wasPaid)
    {
        SaveWorld world = PlayerController.world();
        PlayerController.get().restartLifeAndFuelAfterDeath(!wasPaid);
        if (!wasPaid)
        {
            Vector3 basePos = world.baseBuildings[0].getWorldPosition();
            world.diggerPosX = basePos.x + GC.worldBoxSize.x * 0.5f;
            world.diggerPosY = basePos.y;
        }
        InGameController.get().restartPlayerAfterDeath(world, !wasPaid);
        UIController.getUI().resumeGame();
        PlayerController.get().save(true);
    }

    /* ------------------- ACTIONS ------------------- */

    /// <summary>
    /// A bomb used in boss mode hits the boss with the item's boss damage for its level.
    /// </summary>
    public void playBossBombs()
    {
        BossController boss = BossCageController.getBossController();
        if (boss == null || isDead)
        {
            return;
        }
        int actionIdx = (int)lastUsedAction - 200;
        ActionData action = GameData.getActionFor(actionIdx);
        int level = PlayerController.get().getActionLevelFor((GameIds)actionIdx);
        int damage = action != null ? GameData.getInt(action.actions_boss_hit, level) : 0;
        if (damage <= 0)
        {
            damage = TORVORO.data().getInt("boss_default_bomb_hit", 10);
        }
        FactorySound.factory().playBombDynamiteExplosion();
        InGameController.get().shakeCameraFor(0.2f);
        boss.hitByBomb(damage, transform.position);
    }
}
