/*
 * Moves the digger one grid field at a time, where a higher y is higher up and deeper rows have
 * smaller y. Each frame, updateMove either advances a running dig or picks the next field when no
 * step is under way, then steps the transform toward that field. A dig runs from tryToDig through
 * startDigging, which marks the cell MineralDigging, to updateDigging's countdown and
 * finishDigging's result. The MoveState set through setState drives the animation flags, the
 * sounds and the fuel rate. setPlayer must be called before updateMove.
 */
using System;
using UnityEngine;

/// <summary>
/// On the digger prefab: the grid movement of the digger. Standing in a field it reads the
/// arrows; it drives or flies into free fields, falls through empty ones and digs into the
/// fields it may dig (the dig time comes from PlayerController, then the field empties).
/// </summary>
public class DiggerMove : MonoBehaviour
{
    private enum MoveState { Idle, Driving, Flying, Falling, Digging }

    /// <summary>
    /// An axis must pass 0.3 either way to count: ax = 0.2 gives dirX 0, ax = -0.5 gives -1.
    /// </summary>
    private const float AXIS_DEADZONE = 0.3f;
    /// <summary>
    /// Added to fallSpeed each second of a fall, in field units per second.
    /// </summary>
    private const float GRAVITY = 25f;
    private const float FUEL_TICK = 1f / 60f;
    /// <summary>
    /// Flying up is allowed only from rows below 4, so row 4 is the highest the digger reaches by
    /// flying.
    /// </summary>
    private const int MAX_FLY_Y = 4;
    /// <summary>
    /// Seconds a blocked push or dig waits before tryToDig acts again.
    /// </summary>
    private const float BLOCKED_RETRY = 0.25f;
    /// <summary>
    /// Seconds in Idle before the digger is set sleeping.
    /// </summary>
    private const float SLEEP_AFTER = 10f;
    /// <summary>The fuel bar value at which the HUD starts warning.</summary>
    private const float LOW_FUEL = 0.15f;

    private Player player;
    private PlayerCheckCollision collision;
    private PlayerActionChecker actionChecker;

    private MoveState state = MoveState.Idle;
    private bool isMoving = false;
    private int targetX;
    private int targetY;
    private float moveSpeed;
    private float fallSpeed = 0f;
    /// <summary>
    /// Spans several one-field fall steps and is cleared only on landing or when up is pressed.
    /// </summary>
    private bool isFalling = false;
    /// <summary>
    /// Row where the current fall began; the landing height is measured from it.
    /// </summary>
    private int fallStartY;
    /// <summary>
    /// Lowest row reached so far; it starts at 0, so only rows below 0 are reported as new depth.
    /// </summary>
    private int deepestY = 0;

    private bool isDigging = false;
    private int digX;
    private int digY;
    private int digDir;
    private float digTimeLeft;
    /// <summary>
    /// The cell's type before digging, used to restore it on stopAll and to choose the dig result.
    /// </summary>
    private MineralType digType;

    /// <summary>
    /// Counts down only while the digger stands supported.
    /// </summary>
    private float blockedTime = 0f;
    private float idleTime = 0f;
    /// <summary>
    /// Time not yet billed as fuel ticks.
    /// </summary>
    private float fuelTime = 0f;
    /// <summary>
    /// Last non-zero horizontal input, passed to the animation.
    /// </summary>
    private int facing = 1;

    public void setPlayer(Player owner, PlayerCheckCollision ownerCollision, PlayerActionChecker ownerChecker)
    {
        player = owner;
        collision = ownerCollision;
        actionChecker = ownerChecker;
    }

    public bool isDiggingNow()
    {
        return isDigging;
    }

    public bool isFallingNow()
    {
        return isFalling;
    }

    /// <summary>
    /// Stops digging (the field gets its type back), moving and falling; the digger stays where
    /// it is. Used on death, teleport and restart.
    /// </summary>
    public void stopAll()
    {
        if (isDigging)
        {
            isDigging = false;
            Field f = getField(digX, digY);
            if (f != null)
            {
                f.stopDigging();
            }
            // The type is written back only while the cell is still marked as being dug, so a
            // change made in the meantime is kept.
            if (GameWorldHelper.getWorld(digX, digY) == MineralType.MineralDigging)
            {
                GameWorldHelper.updateWorld(digType, digX, digY);
            }
        }
        isMoving = false;
        isFalling = false;
        fallSpeed = 0f;
        Player.playerSpeedY = 0f;
        setState(MoveState.Idle);
        FactorySound.factory().stopEngine();
    }

    /// <summary>
    /// Starts from the current field: snaps onto it and forgets any fall.
    /// </summary>
    public void resetAtCurrentField()
    {
        // stopAll runs first so a half-dug cell gets its type back before the snap.
        stopAll();
        int x = player.getPlayerFieldX();
        int y = player.getPlayerFieldY();
        player.setPlayerField(x, y);
        // A later landing then measures from this row, not from an older fall start.
        fallStartY = y;
        // Min keeps the record from ever rising; the depth goal is not called here.
        deepestY = Math.Min(deepestY, y);
        blockedTime = 0f;
        idleTime = 0f;
    }

    public void updateMove(float deltaTime)
    {
        float ax = 0f;
        float ay = 0f;
        // Read before the frame's burn so the warning sound plays only on the crossing frame: 0.16
        // to 0.14 plays it, 0.14 to 0.13 does not.
        float fuelBefore = PlayerController.get().getCurrentFuelValue();
        DiggerInputManager input = DiggerInputManager.input();
        // Without input the axes stay 0, yet falls and digs still go on.
        if (input != null)
        {
            ax = input.getXAxis();
            ay = input.getYAxis();
        }

        if (isDigging)
        {
            updateDigging(deltaTime);
        }
        else
        {
            // A move started here is advanced in the same frame, so no frame is spent standing
            // still.
            if (!isMoving)
            {
                decideNextMove(ax, ay, deltaTime);
            }
            if (isMoving)
            {
                continueMove(deltaTime);
            }
        }

        updateFuel(deltaTime);
        if (fuelBefore > LOW_FUEL && PlayerController.get().getCurrentFuelValue() <= LOW_FUEL)
        {
            FactorySound.factory().playLowFuel();
        }
        updateSleep(deltaTime);
    }

    private void decideNextMove(float ax, float ay, float deltaTime)
    {
        int x = player.getPlayerFieldX();
        int y = player.getPlayerFieldY();
        int dirX = ax > AXIS_DEADZONE ? 1 : (ax < -AXIS_DEADZONE ? -1 : 0);
        int dirY = ay > AXIS_DEADZONE ? 1 : (ay < -AXIS_DEADZONE ? -1 : 0);
        // With both axes past the deadzone the larger one wins, and a tie goes to vertical: ax 0.6
        // with ay -0.8 digs down.
        bool horizontalFirst = Mathf.Abs(ax) > Mathf.Abs(ay);
        bool supported = !PlayerCheckCollision.isPassableAt(x, y - 1);

        if (dirX != 0)
        {
            facing = dirX;
        }

        // Landing reports the fall height: falling from row 3 to row -2 gives 5.
        if (supported && isFalling)
        {
            isFalling = false;
            fallSpeed = 0f;
            Player.playerSpeedY = 0f;
            collision.onLanded(fallStartY - y);
            if (player.isPlayerDead())
            {
                return;
            }
        }

        if (!supported)
        {
            // Pressing up in the air cancels the fall; sideways flight wins over climbing, and
            // with neither possible the digger hovers in Flying state.
            if (dirY > 0)
            {
                isFalling = false;
                fallSpeed = 0f;
                if (dirX != 0 && PlayerCheckCollision.isPassableAt(x + dirX, y))
                {
                    startMove(x + dirX, y, getFlySpeed(), MoveState.Flying);
                }
                else if (y < MAX_FLY_Y && PlayerCheckCollision.isPassableAt(x, y + 1))
                {
                    startMove(x, y + 1, getFlySpeed(), MoveState.Flying);
                }
                else
                {
                    setState(MoveState.Flying);
                }
                return;
            }
            // fallStartY and fallSpeed are set only when a fall begins, so speed keeps building
            // across consecutive fields.
            if (!isFalling)
            {
                isFalling = true;
                fallStartY = y;
                fallSpeed = 0f;
            }
            // Speed 0 is a placeholder: continueMove uses fallSpeed while Falling.
            startMove(x, y - 1, 0f, MoveState.Falling);
            return;
        }

        blockedTime -= deltaTime;
        // Horizontal input wins when it dominates or when there is no vertical input.
        if (dirX != 0 && (horizontalFirst || dirY == 0))
        {
            if (PlayerCheckCollision.isPassableAt(x + dirX, y))
            {
                startMove(x + dirX, y, getDriveSpeed(), MoveState.Driving);
            }
            else
            {
                tryToDig(x + dirX, y, dirX);
            }
            return;
        }
        // Up while standing flies only into a passable cell below the height limit; otherwise the
        // digger idles.
        if (dirY > 0)
        {
            if (y < MAX_FLY_Y && PlayerCheckCollision.isPassableAt(x, y + 1))
            {
                startMove(x, y + 1, getFlySpeed(), MoveState.Flying);
                return;
            }
            setState(MoveState.Idle);
            return;
        }
        if (dirY < 0)
        {
            // dir 0 marks a downward dig.
            tryToDig(x, y - 1, 0);
            return;
        }
        setState(MoveState.Idle);
    }

    private void startMove(int x, int y, float speed, MoveState newState)
    {
        isMoving = true;
        targetX = x;
        targetY = y;
        moveSpeed = speed;
        idleTime = 0f;
        setState(newState);
    }

    private void continueMove(float deltaTime)
    {
        Vector3 pos = player.transform.position;
        Vector2 target = player.getFieldPosition(targetX, targetY);
        float speed = moveSpeed;
        if (state == MoveState.Falling)
        {
            // Fall speed grows by 25 times deltaTime each frame, capped at the absolute max fall
            // speed: at 0.02 s a frame it grows 0.5 per frame.
            fallSpeed = Math.Min(fallSpeed + GRAVITY * deltaTime, Mathf.Abs(PlayerController.get().getMaxFallSpeed()));
            speed = fallSpeed;
        }
        float step = speed * deltaTime;
        float dx = target.x - pos.x;
        float dy = target.y - pos.y;
        float dist = (float)Math.Sqrt(dx * dx + dy * dy);
        float velX = 0f;
        float velY = 0f;
        // Snaps when this step would overshoot; the tiny-distance check avoids dividing by a
        // near-zero length.
        if (dist <= step || dist < 0.0001f)
        {
            pos.x = target.x;
            pos.y = target.y;
            isMoving = false;
        }
        else
        {
            velX = dx / dist * speed;
            velY = dy / dist * speed;
            pos.x += dx / dist * step;
            pos.y += dy / dist * step;
        }
        player.transform.position = pos;
        // After a falling step arrives, the downward speed stays in playerSpeedY instead of
        // dropping to 0.
        Player.playerSpeedY = isMoving ? velY : (state == MoveState.Falling ? -fallSpeed : 0f);
        player.updateAnimSpeed(velX, velY, facing);

        if (!isMoving)
        {
            onEnteredField(targetX, targetY);
        }
    }

    private void onEnteredField(int x, int y)
    {
        // Entering row -4 with a record of -3 reports -4 to the depth goal.
        if (y < deepestY)
        {
            deepestY = y;
            PlayerController.get().callUpdateDiggingDeepGoal(y);
        }
    }

    /// <summary>
    /// Digs the field if the digger may: death tiles kill, mines open the defuse dialog, walls and
    /// hazards only block. A blocked push is retried after a short pause.
    /// </summary>
    private void tryToDig(int x, int y, int dir)
    {
        // Set first so a blocked push stops the driving sound.
        setState(MoveState.Idle);
        if (blockedTime > 0)
        {
            return;
        }
        // Only the column is checked against the world width.
        if (x < 0 || x >= PlayerController.world().xSize)
        {
            blockedTime = BLOCKED_RETRY;
            return;
        }

        MineralType t = GameWorldHelper.getWorld(x, y);
        if (t == MineralType.MineralDeath)
        {
            player.killInstantly(PlayerTriggerTypes.Death);
            return;
        }
        if (t == MineralType.MineralMine_0 || t == MineralType.MineralMine_1)
        {
            // Setting the pause keeps the dialog from reopening on every frame the push is held.
            blockedTime = BLOCKED_RETRY;
            actionChecker.openMineDialog(x, y);
            return;
        }

        // Treasures and specials are always dug; other types must pass mayTryToDig and userCanDig,
        // and the golden-drill check changes the dig time.
        bool canDig = PlayerCheckCollision.isTreasureOrSpecial(t);
        bool isGolden = false;
        if (!canDig && PlayerCheckCollision.mayTryToDig(t))
        {
            isGolden = PlayerCheckCollision.needsGoldenDrill(t);
            canDig = GUtils.userCanDig(t);
        }
        if (!canDig)
        {
            blockedTime = BLOCKED_RETRY;
            return;
        }
        startDigging(x, y, t, dir, isGolden);
    }

    private void startDigging(int x, int y, MineralType t, int dir, bool isGolden)
    {
        isDigging = true;
        digX = x;
        digY = y;
        digDir = dir;
        digType = t;
        // The 0.05 s floor keeps animSpeed finite, at most 20.
        digTimeLeft = Math.Max(0.05f, PlayerController.get().getCountedDigTime(y, isGolden));
        idleTime = 0f;

        // The marker lets updateDigging notice any outside change and makes Field skip its actions
        // during the dig.
        GameWorldHelper.updateWorld(MineralType.MineralDigging, x, y);
        Field f = getField(x, y);
        float animSpeed = 1f / digTimeLeft;
        if (f != null)
        {
            if (dir < 0)
            {
                f.digLeft(animSpeed);
            }
            else if (dir > 0)
            {
                f.digRight(animSpeed);
            }
            else
            {
                f.digDown(animSpeed);
            }
        }
        player.playDigAnimation(dir == 0);
        setState(MoveState.Digging);
    }

    private void updateDigging(float deltaTime)
    {
        // Something else (an explosion) changed the field: the dig ends with nothing.
        if (GameWorldHelper.getWorld(digX, digY) != MineralType.MineralDigging)
        {
            isDigging = false;
            Field f = getField(digX, digY);
            if (f != null)
            {
                f.stopDigging();
            }
            setState(MoveState.Idle);
            return;
        }
        digTimeLeft -= deltaTime;
        if (digTimeLeft > 0)
        {
            return;
        }
        finishDigging();
    }

    /// <summary>
    /// Hard rock first cracks (almost destroyed) and needs a second dig; everything else empties
    /// and the digger moves in (downwards it falls in on the next frame).
    /// </summary>
    private void finishDigging()
    {
        isDigging = false;
        Field f = getField(digX, digY);
        if (f != null)
        {
            f.stopDigging();
        }
        // Drill fuel is charged for every finished dig, including the one that only cracks hard
        // rock.
        PlayerController.get().updateDrillConsumptionFuel();

        MineralType result = MineralType.MineralEmpty;
        if (digType == MineralType.MineralHardToDestroy_1)
        {
            result = MineralType.MineralHardToDestroy_AlmostDestroyed_1;
        }
        else if (digType == MineralType.MineralHardToDestroy_2)
        {
            result = MineralType.MineralHardToDestroy_AlmostDestroyed_2;
        }
        GameWorldHelper.updateWorld(result, digX, digY);
        FactorySound.factory().playDestroyBlock();
        setState(MoveState.Idle);

        // Cracked rock is neither collected nor counted, and the digger stays where it is.
        if (result != MineralType.MineralEmpty)
        {
            FactorySound.factory().playIceBreake();
            return;
        }
        actionChecker.collectFrom(digType, digX, digY);
        PlayerController.get().callUpdateDiggingFieldNumberGoal(1);
        actionChecker.letWaterIn(digX, digY);

        // Only sideways digs drive in; after a downward dig the digger is unsupported, so the next
        // decideNextMove starts a fall.
        if (digDir != 0 && !player.isPlayerDead() && PlayerCheckCollision.isPassableAt(digX, digY))
        {
            startMove(digX, digY, getDriveSpeed(), MoveState.Driving);
        }
    }

    /// <summary>
    /// Fuel burns in 60 ticks per second of game time: flying and driving at the engine rates,
    /// everything else (digging included, on top of the per-field drill cost) at the idle rate.
    /// A built base stops the idle burn.
    /// </summary>
    private void updateFuel(float deltaTime)
    {
        // The one-second cap bills a long frame at most 60 ticks; a 0.05 s frame bills 3.
        fuelTime = Math.Min(fuelTime + deltaTime, 1f);
        while (fuelTime >= FUEL_TICK)
        {
            fuelTime -= FUEL_TICK;
            // Each tick is billed at the rate of the state current at that moment.
            if (state == MoveState.Flying)
            {
                PlayerController.get().updateEngineConsumptionFuelByFlying();
            }
            else if (state == MoveState.Driving)
            {
                PlayerController.get().updateEngineConsumptionFuelByDriving();
            }
            else if (!player.isInsideBuiltBase())
            {
                PlayerController.get().updateEngineConsumptionFuelByIdle();
            }
        }
    }

    private void updateSleep(float deltaTime)
    {
        // Any state other than Idle, falling included, wakes the digger and restarts the count.
        if (state != MoveState.Idle)
        {
            idleTime = 0f;
            player.setSleeping(false);
            return;
        }
        idleTime += deltaTime;
        player.setSleeping(idleTime >= SLEEP_AFTER);
    }

    private void setState(MoveState newState)
    {
        // Sounds and animation flags change only on a real change of state.
        if (state == newState)
        {
            return;
        }
        MoveState oldState = state;
        state = newState;
        player.updateAnimBools(state == MoveState.Digging, state == MoveState.Flying);
        if (state == MoveState.Digging)
        {
            FactorySound.factory().playDigging();
        }
        else if (state == MoveState.Driving)
        {
            FactorySound.factory().playDriving();
        }
        else if (state == MoveState.Flying)
        {
            FactorySound.factory().playEngine();
        }
        else if (oldState == MoveState.Driving)
        {
            FactorySound.factory().stopDriving();
        }
        else
        {
            FactorySound.factory().stopEngine();
        }
    }

    private float getDriveSpeed()
    {
        // The 0.5 floor keeps a zero configured speed from stalling a move forever.
        return Math.Max(0.5f, PlayerController.get().getMaxDriveSpeed());
    }

    private float getFlySpeed()
    {
        return Math.Max(0.5f, PlayerController.get().getMaxFlySpeed());
    }

    private static Field getField(int x, int y)
    {
        GameWorld world = GameWorld.get();
        // Null when no world is loaded, so callers check f before use.
        return world != null ? world.getFieldAt(x, y) : null;
    }
}
