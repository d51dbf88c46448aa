/*
 * Loads an animal skeleton prefab from Resources by its numeric type and tints each bone sprite by
 * whether that part is unlocked. Its static helpers count unlocked parts against
 * GameData.NumberOfAnimalParts so the puzzle panel can decide between nothing found, still
 * incomplete, and ready to claim. updateBonesAs must be called on the new instance before its
 * bones show the current state.
 */
using UnityEngine;

public class BonesUpdaterScript : MonoBehaviour
{
	public UI2DSprite[] bonesSprites;

	private PuzzleAnimalType animalID;

	public static GameObject loadAnimalAs(PuzzleAnimalType newAnimID) {
		// The resource path ends with the type's byte value, so type 2 loads "Bones/animal_2".
		GameObject animalPrefab = (GameObject)Resources.Load("Bones/animal_" + (byte)newAnimID, typeof(GameObject));
		return Instantiate(animalPrefab, Vector3.zero, Quaternion.identity);
	}
    
    public static bool isAwailableForClaim(int animalID)
    {
        return GC.game().isAvailableRewardForPuzzleAnimal((PuzzleAnimalType)animalID);
    }

    public static bool isAvailableForUnlock(int animalID)
    {
        int bonesAvailable = 0;
		for (int i = 0; i < GameData.NumberOfAnimalParts [animalID]; i++) {
            if (GC.game().isPuzzleAnimalPartUnlocked(i, (PuzzleAnimalType)animalID)){bonesAvailable++;}
        }
        // True only when the unlocked count equals the part count, so an animal with zero parts
        // counts as complete.
        return bonesAvailable == GameData.NumberOfAnimalParts [animalID];
    }

	public static int getNumberOfUnlockedParts(int animalID)
	{
		int unlockedParts = 0;
		for (int i = 0; i < GameData.NumberOfAnimalParts [animalID]; i++) {
			if (GC.game().isPuzzleAnimalPartUnlocked(i, (PuzzleAnimalType)animalID)) {
				unlockedParts++;
			}
		}
		return unlockedParts;
	}

	public void updateBonesAs(PuzzleAnimalType newType)
	{
		animalID = newType;
		int cnt = 0;
		// Sprite index i is used as the part index, so the order of bonesSprites must match the
		// part numbering.
		for (int i = 0; i < bonesSprites.Length; i++)
		{
			bool state = GC.game().isPuzzleAnimalPartUnlocked(i, animalID);

			if (state) {
				cnt++;
				bonesSprites[i].color = Color.white;
				bonesSprites[i].alpha = 1.0f;
			} else {
				// Locked bones show as a faint black silhouette at 15% alpha, and unlocked ones
				// fully white.
				bonesSprites[i].color = Color.black;
				bonesSprites[i].alpha = 0.15f;
			}
		}
	}
}
