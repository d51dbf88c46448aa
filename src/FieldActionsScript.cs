using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the special object of a field. It holds the overlays the tile components switch on and
/// keeps the one BaseFieldComponent that the field's special type needs.
/// </summary>
public class FieldActionsScript : MonoBehaviour
{
    // Set by FieldInsideScript on the first draw, never by the prefab.
    [System.NonSerialized]
    public Field parent;

    public GameObject death;
    public GameObject gas;
    public GameObject lawa;
    public GameObject teleport;
    public GameObject water;
    public GameObject holder;

    public SpriteRenderer mineSprite;

    public Animator fieldAnimator;
    public FieldParticleEmiterScript emitter;

    private BaseFieldComponent activeComponent = null;

    public Field getParent()
    {
        return parent;
    }

    public Animator getAnimator()
    {
        return fieldAnimator;
    }

    public FieldParticleEmiterScript getEmitter()
    {
        return emitter;
    }

    /// <summary>
    /// Hides every overlay before the field is redrawn; the component itself stays until setAs or
    /// manualDeteach replaces it.
    /// </summary>
    public void disable()
    {
        setIfActive(death, false);
        setIfActive(gas, false);
        setIfActive(lawa, false);
        setIfActive(teleport, false);
        setIfActive(water, false);
        setIfActive(holder, false);
        if (mineSprite != null)
        {
            setIfActive(mineSprite.gameObject, false);
        }
        if (fieldAnimator != null)
        {
            fieldAnimator.StopPlayback();
            fieldAnimator.enabled = false;
        }
    }

    /// <summary>
    /// The field is no longer special: its component dies and the particles stop.
    /// </summary>
    public void manualDeteach()
    {
        killComponent();
        if (emitter != null)
        {
            emitter.stopParticles();
        }
    }

    /// <summary>
    /// Replaces the component with a new one for the type; the old one hands over its data and
    /// dies. Types with no component only lose the old one.
    /// </summary>
    public void setAs(MineralType type)
    {
        ArrayList prevData = killComponent();
        activeComponent = createComponentFor(type);
        if (activeComponent != null)
        {
            activeComponent.createAs(this, type, prevData);
        }
    }

    public void checkActions(MineralType type, int fieldX, int fieldY)
    {
        if (activeComponent == null)
        {
            return;
        }
        activeComponent.checkActions(type, fieldX, fieldY);
    }

    /// <summary>
    /// Returns false when no component is attached.
    /// </summary>
    public bool callSpecialAction()
    {
        if (activeComponent == null)
        {
            return false;
        }
        activeComponent.callSpecialAction();
        return true;
    }

    private ArrayList killComponent()
    {
        if (activeComponent == null)
        {
            return null;
        }
        BaseFieldComponent old = activeComponent;
        activeComponent = null;
        ArrayList data = old.getPrevComponentData();
        old.Die();
        return data;
    }

    /// <summary>
    /// If-chain, not a switch: several MineralType names share a value (hard tiles and portals).
    /// </summary>
    private BaseFieldComponent createComponentFor(MineralType type)
    {
        if (type == MineralType.MineralExplosion)
        {
            return gameObject.AddComponent<ExplosionComponent>();
        }
        if (type == MineralType.MineralExplosion2)
        {
            return gameObject.AddComponent<SmallExplosionComponent>();
        }
        if (type == MineralType.MineralDeath)
        {
            return gameObject.AddComponent<DeathComponent>();
        }
        if (type == MineralType.MineralWater_0)
        {
            return gameObject.AddComponent<WaterComponent>();
        }
        if (type >= MineralType.MineralLawa_0 && type <= MineralType.MineralLawa_1)
        {
            return gameObject.AddComponent<LawaComponent>();
        }
        if (type >= MineralType.MineralGas_0 && type <= MineralType.MineralGas_1)
        {
            return gameObject.AddComponent<GasComponent>();
        }
        if (type == MineralType.MineralTeleport)
        {
            return gameObject.AddComponent<TeleportComponent>();
        }
        if (type == MineralType.MineralWoodHolder)
        {
            return gameObject.AddComponent<WoodenHolderComponent>();
        }
        if (type == MineralType.MineralHardToDestroy_1 || type == MineralType.MineralHardToDestroy_2)
        {
            return gameObject.AddComponent<HardFieldComponent>();
        }
        if (type == MineralType.MineralHardToDestroy_AlmostDestroyed_1 || type == MineralType.MineralHardToDestroy_AlmostDestroyed_2)
        {
            return gameObject.AddComponent<HardFieldBrokenComponent>();
        }
        if (type == MineralType.MineralImmortal_Base || type == MineralType.MineralImmortal2)
        {
            return gameObject.AddComponent<ImmortalBaseComponent>();
        }
        if (type == MineralType.MineralMine_0 || type == MineralType.MineralMine_1)
        {
            return gameObject.AddComponent<MineComponent>();
        }
        return null;
    }

    private static void setIfActive(GameObject go, bool isActive)
    {
        if (go != null && go.activeSelf != isActive)
        {
            go.SetActive(isActive);
        }
    }
}
