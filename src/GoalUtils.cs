/*
 * Writes goal values into a SaveWorld by adding to them, overwriting them, or keeping the larger
 * of the old and new value.
 */
using UnityEngine;
using System;

public class GoalUtils {

	public static void    updateDiggingDeepGoal(SaveWorld activeWorld, int ID, int newValue) {
		// Depth is compared as a magnitude, e.g. a saved 40 and a new -55 stores 55. Equal values
		// are rewritten, and Math.Abs throws OverflowException on int.MinValue.
		newValue = Math.Abs(newValue);
		long saveValue = activeWorld.getGoalValueFor(ID);
		if(saveValue > newValue ) {
			return;
		}
		activeWorld.setGoalFor((uint)newValue, ID);
	}

	public static void    updateDiggingFieldCountGoal(SaveWorld activeWorld, int ID, int toAdd) {
		updateGoalWorldValueFor(activeWorld, ID, toAdd);
	}

	public static void  updateGoalWorldValueFor(SaveWorld activeWorld, int ID, int toAdd) {
		activeWorld.upgradeGoalFor((uint)toAdd, ID);
	}

	public static void  setGoalWorldValueIfBiggerThanBeforeFor(SaveWorld activeWorld, int ID, long newValue) {
		long    saveValue = activeWorld.getGoalValueFor(ID);
		if(saveValue >= newValue) {
			return;
		}
		activeWorld.setGoalFor((uint)newValue, ID);
	}

	public static void	setNewGoalWorldValueFor(SaveWorld activeWorld, int ID, long newValue){
		activeWorld.setGoalFor ((uint)newValue, ID);
	}
}
