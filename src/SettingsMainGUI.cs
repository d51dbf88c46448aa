/*
 * Main settings tab whose click handlers open the language dialog, load the online save, open
 * export and import, rate and share the game, and restore purchases. An extra button is shown only
 * when the PlayerPrefs flag showExportImportSaves equals 1. Online loading needs internet and a
 * connected player and asks for confirmation. It then sets a one-time delLoadAction callback in GC
 * before starting the load. That callback stops the loading indicator, reports success or failure,
 * and clears itself.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class SettingsMainGUI : TORVOROShareInterface
{
    public GameObject btnToCheck;

    public Texture2D textureToShare;
    

    public override void onShowUpdate()
    {
        // Any value other than 1, including a missing key, hides the button.
        if (PlayerPrefs.GetInt("showExportImportSaves", 0) == 1)
            btnToCheck.SetActive(true);
        else
            btnToCheck.SetActive(false);
    }

    public void onClickedLanguages()
    {
        LanguageDialog.showLanguageDialog();
    }

    public void onClickedOnlineSavesLoad()
    {
        if (!TORVOROConst.isInternetConnection)
        {
            DialogUtils.showNoInternetDialog();
            // The connection check starts again, so a later attempt can see an updated status.
            TORVORO.checkInternetConnection();
            return;
        }
        if (!GC.get().isPlayerConnected())
        {
            DialogUtils.showDialogYes((int dialogId, TORVORODialogButtonType dialogReturnType) => { },
                TORVOROLoc.Get("settingsui_need_to_be_connected_to_gp"));
            return;
        }

        DialogUtils.showDialogYesNo(TORVOROLoc.Get("settingsui_are_you_sure"), TORVOROLoc.Get("global_warning"),
            (int dialogId, TORVORODialogButtonType dialogReturnType) =>
            {
                if (dialogReturnType == TORVORODialogButtonType.DialogYes)
                {
                    GC.get().startLoadingIAP();
                    // The callback is set before loadOnlineGameState is called, and it sets
                    // delLoadAction back to null after running, so it serves this load only.
                    GC.get().delLoadAction = (bool wasSuccess) =>
                    {
                        GC.get().stopLoadingIAP();
                        TORVOROBaseAbstract.i("Loading save from settings: " + wasSuccess);
                        GC.get().showOKDialog(
                            wasSuccess
                                ? TORVOROLoc.Get("settingsui_save_loading_success")
                                : TORVOROLoc.Get("settingsui_saves_loading_failed"), string.Empty, null);
                        GC.get().delLoadAction = null;
                    };
                    GC.game().saveSync = 1;
                    GC.get().loadOnlineGameState();
                }
            }
        );
    }

    public void onClickedExportImportSaves()
    {
        TORVOROGuiPanelInterface.hideIfExist("SettingsGUI"); //just to be sure
        // When export and import closes, its delegate recreates the settings panel and opens tab
        // 0.
        TORVOROExportImportScript.create().onShow().setDelegate((int dialogId, TORVORODialogButtonType dialog) => {
            var settingsGui = SettingsGUI.create();
            settingsGui.onShow();
            settingsGui.openTab(0);
        });
    }

    public void onClickedRateGame()
    {
        // The callback records the rate-dialog date and saves the config.
        GC.get().showRateAppDialog(() =>
        {
            TORVORO.conf().updateLastShowRateDialogDate();
            GC.get().saveConfig();
        });
    }

    public void onClickedShare()
    {
        shareMediaWithPhoto(TORVOROLoc.Get("settingsui_share_text_android"), textureToShare);
    }

    public void onClickedRemoveAds()
    {
    }

    public void onClickedRestorePurchases()
    {
        GC.get().restorePurchase();
    }
}
