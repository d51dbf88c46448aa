using UnityEngine;

/// <summary>
/// One level pip: lit once the level is reached, greyed out while the digger level does not allow it.
/// </summary>
public class IcoOneLvlScript : MonoBehaviour
{
    public GameObject icoSelected;
    public GameObject icoDisabled;

    private bool isSelected = false;
    private bool isDisabled = false;

    public void initAs(int levelPosition)
    {
        gameObject.name = "IcoOneLvl_" + levelPosition;
        refreshAndSelect(false);
        setAsDisabled(false);
    }

    public void refreshAndSelect(bool selected)
    {
        isSelected = selected;
        icoSelected.SetActive(isSelected);
    }

    public void setAsDisabled(bool disabled)
    {
        isDisabled = disabled;
        icoDisabled.SetActive(isDisabled);
    }
}
