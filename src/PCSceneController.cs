/*
 * Abstract controller whose overrides do nothing. Awake stores the static instance returned by
 * get. Subclasses must still implement the remaining abstract members of UIBaseController.
 */
using UnityEngine;

public abstract class PCSceneController : UIBaseController
{
    protected static PCSceneController instance = null;

    protected PCSceneController()
    {
    }

    void Awake()
    {
        CtrlID = System.Guid.NewGuid().ToString();
        instance = this;
        TORVOROBaseAbstract.d("====== Creating " + this.GetType().Name + " instance =====");
        this.onAwake();
    }

    public override void updateBaseBuildButton(bool buildBase, bool enterBase)
    {
    }

    protected override void onAwake()
    {
        //nothing
    }

    public override void hideAllUI()
    {
    }

    protected override void enableAllUIForCreate()
    {
    }

    public static PCSceneController get()
    {
        return instance;
    }
}
