/*
 * Base for the tool map grid. Awake takes the cell size from GC.mapBoxSize, lets the subclass
 * register itself in onAwake, then clones the template field mapX * mapY times and builds the
 * replaceable list from the clones. Moving a field to a new grid position goes through updateItem,
 * which reinitializes the field so it reloads its mineral.
 */
using UnityEngine;
using System;

// Map control
abstract public class ToolsWorldXY : IMapXYReplaceable
{
    public GameObject worldParentObj;

    // Parent object for one line
    public ToolField oneLineXObj;

    public abstract void onAwake();

    void Awake()
    {
        oneObjectSize = GC.mapBoxSize;

        onAwake();

        // next functions
        createGameWorld();
    }

    protected void createGameWorld()
    {
        // Create one line (one for one line)
        updateNumberPerSecond = 5f;
        prevPositionX = 0;
        prevPositionY = 0;

        int fieldCount = mapX * mapY;

        // Create a world
        for (int i = 0; i < fieldCount; i++)
        {
            GameObject worldObject = Instantiate(oneLineXObj.gameObject);

            ToolField field = worldObject.GetComponent<ToolField>();
            field.initAsField(0, 0, false);

            addObject(field);

            worldObject.transform.SetParent(worldParentObj.transform);
            worldObject.transform.localScale = new Vector3(1f, 1f, 1f);
            worldObject.SetActive(true);
        }

        // Disable original
        oneLineXObj.gameObject.SetActive(false);

        initReplacebleList();
    }

    public void repositionWorld()
    {
        // The cast truncates toward zero: with width 1, x = 7.6 gives column 7 and x = -2.5 gives
        // -2.
        prevPositionX = (int)(movableObject.position.x / getObjectWidth());
        prevPositionY = (int)(movableObject.position.y / getObjectHeight());

        forceUpdateAll();
    }

    public override void updateItem(IReplacebleXYObject objectToUpdate, int newPosX, int newPosY)
    {
        if (objectToUpdate == null)
        {
            return;
        }

        ToolField field = (ToolField)objectToUpdate;
        field.initAsField(newPosX, newPosY, false);
    }
}
