/*
 * Keeps two background tiles stacked vertically around a moving target so the background appears
 * endless. Awake instantiates the tiles at y=0 and y=objectSize.y and collects their T components
 * for the subclass's reloadBackgrounds. Each LateUpdate reads both tile positions, leapfrogs the
 * pair by one tile height when the target passes the top tile or drops below the bottom tile, and
 * writes them back at z=10.
 */
using UnityEngine;

public abstract class TORVOROMovableBackground<T>  : MonoBehaviour where T : MonoBehaviour
{
    public Vector2 objectSize;
    public GameObject backgroundObject;
    public Transform movableObjectPos;
    public float maxTop = 0.0f;
    GameObject leftTop = null;
    GameObject leftBottom = null;

    public T[] waterObjects;
    public T startSee;
    Vector3 ltVec, lbVec;
    
    void Awake()
    {
        // Always two slots. A slot stays null if the instantiated tile has no T component.
        waterObjects = new T [2];
        for (int i = 0; i < 2; ++i)
        {
            GameObject instance = Instantiate(backgroundObject);
            instance.transform.localScale = backgroundObject.transform.localScale;

            if (i == 0)
            {
                // Index 0 is the top tile, one tile height above the bottom tile at y=0. Both sit
                // at z=10.
                instance.transform.position = new Vector3(0, objectSize.y, 10);
                leftTop = instance;
            }
            else if (i == 1)
            {
                instance.transform.position = new Vector3(0, 0, 10);
                leftBottom = instance;
            }
            instance.transform.localScale = new Vector3(objectSize.x, objectSize.y, 0);

            instance.transform.SetParent(gameObject.transform);
            instance.SetActive(true);

            T tileComponent = instance.GetComponent<T>();
            if (tileComponent != null)
            {
                waterObjects[i] = tileComponent;
            }

        }
        reloadBackgrounds();
    }

    public abstract void reloadBackgrounds();

    void moveUpDown()
    {
        if (movableObjectPos == null)
        {
            return;
        }

        // With objectSize.y=10 and tiles at 0 and 10, a target at y=12 moves the bottom tile to 10
        // and the top tile to 20. A target at y=-2 moves them to -10 and 0. A target between the
        // tiles leaves both where they are.
        if (movableObjectPos.position.y > leftTop.transform.position.y)
        {
            lbVec.y = leftTop.transform.position.y;
            ltVec.y = leftTop.transform.position.y + objectSize.y;
        } else if (movableObjectPos.position.y < leftBottom.transform.position.y)
        {
            lbVec.y = leftBottom.transform.position.y - objectSize.y;
            ltVec.y = leftBottom.transform.position.y;
        }
    }

    void LateUpdate()
    {
        lbVec = leftBottom.transform.position;
        ltVec = leftTop.transform.position;
        
        moveUpDown(); 
        
        lbVec.z = 10;
        ltVec.z = 10;
        
        leftBottom.transform.position = lbVec;
        leftTop.transform.position = ltVec;
    }
}
