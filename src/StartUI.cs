/*
 * Steps through a sequence of comic objects, activating one more with each Next click. After the
 * last one, or on skip, it marks the city to open ads and loads the city scene. Awake hides every
 * entry and starts from the first.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class StartUI : TORVOROGuiPanelInterface
{
    public GameObject[] comicsTable;

    private int activeComics = 0;

    private void Awake()
    {
        activeComics = 0;
        hideAll();
    }

    private void hideAll()
    {
        for (int i = 0; i < comicsTable.Length; i++)
        {
            comicsTable[i].SetActive(false);
        }
    }

    public void showNext()
    {
        // Once every comic is shown, the next click leaves for the city; with 3 comics, the fourth
        // click loads the scene.
        if (activeComics >= comicsTable.Length)
        {
            showGameOrMenu();
            return;
        }
        // Earlier comics stay active, so the pages stack.
        comicsTable[activeComics].SetActive(true);
        activeComics++;
    }

    public void onClickedSkipStory()
    {
        // Skipping saves the config before loading, but the normal end does not.
        GC.get().saveConfig();
        showGameOrMenu();
    }


    public void showGameOrMenu()
    {
		GC.get().needToOpenInCity = ToOpenInCityIds.OPEN_ADS;
		GC.get().onLoadScene(RSceneIds.CITY, true);
    }

    public void onClickedNext()
    {
        showNext();
    }
}
