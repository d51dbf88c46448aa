/*
 * Tracks unlock progress for an animal's parts with one byte per slot: 0 means locked, 1 unlocked
 * and 2 done. GlobalRewardItems pairs an amount to add with the icon that shows it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AnimalPartsData
{
    public byte animalID;
    /// <summary>
    /// Fixed at 20 slots; reset and setAsDone also loop exactly 20 times.
    /// </summary>
    public byte[] partsToUnlock = new byte[20];

    public AnimalPartsData()
    {
        reset();
    }
    public AnimalPartsData(int id)
    {
        this.animalID = (byte)id;
        reset();
    }

    public void reset()
    {
        for (int i = 0; i < 20; i++)
        {

            partsToUnlock[i] = 0;
        }
    }



    public void unlock(int pos)
    {
        if (pos < 0 || pos >= partsToUnlock.Length)
        {
            return;
        }
        partsToUnlock[pos] = 1;
    }

    public void setAsDone()
    {
        for (int i = 0; i < 20; i++)
        {

            partsToUnlock[i] = 2;
        }
    }

    /// <summary>
    /// True for both 1 and 2. partID is not range-checked here, so a value outside 0–19 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public bool isUnlocked(int partID)
    {
        if (partsToUnlock[partID] >= 1)
        {
            return true;
        }
        return false;
    }

    public bool isAvailableForReward(int partID)
    {
        if (partsToUnlock[partID] == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts only state 1 across the animal's part count. Example: 3 parts in states 1,1,2 count
    /// 2, so the result is false, and after setAsDone it stays false unless the count is 0.
    /// </summary>
    public bool isAllUnlocked()
    {

        int partCount = GameData.NumberOfAnimalParts[animalID];
        int unlockedCount = 0;
        for (int i = 0; i < partCount; i++)
        {
            if (partsToUnlock[i] == 1)
            {
                unlockedCount++;
            }
        }

        if (unlockedCount == partCount)
        {
            return true;
        }
        return false;
    }

}

public class GlobalRewardItems
{
    public long toAdd;
    public Sprite icoToShow;

    public static GlobalRewardItems create(long amount, Sprite ico)
    {
        GlobalRewardItems item = new GlobalRewardItems();
        item.toAdd = amount;
        item.icoToShow = ico;
        return item;
    }

}
