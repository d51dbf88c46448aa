using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cache of fonts loaded from Resources; emptied on every scene load so fonts of the old scene can
/// go.
/// </summary>
public class TORVOROFontMgr
{
    private static TORVOROFontMgr instance;
    private readonly Dictionary<string, Object> fonts = new Dictionary<string, Object>();

    public static TORVOROFontMgr mgr()
    {
        if (instance == null)
        {
            instance = new TORVOROFontMgr();
        }
        return instance;
    }

    public void clearFonts()
    {
        fonts.Clear();
    }
}
