/*
 * Tracks per-world achievement states in the byte list achievementList from GC.game(), with one
 * slot per MineralType at index worldID * WORLD_OFFSET + mineral. resetAchievement sets a slot to
 * 1, unlockAchievement moves it to IS_UNLOCKED (2) and claimAchievement moves it to WAS_CALIMED
 * (3). checkAchievementsAvability sets slots that have no sprite to 0. Every read goes through
 * getAchievementValue, whose -1 for an out-of-range id is below every state the callers test for.
 */
using UnityEngine;
using System;

public class AchievementsUtils : MonoBehaviour {
	private static int IS_UNLOCKED = 2;
	private static int WAS_CALIMED = 3;
	/// <summary>
	/// World 2 with mineral 5 maps to slot 125, so mineral values must stay below 60 to remain
	/// inside their own world's block.
	/// </summary>
	public static int WORLD_OFFSET = 60;

	public static Sprite getCorrectMineralSprite(MineralType mineralUnlocked){
		if (mineralUnlocked >= MineralType.MineralBrokenAmetyst && mineralUnlocked <= MineralType.MineralBrokenDiamond) {
			return FactoryWorldEarthSprite.factory().getMineral((byte)mineralUnlocked);
		}else if (mineralUnlocked >= MineralType.TreasureBullDog && mineralUnlocked <= MineralType.TreasureAmphora) {
			// Treasure ids start after the minerals, so TreasureBullDog is subtracted to index the treasure
			// sprite list.
			return FactoryWorldEarthSprite.factory().getTreasure((byte)mineralUnlocked - (int)MineralType.TreasureBullDog);
		}
		return null;
	}

	private static int getAchievementValue(int iD){
		if (iD < 0) {
			return -1;
		}
		byte[] achievements = GC.game().achievementList;
		if (achievements == null || achievements.Length <= iD) {
			return -1;
		}
		return achievements [iD];
	}

	public static bool isAchievementUnlocked(int worldID, MineralType mineralID){
		int id = worldID * WORLD_OFFSET + (byte)mineralID;
		// Types at or past Count report unlocked here, and claimed below, without reading the list
		// at all.
		if ((byte)mineralID >= (byte)MineralType.Count) {
			return true;
		}
		if (getAchievementValue(id) >= IS_UNLOCKED) {
			return true;
		}
		return false;
	}

	public static bool isAchievementClaimed(int worldID, MineralType mineralID){
		int id = worldID * WORLD_OFFSET + (byte)mineralID;
		if ((byte)mineralID >= (byte)MineralType.Count) {
			return true;
		}
		if (getAchievementValue(id) == WAS_CALIMED) {
			return true;
		}
		return false;
	}

	public static bool unlockAchievement(int worldID, MineralType mineralID){
		if ((byte)mineralID < 0 || (byte)mineralID >= (byte)MineralType.Count) {
			return false;
		}
		int id = worldID * WORLD_OFFSET + (byte)mineralID;
		int state = getAchievementValue(id);
		// Missing (-1), unavailable (0), unlocked and claimed slots are left as they are, so a
		// repeated call returns false.
		if (state == IS_UNLOCKED || state == WAS_CALIMED || state < 1) {
			return false;
		}
		TORVOROBaseAbstract.i("Unlocking achievement checking for: "+mineralID+" ID: "+id);
		GC.game().achievementList [id] = (byte)IS_UNLOCKED;
		return true;
	}

	public static bool claimAchievement(int worldID, MineralType mineralID){
		int id = worldID * WORLD_OFFSET + (byte)mineralID;
		if ((byte)mineralID >= (byte)MineralType.Count) {
			return false;
		}
		int state = getAchievementValue(id);
		// Only an unlocked slot can be claimed.
		if (state == IS_UNLOCKED) {
			GC.game().achievementList [id] = (byte)WAS_CALIMED;
			return true;
		}
		return false;
	}

	public static void resetAchievement(){

		// This also raises slots that checkAchievementsAvability had zeroed back to 1.
		for(int i = 0; i < GC.game ().achievementList.Length; i++){
			GC.game ().achievementList [i] = 1;
		}

	}

	public static int getAchievementCountForWorld(int worldID){
		int count = 0;
		int from = worldID * WORLD_OFFSET;
		int to = WORLD_OFFSET + WORLD_OFFSET * worldID;
		// For world 1 this scans indices 60 to 119 and counts every slot that is at least 1 and
		// not claimed, so locked and unlocked slots both count.
		for (int i = from; i < to; i++) {
			int state = getAchievementValue (i);
			if (state == WAS_CALIMED || state < 1) {
				continue;
			}
			count++;
		}
		return count;
	}

	public static int achievementPosToID(int achievementPosition){
		return achievementPosition;
	}

	public static MineralType getNextNonEmptyAchievementFor(int worldID, MineralType mineralLastId){
		int from = worldID * WORLD_OFFSET;
		// MineralEmpty starts the scan at the world's first slot; any other value starts just
		// after it, e.g. world 1 after mineral 4 starts at index 65.
		if (mineralLastId != MineralType.MineralEmpty) {
			from = (byte)mineralLastId + from + 1;
		}
		int to = WORLD_OFFSET + WORLD_OFFSET * worldID;
		for (int i = from; i < to; i++) {
			int state = getAchievementValue (i);
			if (state == WAS_CALIMED || state < 1) {
				continue;
			}
			// The slot index is made relative to the world's block, so it names the mineral.
			return (MineralType)(byte)(i - worldID * WORLD_OFFSET);
		}
		// MineralDeath means no later slot in the world is both available and unclaimed.
		return MineralType.MineralDeath;
	}

	public static void checkAchievementsAvability(){
		// Check if factory exist, if not do not update
		if(FactoryWorldEarthSprite.factory () == null){
			return;
		}

		for (int i = 0; i < GC.game ().achievementList.Length; i++) {
			// Indices within each world's block from TreasureBullDog upward are checked as
			// treasures, lower ones as minerals; slots without a sprite become unavailable.
			int slot = i % WORLD_OFFSET;
			if (slot >= (int)MineralType.TreasureBullDog) {
				if (FactoryWorldEarthSprite.factory ().getTreasure (slot - (int)MineralType.TreasureBullDog) == null) {
					// This only lowers slots to 0; nothing here raises a slot back once its sprite
					// appears.
					GC.game ().achievementList [i] = 0;
				}	
			} else {
				if(FactoryWorldEarthSprite.factory ().getMineral (slot) == null){
					GC.game().achievementList[i] = 0;
				}
			}
		}
	}
}
