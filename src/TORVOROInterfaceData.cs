using System.Collections.Generic;

/// <summary>
/// Typed key/value store filled from the data files (CSVDataLoader). Adding a key again replaces
/// its value. Readers take a default for a missing key or index; an int key also answers getFloat
/// and a float key getInt (truncated).
/// </summary>
public class TORVOROInterfaceData
{
    private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
    private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    private readonly Dictionary<string, string> strings = new Dictionary<string, string>();
    private readonly Dictionary<string, int[]> intArrays = new Dictionary<string, int[]>();
    private readonly Dictionary<string, float[]> floatArrays = new Dictionary<string, float[]>();

    public void addInt(string key, int value)
    {
        ints[key] = value;
    }

    public void addFloat(string key, float value)
    {
        floats[key] = value;
    }

    public void addString(string key, string value)
    {
        strings[key] = value;
    }

    public void addIArray(string key, int[] value)
    {
        intArrays[key] = value;
    }

    public void addFArray(string key, float[] value)
    {
        floatArrays[key] = value;
    }

    public int getInt(string key, int def)
    {
        int value;
        if (key != null && ints.TryGetValue(key, out value))
        {
            return value;
        }
        float fvalue;
        if (key != null && floats.TryGetValue(key, out fvalue))
        {
            return (int)fvalue;
        }
        return def;
    }

    public float getFloat(string key, float def)
    {
        float value;
        if (key != null && floats.TryGetValue(key, out value))
        {
            return value;
        }
        int ivalue;
        if (key != null && ints.TryGetValue(key, out ivalue))
        {
            return ivalue;
        }
        return def;
    }

    /// <summary>
    /// Null when the key is missing.
    /// </summary>
    public int[] getIArray(string key)
    {
        int[] value;
        if (key != null && intArrays.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Null when the key is missing.
    /// </summary>
    public float[] getFArray(string key)
    {
        float[] value;
        if (key != null && floatArrays.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public int getIArrayValue(string key, int index, int def)
    {
        int[] array = getIArray(key);
        if (array == null || index < 0 || index >= array.Length)
        {
            return def;
        }
        return array[index];
    }

    public float getFArrayValue(string key, int index, float def)
    {
        float[] array = getFArray(key);
        if (array == null || index < 0 || index >= array.Length)
        {
            return def;
        }
        return array[index];
    }
}
