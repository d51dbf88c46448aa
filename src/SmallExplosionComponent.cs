/*
 * Collapse effect for tiles that become MineralExplosion2. It plays the falling-blocks sound and
 * particle effect 1, and after 1200 ms clears the tile to MineralEmpty.
 */
using System.Collections;

public class SmallExplosionComponent : BaseFieldComponent
{
    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        // The tiles that collapse (death, teleport, wooden holder) all turn into this one.
        FactorySound.factory().playFallingBlocks();
        TORVOROSyncThread.onPostStart(1200, new RunOnThreadFinish(() => {
            MineralType type = GameWorldHelper.getWorld(parentField.getFieldX(), parentField.getFieldY());
            // The tile is cleared only if it still holds MineralExplosion2, so a replacement made
            // during the delay survives.
            if (type == MineralType.MineralExplosion2)
            {
                GameWorldHelper.updateWorld(MineralType.MineralEmpty, parentField.getFieldX(), parentField.getFieldY());
            }
        }));

        mainParent.getEmitter().playParticles(1, new OnEndParticleSystemDelegate(() =>
        {
            // A destroyed component compares equal to null in Unity, so the particles are left
            // alone once the tile is gone.
            if (this == null)
            {
                return;
            }
            mainParent.getEmitter().delayStopParticles();
        }));
    }
}
