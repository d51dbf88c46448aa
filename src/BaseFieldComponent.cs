/*
 * Base for behaviours attached to one world tile. createAs binds the component to its
 * FieldActionsScript, that script's Field and Animator, switches the animator off, and then hands
 * off to the subclass's onCreateAs. checkActions is the entry point for each check: it rebinds
 * lazily if createAs never ran, compares the remembered mineral type with the one in
 * GameWorldHelper's world grid, and calls onCheckActions only when they agree. Die runs onDie and
 * then removes the component.
 */
using System.Collections;
using UnityEngine;

public abstract class BaseFieldComponent : MonoBehaviour
{
    protected FieldActionsScript mainParent;

    protected Field parentField;

    protected Animator mAnim;

    /// <summary>
    /// MineralUnknown means no expected type, so checkForActualType accepts whatever the grid
    /// holds.
    /// </summary>
    protected MineralType activeMinType = MineralType.MineralUnknown;
    
    protected int getFieldX()
    {
        return parentField.getFieldX();
    }

    protected int getFieldY()
    {
        return parentField.getFieldY();
    }

    public void createAs(FieldActionsScript parent, MineralType minType, ArrayList prevData)
    {
        this.activeMinType = minType;
        this.mainParent = parent;
        this.parentField = parent.getParent();
        this.mAnim = parent.getAnimator();
        // Subclasses that animate switch the animator back on themselves in onCreateAs.
        resetAnimator();
        onCreateAs(minType, prevData);
    }

    public void resetAnimator()
    {
        if (mAnim != null)
        {
            mAnim.StopPlayback();
            mAnim.enabled = false;
        }
    }

    protected abstract void onCreateAs(MineralType minType, ArrayList prevData);
    
    protected void recheckInit()
    {
        // Used when the component exists without createAs having run; the type is read back from
        // the grid instead of being passed in.
        this.mainParent = gameObject.GetComponent<FieldActionsScript>();
        parentField = mainParent.getParent();
        mAnim = mainParent.getAnimator();
        activeMinType = GameWorldHelper.getWorld(getFieldX(), getFieldY());
    }

    public void checkActions(MineralType minType, int fieldX, int fieldY)
    {
        if(parentField == null)
        {
            recheckInit();
        }

        if(checkForActualType(fieldX, fieldY, activeMinType) == false)
        {
            return;
        }

        onCheckActions(minType, fieldX, fieldY);
    }

    protected bool checkForActualType(int fieldX, int fieldY, MineralType needToBe)
    {
        MineralType actualType = GameWorldHelper.getWorld(fieldX, fieldY);
        // On a mismatch the grid is rewritten to the expected type and this round's actions are
        // skipped. For example, if MineralMine_0 is expected and the grid holds MineralEmpty, the
        // grid becomes MineralMine_0 and onCheckActions is not called.
        if (needToBe != MineralType.MineralUnknown && actualType != needToBe)
        {
            GameWorldHelper.updateWorld(needToBe, fieldX, fieldY);
            return false;//we should reinitialize
        }
        return true;
    }

    public virtual ArrayList getPrevComponentData()
    {
        return null;
    }

    protected virtual void onCheckActions(MineralType minType, int fieldX, int fieldY)
    {
    }

    /// <summary>
    /// It's called when we destroyed the field
    /// </summary>
    public void Die()
    {
        onDie();
        // Only this component is destroyed, not its GameObject.
        GameObject.Destroy(this);
    }

    /// <summary>
    /// It's called when we destroyed the field
    ///onDie is only for old component, it doesn't get called automatically, only in Die method
    /// </summary>
    protected virtual void onDie()
    {
    }

    public virtual void callSpecialAction()
    {
    }
}
