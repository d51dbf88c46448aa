using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pool of visible fields of the dig scene; it follows movableObject (the player). Fields
/// register the cell they show, so one cell can be refreshed or re-checked after a world change.
/// </summary>
public class GameWorld : MapXY
{
    public BaseControllerScript baseContrl;

    private static GameWorld instance = null;
    private bool isPaused = false;
    private Dictionary<long, Field> visibleFields = new Dictionary<long, Field>();

    public static GameWorld get()
    {
        return instance;
    }

    public override void onAwake()
    {
        // Runs before the pool is built, so the fields created by MapXY can register here.
        instance = this;
        TORVOROBaseAbstract.d("====== Creating " + GetType().Name + " instance =====");
    }

    public static Vector2 getRecountedFieldPos(int x, int y)
    {
        // Y is a positive row counted downwards; the x is the middle of the field.
        return new Vector2(x * GC.worldBoxSize.x + GC.worldBoxSize.x * 0.5f, -y * GC.worldBoxSize.y);
    }

    public override void onRefreshWorldItems()
    {
        if (baseContrl == null || movableObject == null)
        {
            return;
        }
        baseContrl.updateBaseData(movableObject.position, movableObject.position.y);
    }

    protected override void refreshReplacableField(IReplacebleXYObject tile)
    {
        if (tile == null)
        {
            return;
        }
        ((Field)tile).refreshField();
    }

    protected override void updateActionForReplacableField(IReplacebleXYObject tile)
    {
        if (tile == null)
        {
            return;
        }
        ((Field)tile).checkActions();
    }

    /// <summary>
    /// While paused the fields stop checking their actions; resuming redraws every visible field,
    /// so changes made meanwhile show up.
    /// </summary>
    public void pauseResumeGameWorld(bool isPause)
    {
        isPaused = isPause;
        if (isPause)
        {
            return;
        }
        foreach (Field f in new List<Field>(visibleFields.Values))
        {
            f.refreshField();
        }
    }

    public bool isWorldPaused()
    {
        return isPaused;
    }

    private static long keyFor(int x, int y)
    {
        return ((long)x << 32) | (uint)y;
    }

    /// <summary>
    /// Called by a field whenever it is placed on a cell; the old cell is released only if it
    /// still points at this field.
    /// </summary>
    public void registerField(Field field, bool hadCell, int oldX, int oldY)
    {
        if (hadCell)
        {
            long oldKey = keyFor(oldX, oldY);
            Field old;
            if (visibleFields.TryGetValue(oldKey, out old) && old == field)
            {
                visibleFields.Remove(oldKey);
            }
        }
        visibleFields[keyFor(field.getFieldX(), field.getFieldY())] = field;
    }

    public Field getFieldAt(int x, int y)
    {
        Field f;
        if (!visibleFields.TryGetValue(keyFor(x, y), out f) || f == null)
        {
            return null;
        }
        if (f.getFieldX() != x || f.getFieldY() != y)
        {
            return null;
        }
        return f;
    }

    /// <summary>
    /// Redraws the field showing the cell, if it is visible. Returns false when it is not.
    /// </summary>
    public bool refreshFieldAt(int x, int y)
    {
        Field f = getFieldAt(x, y);
        if (f == null)
        {
            return false;
        }
        f.refreshField();
        return true;
    }

    /// <summary>
    /// Runs the actions of the cell's field again (holders, mines, traps), if it is visible.
    /// </summary>
    public void updateActionsAt(int x, int y)
    {
        Field f = getFieldAt(x, y);
        if (f == null)
        {
            return;
        }
        f.checkActions();
    }
}
