using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A window of mapX x mapY recycled tiles that follows movableObject. Cells are world positions
/// divided by oneObjectSize (truncated), so rows below the surface are negative; the tile of cell
/// (x, y) stands at (x * width + width / 2, y * height). updateNumberPerSecond times a second
/// (real time) the mover's cell is compared with prevPosition; when it changed, the tiles that
/// left the window move to the cells that entered it (updateItem, refreshReplacableField,
/// updateActionForReplacableField), then onRefreshWorldItems runs. Subclasses own Awake; this
/// base runs from Update.
/// </summary>
public abstract class IMapXYReplaceable : MonoBehaviour
{
    public int mapX = 12;
    public int mapY = 16;
    public Transform movableObject;

    protected Vector2 oneObjectSize = new Vector2(1f, 1f);
    protected float updateNumberPerSecond = 10f;
    protected int prevPositionX = 0;
    protected int prevPositionY = 0;

    private readonly List<IReplacebleXYObject> pool = new List<IReplacebleXYObject>();
    private bool isInitialized = false;
    private float sinceLastCheck = 0f;

    public abstract void updateItem(IReplacebleXYObject objectToUpdate, int newPosX, int newPosY);
    protected abstract void refreshReplacableField(IReplacebleXYObject tile);
    protected abstract void updateActionForReplacableField(IReplacebleXYObject tile);
    public abstract void onRefreshWorldItems();

    public void addObject(IReplacebleXYObject tile)
    {
        if (tile != null)
        {
            pool.Add(tile);
        }
    }

    /// <summary>
    /// Lays the pool out around prevPosition; call once after the last addObject.
    /// </summary>
    public void initReplacebleList()
    {
        isInitialized = true;
        forceUpdateAll();
    }

    /// <summary>
    /// Places every tile again around prevPosition, in row order.
    /// </summary>
    public void forceUpdateAll()
    {
        if (mapX <= 0)
        {
            return;
        }
        int startX = prevPositionX - mapX / 2;
        int startY = prevPositionY - mapY / 2;
        for (int i = 0; i < pool.Count; i++)
        {
            placeAt(pool[i], startX + i % mapX, startY + i / mapX);
        }
        onRefreshWorldItems();
    }

    public float getObjectWidth()
    {
        return oneObjectSize.x;
    }

    public float getObjectHeight()
    {
        return oneObjectSize.y;
    }

    void Update()
    {
        if (!isInitialized || movableObject == null || pool.Count == 0 || mapX <= 0)
        {
            return;
        }
        sinceLastCheck += Time.unscaledDeltaTime;
        if (updateNumberPerSecond > 0 && sinceLastCheck < 1f / updateNumberPerSecond)
        {
            return;
        }
        sinceLastCheck = 0f;
        int cellX = (int)(movableObject.position.x / getObjectWidth());
        int cellY = (int)(movableObject.position.y / getObjectHeight());
        if (cellX == prevPositionX && cellY == prevPositionY)
        {
            return;
        }
        prevPositionX = cellX;
        prevPositionY = cellY;
        shiftWindow();
    }

    private void shiftWindow()
    {
        int startX = prevPositionX - mapX / 2;
        int startY = prevPositionY - mapY / 2;
        int rows = (pool.Count + mapX - 1) / mapX;
        bool[] covered = new bool[mapX * rows];
        List<IReplacebleXYObject> free = new List<IReplacebleXYObject>();
        foreach (IReplacebleXYObject tile in pool)
        {
            int localX = tile.replaceX - startX;
            int localY = tile.replaceY - startY;
            int index = localY * mapX + localX;
            if (localX >= 0 && localX < mapX && localY >= 0 && localY < rows && !covered[index])
            {
                covered[index] = true;
                continue;
            }
            free.Add(tile);
        }
        int next = 0;
        for (int index = 0; index < covered.Length && next < free.Count; index++)
        {
            if (!covered[index])
            {
                placeAt(free[next++], startX + index % mapX, startY + index / mapX);
            }
        }
        onRefreshWorldItems();
    }

    private void placeAt(IReplacebleXYObject tile, int cellX, int cellY)
    {
        if (tile == null)
        {
            return;
        }
        tile.replaceX = cellX;
        tile.replaceY = cellY;
        float width = getObjectWidth();
        tile.transform.position = new Vector3(cellX * width + width * 0.5f, cellY * getObjectHeight(), tile.transform.position.z);
        updateItem(tile, cellX, cellY);
        refreshReplacableField(tile);
        updateActionForReplacableField(tile);
    }
}
