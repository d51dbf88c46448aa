/*
 * Shows puzzle animal parts. onAwake fixes the animal type and sets the bones counter, and each
 * show makes each part object visible only if that part index is unlocked for the animal.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleAnimalGUI : RapidPanel
{
	public UILabel lNothingFound;
	public List<GameObject> animalPartsFromObj = new List<GameObject>();

	public IcoValueScript icoNumberOfBones;
	private PuzzleAnimalType puzzleWorldPart;

	public override void onAwake(TORVOROData data)
	{
		puzzleWorldPart = PuzzleAnimalType.PuzzleMamut;
		icoNumberOfBones.initAsText(GameIds.Ico_Puzzle, "0 / " + animalPartsFromObj.Count);
	}

	public override void onShowUpdate()
	{
		refreshAnimal();
		icoNumberOfBones.refreshAsText("3 / " + animalPartsFromObj.Count);
	}

	private void refreshAnimal()
	{ 
		// List order defines the part index passed to the unlock check.
		for (int i = 0; i < animalPartsFromObj.Count; i++)
		{
			GameObject animalPart = animalPartsFromObj[i];

			if (GC.game().isPuzzleAnimalPartUnlocked(i, puzzleWorldPart))
			{
				animalPart.SetActive(true);
			}
			else
			{
				animalPart.SetActive(false);
			}
		}
	}
}
