/// <summary>
/// Abstract contract for grid fields: initialise at a cell, then refresh.
/// </summary>
public abstract class FieldInterface : IReplacebleXYObject
{

    public abstract void initAsField(int x, int y, bool canFinish);
    public abstract void refreshField();
}
