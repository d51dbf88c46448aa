using UnityEngine;
using System;
using System.Linq;


/**
 * Logic is that we have one line of X and 
 * instead of creating tons of walls and obstacles
 * we repose a new X on Y for obstacles
 * and from Y for walls 
 */
public abstract class MapSmallWorldXY : IMapXYReplaceable {

    public GameObject worldParentObj;
    public MapField oneLineXObj;

    public abstract void onAwake();

    protected MapSmallWorldXY () {
    }
    
	
	/********************************************
	 * 	INIT STUFF
	 ********************************************/

    void Awake()
    {
        // The cell size must be set before onAwake and before the pool is built, because both read
        // it.
        oneObjectSize = GC.mapBoxSize;
        onAwake();
        createGameWorld();
    }

    protected void createGameWorld()
    {
        updateNumberPerSecond = 24;//number of updates per second
        
        prevPositionX = 0;
        prevPositionY = 0;
        
        int fieldCount = mapX * mapY;
        for (int i = 0; i < fieldCount; i++)
        {
            // Every pool entry is a clone of the template, which is deactivated afterwards so it
            // never shows as an extra field.
            GameObject newField = Instantiate(oneLineXObj.gameObject) as GameObject;
            MapField newLine = newField.GetComponent<MapField>();
			newLine.initAsField(0, 0, false);
            
            addObject(newLine);
            newField.transform.SetParent(worldParentObj.transform);
			newField.transform.localScale = new Vector3(1, 1, 1);
            newField.SetActive(true);
        }
        oneLineXObj.gameObject.SetActive(false);

		initReplacebleList ();
    }

    public void repositionWorld()
    {
        // Converts the tracked object's position to cell indices; for example, x 7.5 with width 2
        // gives cell 3.
        prevPositionX = (int)(movableObject.position.x / getObjectWidth());
        prevPositionY = (int)(movableObject.position.y / getObjectHeight());
        forceUpdateAll();
    }


    public override void updateItem(IReplacebleXYObject objectToUpdate, int newPosX, int newPosY)
    {
        if (objectToUpdate == null) {
            return;
        }

        MapField field = (MapField)objectToUpdate;
		// The map refresh flag is false here, while MapXY passes true.
		field.initAsField(newPosX, newPosY, false);
    }

   
}
