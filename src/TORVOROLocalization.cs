using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key and language, read from the tab-separated table "KEY, English, Polski..." (columns
/// named by the keys of TORVOROConst.languageDictionary): a downloaded copy (TORVOROConst.localizableString) when there is one, else Resources/Localization.
/// Get falls back to English, then to the key. The current language is also handed to NGUI's
/// Localization, and the choice is kept in PlayerPrefs.
/// </summary>
public static class TORVOROLocalization
{
    public const string prefsKey = "TORVOROLanguage";
    private const string english = "English";

    private static readonly object loadLock = new object();
    private static List<string> languages = new List<string>();
    private static Dictionary<string, string[]> texts = new Dictionary<string, string[]>();
    private static int currentColumn = 0;

    public static string language
    {
        get { return currentColumn < languages.Count ? languages[currentColumn] : english; }
    }

    public static void loadLocalization()
    {
        string table = TORVOROConst.localizableString;
        if (string.IsNullOrEmpty(table))
        {
            TextAsset asset = Resources.Load("Localization") as TextAsset;
            table = asset == null ? string.Empty : asset.text;
        }
        string previous = languages.Count > 0 ? language : null;
        parse(table);
        TORVOROBaseAbstract.i("Localization: " + texts.Count + " keys in " + languages.Count + " languages");
        if (previous == null || !setLanguage(previous))
        {
            currentColumn = 0;
            pushToNGUI();
        }
    }

    private static void parse(string table)
    {
        List<string> newLanguages = new List<string>();
        Dictionary<string, string[]> newTexts = new Dictionary<string, string[]>();
        string[] lines = table.TrimStart('\uFEFF').Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string[] cells = lines[i].TrimEnd('\r').Split('\t');
            if (cells[0].Length == 0)
            {
                continue;
            }
            if (newLanguages.Count == 0)
            {
                for (int c = 1; c < cells.Length; c++)
                {
                    newLanguages.Add(cells[c].Trim());
                }
                continue;
            }
            string[] values = new string[newLanguages.Count];
            for (int c = 0; c < values.Length; c++)
            {
                values[c] = c + 1 < cells.Length ? cells[c + 1].Replace("\\n", "\n") : string.Empty;
            }
            newTexts[cells[0].Trim()] = values;
        }
        lock (loadLock)
        {
            languages = newLanguages;
            texts = newTexts;
        }
    }

    /// <summary>
    /// Takes a column name, which is a key of TORVOROConst.languageDictionary ("Polski"). False, and
    /// nothing changes, when no column has that name.
    /// </summary>
    public static bool setLanguage(string name)
    {
        int column = languages.IndexOf(name);
        if (column < 0)
        {
            TORVOROBaseAbstract.w("Localization: no language " + name);
            return false;
        }
        currentColumn = column;
        PlayerPrefs.SetString(prefsKey, languages[column]);
        PlayerPrefs.Save();
        pushToNGUI();
        return true;
    }

    public static string Get(string key)
    {
        if (key == null)
        {
            return string.Empty;
        }
        string[] values;
        if (!texts.TryGetValue(key, out values))
        {
            return key;
        }
        if (currentColumn < values.Length && values[currentColumn].Length > 0)
        {
            return values[currentColumn];
        }
        int englishColumn = languages.IndexOf(english);
        if (englishColumn >= 0 && values[englishColumn].Length > 0)
        {
            return values[englishColumn];
        }
        return key;
    }

    private static void pushToNGUI()
    {
        Dictionary<string, string> current = new Dictionary<string, string>();
        foreach (string key in texts.Keys)
        {
            current[key] = Get(key);
        }
        Localization.Set(language, current);
    }
}
