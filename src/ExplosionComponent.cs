/*
 * Runs a short-lived explosion tile. It plays particle effect 0 and, 800 ms later, clears the tile
 * to MineralEmpty.
 */
using System.Collections;

public class ExplosionComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        TORVOROSyncThread.onPostStart(800, new RunOnThreadFinish(() => {
            MineralType type = GameWorldHelper.getWorld(parentField.getFieldX(), parentField.getFieldY());
            // The delayed callback does not wipe a tile whose type changed during the 800 ms.
            if (type == MineralType.MineralExplosion)
            {
                GameWorldHelper.updateWorld(MineralType.MineralEmpty, parentField.getFieldX(), parentField.getFieldY());
            }
        }));

        mainParent.getEmitter().playParticles(0,new OnEndParticleSystemDelegate(()=>{
            // Unity makes a destroyed component compare equal to null, so the callback stops if
            // the tile died before the particles ended.
            if(this == null)
            {
                return;    
            }
            mainParent.getEmitter().delayStopParticles();
        }));
    }
}
