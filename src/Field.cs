using UnityEngine;

/// <summary>
/// One pooled field of the dig scene. It shows the world cell it is placed on through
/// FieldInsideScript and ticks that cell's actions a few times per second.
/// </summary>
public class Field : FieldInterface
{
    private const float ACTIONS_INTERVAL = 0.25f;

    public MineralType fieldType = MineralType.MineralUnknown;
    public int fieldX;
    public int fieldY;

    public FieldInsideScript insideScript;

    private bool isPlaced = false;
    private bool wasRegistered = false;
    private int registeredX;
    private int registeredY;
    private int drawnX;
    private int drawnY;
    private MineralType drawnType = MineralType.MineralUnknown;
    private float timeToActions = 0f;

    /// <summary>
    /// canFinish is false while the pool is being built: the field then only keeps its cell and
    /// reads nothing from the world until it is placed.
    /// </summary>
    public override void initAsField(int x, int y, bool canFinish)
    {
        fieldX = x;
        fieldY = y;
        if (!canFinish)
        {
            return;
        }
        isPlaced = true;

        GameWorld world = GameWorld.get();
        if (world != null)
        {
            world.registerField(this, wasRegistered, registeredX, registeredY);
            wasRegistered = true;
            registeredX = x;
            registeredY = y;
        }
        // Spread the ticks of neighbouring fields over the interval.
        timeToActions = ACTIONS_INTERVAL * (((x * 7 + y * 13) & 7) / 8f);
        refreshField();
    }

    /// <summary>
    /// Redraws only when the cell or its type changed, so a running tile component (a shaking
    /// mine) survives refreshes of its neighbours.
    /// </summary>
    public override void refreshField()
    {
        if (!isPlaced || PlayerController.world() == null)
        {
            return;
        }
        fieldType = GameWorldHelper.getWorld(fieldX, fieldY);
        if (fieldType == drawnType && drawnX == fieldX && drawnY == fieldY)
        {
            return;
        }
        drawnType = fieldType;
        drawnX = fieldX;
        drawnY = fieldY;
        insideScript.updateFieldMineral(fieldType, this);
    }

    /// <summary>
    /// Skipped while the digger digs the field: the component of the previous type still sits
    /// there and would write its type back.
    /// </summary>
    public void checkActions()
    {
        if (!isPlaced || PlayerController.world() == null || fieldType == MineralType.MineralDigging)
        {
            return;
        }
        insideScript.checkActions(fieldType, fieldX, fieldY);
    }

    void Update()
    {
        if (!isPlaced || Time.deltaTime <= 0)
        {
            return;
        }
        GameWorld world = GameWorld.get();
        if (world != null && world.isWorldPaused())
        {
            return;
        }
        timeToActions -= Time.deltaTime;
        if (timeToActions > 0)
        {
            return;
        }
        timeToActions = ACTIONS_INTERVAL;
        checkActions();
    }

    public void digDown(float speed)
    {
        insideScript.digDown(speed);
    }

    public void digLeft(float speed)
    {
        insideScript.digLeft(speed);
    }

    public void digRight(float speed)
    {
        insideScript.digRight(speed);
    }

    public void stopDigging()
    {
        insideScript.stopDigging();
    }

    /// <summary>
    /// Fires the special action of the tile component (a mine blows up at once). False when the
    /// field has no component.
    /// </summary>
    public bool callSpecialAction()
    {
        return insideScript.fieldScript.callSpecialAction();
    }

    public SpriteRenderer getMainField()
    {
        return insideScript.fieldSprite;
    }

    public int getFieldX()
    {
        return fieldX;
    }

    public int getFieldY()
    {
        return fieldY;
    }
}
