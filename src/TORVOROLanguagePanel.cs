using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Language picker: lists TORVOROConst.languageDictionary by display name, one item per language
/// named after its key. A tap on an item calls onChooseLanguage with that key.
/// </summary>
public class TORVOROLanguagePanel : TORVORODialogBase
{
    public UIGrid languagesGrid;
    public GameObject oneLanguageItem;

    private List<GameObject> languageItems = new List<GameObject>();

    public override void onShowUpdate()
    {
        List<string> keys = new List<string>(TORVOROConst.languageDictionary.Keys);
        TORVOROGridGuiPanelInterface.createGridWith(languagesGrid, oneLanguageItem, ref languageItems, keys.Count, true, null);
        TORVOROGridGuiPanelInterface.updateGrid(languagesGrid, ref languageItems, (item, position) =>
        {
            item.name = keys[position];
            UILabel label = item.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = TORVOROConst.languageDictionary[keys[position]][0];
            }
        });
    }

    /// <summary>
    /// Applies the language; the hook runs only when the localization has it.
    /// </summary>
    public void onChooseLanguage(string languageKey)
    {
        if (!TORVOROLocalization.setLanguage(languageKey))
        {
            return;
        }
        onChoosedNewLanguage(languageKey);
    }

    protected virtual void onChoosedNewLanguage(string langId)
    {
    }
}
