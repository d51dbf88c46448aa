// Stand-in for NGUI's Localization (NGUI UI library, not rebuilt): Get returns the text for the current
// language from a dictionary the game hands over with Set, or the key itself when it is not known.
using System.Collections.Generic;

public static class Localization
{
    private static readonly Dictionary<string, Dictionary<string, string>> languages =
        new Dictionary<string, Dictionary<string, string>>();

    public static string language { get; set; } = "English";

    public static void Set(string languageName, Dictionary<string, string> dictionary)
    {
        languages[languageName] = new Dictionary<string, string>(dictionary);
        language = languageName;
    }

    public static string Get(string key)
    {
        Dictionary<string, string> dict;
        string value;
        if (key != null && languages.TryGetValue(language, out dict) && dict.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }
}
