/*
 * Tool map that exposes itself through the static getMap, registered in onAwake, and refreshes
 * each replaceable field by casting it to ToolField. It also holds activeWorld, the data that
 * ToolWorldHelper reads.
 */
using UnityEngine;

public class ToolsMap : ToolsWorldXY
{
    private static ToolsMap mapWorldObjGlobal;

    public SaveWorld activeWorld;

    public override void onRefreshWorldItems()
    {
        // none
    }

    override protected void refreshReplacableField(IReplacebleXYObject ro)
    {
        if (ro == null)
        {
            return;
        }

        ToolField field = (ToolField)ro;
        field.refreshField();
    }

    override protected void updateActionForReplacableField(IReplacebleXYObject ro)
    {
    }

    private void Start ()
    {
    }
	
    public static ToolsMap getMap()
    {
        return mapWorldObjGlobal;
    }

    public override void onAwake()
    {
        mapWorldObjGlobal = this;
    }
}
