/// <summary>
/// Language picker dialog created from its prefab and destroyed when hidden. Choosing any language
/// simply closes it.
/// </summary>
public class LanguageDialog : TORVOROLanguagePanel
{
    public static LanguageDialog showLanguageDialog()
    {
        LanguageDialog dialog = TORVORODialog.CreateViewAsDialog<LanguageDialog>("Prefab/Dialogs/DialogLanguages");
        dialog.destroyOnHide = true;
        dialog.onShow();
        return dialog;
    }

    protected override void onChoosedNewLanguage(string newLangID)
    {
        this.onClickClose();
    }
}
