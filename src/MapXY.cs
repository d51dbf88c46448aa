using UnityEngine;
using System;
using System.Linq;


/**
 * Logic is that we have one line of X and 
 * instead of creating tons of walls and obstacles
 * we repose a new X on Y for obstacles
 * and from Y for walls
 */
public abstract class MapXY : IMapXYReplaceable {

    public GameObject worldParentObj;
    public Field oneLineXObj;

    public abstract void onAwake();

    protected MapXY () {
    }

    /********************************************
	 * 	INIT STUFF
	 ********************************************/

    void Awake()
    {
        // Same pooling as the small map, but uses the world cell size and updates 16 times per
        // second.
        oneObjectSize = GC.worldBoxSize;
        onAwake();
        createGameWorld();
    }

    protected void createGameWorld()
    {
        updateNumberPerSecond = 16;//number of updates per second
        
        prevPositionX = 0;
        prevPositionY = 0;
        
        int fieldCount = mapX * mapY;
        for (int i = 0; i < fieldCount; i++)
        {
            GameObject newField = Instantiate(oneLineXObj.gameObject) as GameObject;
            Field newLine = newField.GetComponent<Field>();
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
        prevPositionX = (int)(movableObject.position.x / getObjectWidth());
        prevPositionY = (int)(movableObject.position.y / getObjectHeight());
        forceUpdateAll();
    }


    public override void updateItem(IReplacebleXYObject objectToUpdate, int newPosX, int newPosY)
    {
        if (objectToUpdate == null) {
            return;
        }

        Field field = (Field)objectToUpdate;
		// Game fields pass true to initAsField, while map fields pass false.
		field.initAsField(newPosX, newPosY, true);
    }

   
}
