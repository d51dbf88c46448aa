using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every NGUI panel. Panels made by create are registered under their name in TORVORO's
/// dialog table, so a second create returns the live one; they start hidden. onShow pushes the
/// panel on TORVORO's UI stack and onHide pops it. Tabs are child panels set on the prefab.
/// </summary>
public class TORVOROGuiPanelInterface : MonoBehaviour, IButtonToParentNotifier
{
    private static List<TORVOROGuiPanelInterface> createdPanels = new List<TORVOROGuiPanelInterface>();
    private static bool isUpdatingCounters = false;

    public bool destroyOnHide = false;
    public bool removeDelegatesOnHide = true;
    public string inAnimationName = "";
    public TORVOROGuiPanelInterface[] tabs;

    protected DelegateOnDialogClicked delegateDialog;
    protected DelegateOnDialogClickedWithReturn delegateReturnDialog;

    private int uiID = -1;
    private bool isShown = false;
    private bool wasAwaken = false;
    private bool isDying = false;

    /// <summary>
    /// Returns the live panel registered under name, or instantiates prefabPath, names it, parents it
    /// under the last NGUI root, runs onAwake and registers it. The new panel is hidden.
    /// </summary>
    public static T create<T>(string prefabPath, string name) where T : TORVOROGuiPanelInterface
    {
        TORVORO core = TORVORO.instance();
        T panel = core != null ? core.getDialogIfExist<T>(name) : null;
        // A panel destroyed on hide stays alive until the frame ends; it is not handed out again.
        if (panel != null && !panel.isDying)
        {
            return panel;
        }

        GameObject prefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            TORVOROBaseAbstract.e("create - no prefab at " + prefabPath);
            return null;
        }
        GameObject panelObj = Instantiate(prefab);
        // Hidden before the component is looked up, so its OnEnable runs only on the first onShow.
        panelObj.SetActive(false);
        panelObj.name = name;
        if (UIRoot.list.Count > 0)
        {
            panelObj.transform.SetParent(UIRoot.list[UIRoot.list.Count - 1].transform);
        }
        panelObj.transform.localScale = Vector3.one;

        panel = panelObj.GetComponent<T>();
        if (panel == null)
        {
            TORVOROBaseAbstract.e("create - " + prefabPath + " has no " + typeof(T).Name);
            Destroy(panelObj);
            return null;
        }
        panel.awakeOnce();
        if (core != null)
        {
            core.addDialog(name, panel);
        }
        createdPanels.Add(panel);
        return panel;
    }

    private static List<TORVOROGuiPanelInterface> livePanels()
    {
        createdPanels.RemoveAll(p => p == null);
        return new List<TORVOROGuiPanelInterface>(createdPanels);
    }

    public static void hideIfExist(string name)
    {
        foreach (TORVOROGuiPanelInterface panel in livePanels())
        {
            if (panel.name == name && panel.isVisible())
            {
                panel.onHide();
            }
        }
    }

    /// <summary>
    /// Hides the visible panels, the last shown first, so each one is on top of the UI stack when
    /// it pops.
    /// </summary>
    public static void hideAllIfExist()
    {
        List<TORVOROGuiPanelInterface> visible = livePanels().FindAll(p => p.isVisible());
        visible.Sort((a, b) => b.uiID.CompareTo(a.uiID));
        foreach (TORVOROGuiPanelInterface panel in visible)
        {
            panel.onHide();
        }
    }

    public static void destroyAllIfExist()
    {
        foreach (TORVOROGuiPanelInterface panel in livePanels())
        {
            panel.isDying = true;
            Destroy(panel.gameObject);
        }
        createdPanels.Clear();
    }

    void Awake()
    {
        awakeOnce();
    }

    private void awakeOnce()
    {
        if (wasAwaken)
        {
            return;
        }
        wasAwaken = true;
        onAwake(TORVORO.data());
    }

    private bool isVisible()
    {
        return isShown || gameObject.activeSelf;
    }

    /// <summary>
    /// Called once per panel with the global data, from Awake or from create, whichever comes first.
    /// </summary>
    public virtual void onAwake(TORVOROData data)
    {
    }

    /// <summary>
    /// Content is refreshed before the object is activated, so the panel's own OnEnable sees it.
    /// </summary>
    public virtual TORVOROGuiPanelInterface onShow()
    {
        awakeOnce();
        if (!isShown)
        {
            isShown = true;
            uiID = TORVORO.generateUniqueID();
            TORVORO.pushUI(uiID, this);
        }
        onShowUpdate();
        if (isShown && this != null)
        {
            gameObject.SetActive(true);
            onShowLateUpdate();
        }
        return this;
    }

    /// <summary>
    /// Refresh hook run on every show.
    /// </summary>
    public virtual void onShowUpdate()
    {
    }

    /// <summary>
    /// Hook run after onShowUpdate, once the panel is active.
    /// </summary>
    public virtual void onShowLateUpdate()
    {
    }

    /// <summary>
    /// Hides without calling any delegate; a hidden panel kept for reuse keeps its delegates only
    /// when removeDelegatesOnHide is false.
    /// </summary>
    public virtual void onHide()
    {
        if (this == null || isDying)
        {
            return;
        }
        if (isShown)
        {
            isShown = false;
            TORVORO.popUI(uiID);
        }
        if (removeDelegatesOnHide)
        {
            delegateDialog = null;
            delegateReturnDialog = null;
        }
        gameObject.SetActive(false);
        if (destroyOnHide)
        {
            isDying = true;
            createdPanels.Remove(this);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Close button: hides, then tells both delegates the panel was closed without a choice.
    /// </summary>
    public void onClickClose()
    {
        if (TORVOROFactorySound.Instance() != null)
        {
            TORVOROFactorySound.Instance().playCloseButton();
        }
        closeWith(TORVORODialogButtonType.DialogClose, null);
    }

    /// <summary>
    /// The delegates are taken before onHide may clear them and called after it, so a delegate that
    /// shows another panel finds this one already off the UI stack.
    /// </summary>
    protected void closeWith(TORVORODialogButtonType answer, object returnObj)
    {
        DelegateOnDialogClicked clicked = delegateDialog;
        DelegateOnDialogClickedWithReturn clickedWithReturn = delegateReturnDialog;
        int dialogId = uiID;
        onHide();
        if (clicked != null)
        {
            clicked(dialogId, answer);
        }
        if (clickedWithReturn != null)
        {
            clickedWithReturn(dialogId, answer, returnObj);
        }
    }

    public void setDelegate(DelegateOnDialogClicked newDelegate)
    {
        delegateDialog = newDelegate;
    }

    public void setDelegateWithReturn(DelegateOnDialogClickedWithReturn newDelegate)
    {
        delegateReturnDialog = newDelegate;
    }

    /// <summary>
    /// Shows tab i (refreshed first) and hides the other tabs; returns the panel itself.
    /// </summary>
    public TORVOROGuiPanelInterface openTab(int tab)
    {
        if (tabs == null || tab < 0 || tab >= tabs.Length)
        {
            return this;
        }
        for (int i = 0; i < tabs.Length; i++)
        {
            if (tabs[i] == null || i == tab)
            {
                continue;
            }
            tabs[i].gameObject.SetActive(false);
        }
        if (tabs[tab] != null)
        {
            tabs[tab].awakeOnce();
            tabs[tab].onShowUpdate();
            tabs[tab].gameObject.SetActive(true);
        }
        if (TORVOROFactorySound.Instance() != null)
        {
            TORVOROFactorySound.Instance().playChangeTab();
        }
        return this;
    }

    public TORVOROGuiPanelInterface getTab(int tab)
    {
        if (tabs == null || tab < 0 || tab >= tabs.Length)
        {
            return null;
        }
        if (tabs[tab] != null)
        {
            tabs[tab].awakeOnce();
        }
        return tabs[tab];
    }

    /// <summary>
    /// Asks the game to redraw its currency counters. A refresh that comes back here while one is
    /// running is dropped, so the game may refresh the active panel from refreshCounters.
    /// </summary>
    public void updateCounters()
    {
        if (isUpdatingCounters || TORVORO.instance() == null)
        {
            return;
        }
        isUpdatingCounters = true;
        try
        {
            TORVORO.instance().refreshCounters();
        }
        finally
        {
            isUpdatingCounters = false;
        }
    }

    /// <summary>
    /// True when this panel is shown and on top of the UI stack.
    /// </summary>
    public bool isUIActive()
    {
        return isShown && TORVORO.getActiveUIID() == uiID;
    }

    public void playAnimation(string animationName)
    {
        if (string.IsNullOrEmpty(animationName))
        {
            return;
        }
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.Play(animationName);
        }
    }

    /// <summary>
    /// What a child button reports; panels that list buttons override it.
    /// </summary>
    public virtual void onNotifyFromButton(int btnID, int actionID)
    {
    }

    public virtual void onNotifyFromButton(int btnID, int actionID, GameObject sender)
    {
        onNotifyFromButton(btnID, actionID);
    }
}
