using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Moves the local saves (the files of the saves/ folder) in and out as one text, for
/// TORVOROConst.enableExportingSaves builds: export writes it into the input field, import reads
/// it from there, writes the files back and reloads the game.
/// </summary>
public class TORVOROExportImportScript : TORVOROGuiPanelInterface
{
    public const string savesFolder = "saves/";
    public UIInput inputSaves;

    public static TORVOROExportImportScript create()
    {
        return create<TORVOROExportImportScript>("Prefab/Dialogs/DialogExportImport", "TORVOROExportImportScript");
    }

    private static string savesPath()
    {
        return TORVOROConst.gameSavePath + savesFolder;
    }

    /// <summary>
    /// One line per file: its name, a tab, its bytes in base64.
    /// </summary>
    public void onClickedExport()
    {
        if (!TORVOROConst.enableExportingSaves || !Directory.Exists(savesPath()))
        {
            TORVOROBaseAbstract.w("Export saves - disabled or nothing saved");
            return;
        }
        StringBuilder text = new StringBuilder();
        foreach (string file in Directory.GetFiles(savesPath()))
        {
            text.Append(Path.GetFileName(file)).Append('\t').Append(Convert.ToBase64String(File.ReadAllBytes(file))).Append('\n');
        }
        inputSaves.value = text.ToString();
    }

    public void onClickedImport()
    {
        if (!TORVOROConst.enableExportingSaves)
        {
            TORVOROBaseAbstract.w("Import saves - disabled");
            return;
        }
        try
        {
            Directory.CreateDirectory(savesPath());
            foreach (string line in inputSaves.value.Split('\n'))
            {
                string[] parts = line.Trim().Split('\t');
                if (parts.Length == 2 && parts[0].Length > 0)
                {
                    File.WriteAllBytes(savesPath() + Path.GetFileName(parts[0]), Convert.FromBase64String(parts[1]));
                }
            }
        }
        catch (Exception e)
        {
            TORVOROBaseAbstract.exc(e, "Import saves failed");
            return;
        }
        TORVORO.instance().loadConfig();
        TORVORO.instance().loadGame();
        closeWith(TORVORODialogButtonType.DialogOK, null);
    }
}
