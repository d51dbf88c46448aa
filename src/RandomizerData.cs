/*
 * Parses '|'-separated entries of type,fromDepth,toDepth,percent into RandomizerData, storing each
 * type minus 1000 and marking types below 31 after that shift as minerals. Fields left out default
 * to depths 0 to 1000 and 100 percent.
 */
using UnityEngine;
using System;

public class RandomizerData
{
    public bool isMineral = false;
    private RandomizerData(int typeOfDataForMaps, int fromL, int toL, int avability = 100)
    {
        typeOfDataForMap = typeOfDataForMaps - 1000;
        fromDepth = fromL;
        toDepth = toL;
        avabilityPercent = avability;
    }
    public int fromDepth;
    public int typeOfDataForMap = 249;
    public int toDepth = 1000;
    public int avabilityPercent = 100;
    public static RandomizerData[] create(string availableString)
    {
        
        string[] splitted = availableString.Split('|');
        int length = splitted.Length;
        // Only one trailing empty entry shrinks the array; an empty entry elsewhere is skipped and
        // leaves a null slot at its index. An empty input string gives an empty array.
        if (splitted[length - 1].Length <= 0)
            length--;

        RandomizerData[] data = new RandomizerData[length];
        for (int i = 0; i < splitted.Length; i++)
        {
            if (splitted[i].Length <= 0)
                continue;

            string[] dataAv = splitted[i].Split(',');
            if (dataAv.Length == 0) continue;

            RandomizerData loadedData;
            // For example "1005,10,200" gives type 5, depths 10 to 200, 100 percent, and a
            // mineral; fields past the fourth are ignored.
            if (dataAv.Length == 1)
                loadedData = new RandomizerData(int.Parse(dataAv[0].Trim()), 0, 1000,100);
            else if (dataAv.Length == 2)
                loadedData = new RandomizerData(int.Parse(dataAv[0].Trim()), int.Parse(dataAv[1].Trim()), 1000,100);
            else if (dataAv.Length == 3)
                loadedData = new RandomizerData(int.Parse(dataAv[0].Trim()), int.Parse(dataAv[1].Trim()), int.Parse(dataAv[2].Trim()), 100);
            else
                loadedData = new RandomizerData(int.Parse(dataAv[0].Trim()), int.Parse(dataAv[1].Trim()), int.Parse(dataAv[2].Trim()), int.Parse(dataAv[3].Trim()));

            if (loadedData.typeOfDataForMap >= 31)
                loadedData.isMineral = false;
            else
                loadedData.isMineral = true;

            data[i] = loadedData;
        }
        return data;
    }
    /// <summary>
    /// The type is shifted down by 1000 here too.
    /// </summary>
    public static RandomizerData createAs(int type, int from, int to, int avability)
    {
        return new RandomizerData(type, from, to, avability);
    }
}
