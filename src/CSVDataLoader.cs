/*
 * Parses tab-separated game data text into GameData lists and the global data store. Each file
 * comes from a copy saved under data/ and decrypted with AesEncryptor.DecryptIV, or else from the
 * Resources asset of the same name under Data/. loadData reads the diggers file, whose sections
 * are named by a header row and closed by a blank row. Rows of the ACTIONS, DIGGER, REWARDS and
 * DAILY sections are gathered in tempData and parsed as one block when their section closes.
 * loadWorldData rebuilds the world part list from a world file.
 */
using UnityEngine;
using AvoEx;
using System.Text;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Globalization;

public class CSVDataLoader {
	private List<string[]> tempData; // Often use for temp actions data;

    // ----------------------------------------
    // LOAD FROM LOCAL
    // ----------------------------------------
    protected static string checkAndLoadFileFromLocal(string fileName, byte[] vector)
    {
        // Try to load file data that is already saved locally
        if (!TORVOROFilesUtils.ExistSave(fileName, "data/"))
        {
            // The Resources asset is used when no saved copy exists, when the saved copy can't be
            // read, or when decryption returns null.
            TextAsset textAsset = (TextAsset)Resources.Load("Data/" + fileName);
            return textAsset.text;
        }
        else
        {
            byte[] fileData = TORVOROFilesUtils.LoadFastBinary(fileName, "data/");
            if (fileData == null)
            {
                TextAsset textAsset = (TextAsset)Resources.Load("Data/" + fileName);
                return textAsset.text;
            }
            // The vector passed down from the public loaders is the IV, and the decrypted bytes
            // are read as UTF-8.
            fileData = AesEncryptor.DecryptIV(fileData, vector);
            if (fileData == null)
            {
                TextAsset textAsset = (TextAsset)Resources.Load("Data/" + fileName);
                return textAsset.text;
            }
            return Encoding.UTF8.GetString(fileData);
        }
    }

    // ----------------------------------------
    // DEBUG METHOD
    // ----------------------------------------
    public static void testLoadCSVData(byte[] vector)
    {
        CSVDataLoader loader = new CSVDataLoader();
        loader.loadWorldData(checkAndLoadFileFromLocal("Digger2 - World0", vector));
    }

    // ----------------------------------------
    // LOAD FROM CSV
    // ----------------------------------------
    public static void	loadCSVData(byte[] vector)
	{
		CSVDataLoader	loader = new CSVDataLoader();
        loader.loadData(checkAndLoadFileFromLocal("Digger2 - Diggers", vector));

		// World 0's file is loaded when there is no player controller or world yet; otherwise the
		// current world's file is picked.
		int	loadID = 0;
		if(PlayerController.get() != null && PlayerController.world() != null){
			loadID = PlayerController.world().world;
		}
        
        loader.loadWorldData(checkAndLoadFileFromLocal("Digger2 - World" + loadID, vector));
    }

    public static void reloadCSVDataForWorld(byte[] vector, int newWorld)
    {
        CSVDataLoader loader = new CSVDataLoader();
        loader.loadWorldData(checkAndLoadFileFromLocal("Digger2 - World" + newWorld, vector));
    }

    public void	loadData(string loadedAsset)
	{
		if (loadedAsset == null) {
			return;
		}

		long	st = TORVOROUtils.getTimeInMiliseconds();
		CSVData	currentData = CSVData.None;
		// Windows line endings are tried first; a single line or an empty first line means the
		// text used plain newlines instead.
		string[]	lines = loadedAsset.Split (new string[]{"\r\n"}, StringSplitOptions.None);
		if (lines == null || lines.Length <= 1 || lines [0].Length == 0) {
			lines = loadedAsset.Split (new string[]{ "\n" }, StringSplitOptions.None);
		}
		for (int i = 0; i < lines.Length; i++) {
			string[]	currentValue = lines [i].Split ('\t');
			int	size = currentValue[0].Length;
			// A blank first cell closes the open section and parses its gathered rows, so a
			// section's rows are parsed only when a blank row follows them. DAILY rows are dropped
			// without being parsed.
			if (size == 0 && currentData != CSVData.None) {
				switch(currentData){
				case CSVData.Actions:
					parseActions ();
					break;
				case CSVData.Diggers:
					parseDiggers ();
					break;
				case CSVData.Rewards:
					parseRewards ();
					break;
				case CSVData.Daily:
					tempData?.Clear ();
					break;
				}
				currentData = CSVData.None;
				continue;
			}
			if (size == 0) {
				continue;
			}
			if (currentData == CSVData.None) {
				string	sectionName = currentValue[0];
				if (sectionName == "GLOBAL") {
					currentData = CSVData.Global;
				}
				else if (sectionName == "ACTIONS") {
					currentData = CSVData.Actions;
				}
				else if (sectionName == "DIGGER") {
					currentData = CSVData.Diggers;
				}
				else if (sectionName == "REWARDS") {
					currentData = CSVData.Rewards;
				}
				else if (sectionName == "DAILY") {
					currentData = CSVData.Daily;
				}
			}
			else if (currentData == CSVData.Global) {
				// GLOBAL rows are parsed at once, with key, type and value in columns 0, 1 and 2,
				// passed in the argument order parseGlobalData declares.
				parseGlobalData (currentValue [0], currentValue [2], currentValue [1]);
			}
			else {
				addToTemp (currentValue);
			}
		}
		long	ed = TORVOROUtils.getTimeInMiliseconds();
		TORVOROBaseAbstract.i ("Digger parsing time: " + (ed-st));
	}

	private void	parseRewards(){
		// Row 0 gives a name in column 0 and, from column 2 on, one comma list per entry with a
		// number for each day; row 1 does the same for a second name. Each list needs at least
		// REWARD_DAYS numbers. If REWARD_DAYS were 3, "5,10,20" would give day 1 the value 5 and
		// day 3 the value 20.
		int	maxValues = tempData [0].Length;
		for (int i = 2; i < maxValues; i++) {
			if(i > 1){
				if (tempData [0] [i].Length == 0) {
					break;
				}
			}
			List<RewardData> rewardsInDay = new List<RewardData> ();
			string	firstUp = tempData [0] [0];
			int[]	firstData = toInt (tempData [0] [i]);;
			string	secondUp = tempData [1] [0];
			int[]	secondData = toInt (tempData [1] [i]);
			for (int w = 0; w < DiggerGameConfig.REWARD_DAYS; w++) {
				RewardData	reward = new RewardData ();
				reward.addInt ("day", w + 1);
				reward.addInt (firstUp, firstData[w]);
				reward.addInt (secondUp, secondData[w]);
				rewardsInDay.Add (reward);
			}
			GameData.rewardsArray.Add(rewardsInDay);
		}
		tempData.Clear ();
	}

	private void	parseDiggers(){
		int	maxValues = tempData[0].Length;
		// Columns from 2 on each hold one digger: an empty row-0 cell ends the table and "0" skips
		// the column. Rows 1 onward give the key, the type and that column's value, so row 0
		// itself is never stored.
		for (int i = 2; i < maxValues; i++) {
			DiggerData diggerToAdd = new DiggerData ();
			if (tempData [0] [i].Length == 0) {
				break;
			}
			if (tempData [0] [i] == "0") {
				continue;
			}
			for (int q = 1; q < tempData.Count; q++) {
				string	key = tempData[q][0];
				string	type = tempData[q][1];
				string	value = tempData[q][i];
				addFromCSV(key, value, type, diggerToAdd);
			}
			GameData.diggersArray.Add(diggerToAdd);
		}
		tempData.Clear ();
	}

	private void	addToTemp(string[] value){
		if (tempData == null) {
			tempData = new List<string[]> ();
		}
		tempData.Add (value);
	}

	private void	parseActions(){
		int	maxValues = tempData[0].Length;
		// Actions use the same column layout as parseDiggers.
		for (int i = 2; i < maxValues; i++) {
			ActionData actionToAdd = new ActionData ();
			if (tempData [0] [i].Length == 0) {
				break;
			}
			if (tempData [0] [i] == "0") {
				continue;
			}
			for(int q = 1; q < tempData.Count; q++){
				string	key = tempData[q][0];
				string	type = tempData[q][1];
				string	value = tempData[q][i];
				addFromCSV(key, value, type, actionToAdd);
			}
			// Action types are offset by 200 from their ID, so ID 5 becomes GameIds value 205.
			actionToAdd.type = (GameIds)(actionToAdd.ID + 200);
			GameData.actionsArray.Add(actionToAdd);
		}
		tempData.Clear ();
	}

	private void	addFromCSV(string key, string value, string type, TORVOROInterfaceData whereAdd){
		// Empty cells are skipped with a warning, which leaves that key unset on the object.
		if (value.Length == 0) {
			TORVOROBaseAbstract.w ("Skiping specyfic: " + key + " is empty");
			return;
		}
		// Type codes are a or ai for int lists, af for float lists, and i, f and s for single
		// values. Floats use the invariant culture, so the decimal mark is always a dot, and
		// unknown codes are logged as errors.
		if (type == "a" || type == "ai") {
			whereAdd.addIArray (key, toInt (value));
		} else if (type == "af") {
			whereAdd.addFArray (key, toFloat (value));
		}else if (type == "i") {
			whereAdd.addInt (key, int.Parse (value));
		} else if (type == "f") {
			whereAdd.addFloat (key, float.Parse (value, CultureInfo.InvariantCulture));
		}else if (type == "s") {
			whereAdd.addString (key, value);
		} else {
			TORVOROBaseAbstract.e ("Unsuported type: " + type + " withKey " + key);
		}
	}
		
	private void		parseGlobalData(string key, string value, string type){
		if (value.Length == 0) {
			TORVOROBaseAbstract.w ("Skiping global: " + key + " is empty");
			return;
		}
		if (type == "a" || type == "ai") {
			TORVORO.data().addIArray (key, toInt (value));
		} else if (type == "i") {
			TORVORO.data().addInt (key, int.Parse (value));
		} else if (type == "f") {
			TORVORO.data().addFloat (key, float.Parse (value, CultureInfo.InvariantCulture));
		} else if(type == "af"){
			TORVORO.data ().addFArray (key, toFloat (value));
		}else if (type == "s") {
			TORVORO.data().addString (key, value);
		} else if(type == "c1"){
			addRewardsRandomTable(key, value);
		}else {
			TORVOROBaseAbstract.e ("Unsuported global type: " + type + " withKey " + key);
		}
	}

	private void	addRewardsRandomTable(string key, string value){
		// The value is "id,value" pairs split by '|', e.g. "12,30|7,10" adds two entries, and
		// cells without exactly two parts are skipped. Only the key dailyRewardsGlobalList fills
		// the global list; every other key fills the game list.
		string[] currentValue = value.Split ('|');
		bool	isGlobal = key == "dailyRewardsGlobalList" ? true : false;
		for (int i = 0; i < currentValue.Length; i++) {
			string[]	currentCell = currentValue [i].Split (',');
			if (currentCell == null || currentCell.Length != 2) {
				continue;
			}
			RandomRewardsData	data = new RandomRewardsData ((GameIds)int.Parse (currentCell [0]), int.Parse (currentCell [1]));
			if (isGlobal) {
				GameData.randomGlobalData.Add (data);
			} else {
				GameData.randomGameData.Add (data);
			}
		}
		// Entries are appended to the existing list, and then the whole list is re-sorted by
		// randVal in ascending order.
		if (isGlobal) {
			GameData.randomGlobalData = GameData.randomGlobalData.OrderBy (o => o.randVal).ToList();
		} else {
			GameData.randomGameData = GameData.randomGameData.OrderBy (o => o.randVal).ToList();
		}
	}
	public string removeSpecialCharacters(string str )
	{
		StringBuilder sb = new StringBuilder();
		foreach (char c in str)
		{
			if(c != '"')
				sb.Append(c);
		}
		return sb.ToString();
	}

	public void	loadWorldData(string loadedAsset)
	{
		if (loadedAsset == null) {
			return;
		}
		// Each call replaces the world part list, whereas loadData only appends to its lists.
		GameData.worldPartArray = new List<WorldData> ();
		long	st = TORVOROUtils.getTimeInMiliseconds();
		CSVData	currentData = CSVData.None;
		string[]	lines = loadedAsset.Split (new string[]{"\r\n"}, StringSplitOptions.None);
		if (lines == null || lines.Length <= 1 || lines [0].Length == 0) {
			lines = loadedAsset.Split (new string[]{ "\n" }, StringSplitOptions.None);
		}

		for (int i = 0; i < lines.Length; i++) {
			string[]	currentValue = lines [i].Split ('\t');
			if (currentValue[0].Length == 0) // Skip empty rows
				continue;
			// A row with empty columns 2 and 3 is a header, so every non-blank row needs at least
			// four columns. WT opens the world-type section, other headers leave the current
			// section unchanged, and data rows that come before WT are ignored.
			if (currentValue[2].Length == 0 && currentValue[3].Length == 0) {
				if (currentValue [0] == "WT") {
					currentData = CSVData.WorldTypes;
				}
			} else {
				if (currentData != CSVData.WorldTypes)
					continue;
				// Columns 0 to 4 are required, and column 0 must parse as an int; columns 5 to 7
				// become null when the row is shorter.
				WorldData	world = new WorldData (
					int.Parse(currentValue[0]),
					currentValue[1],
					currentValue[2],
					currentValue[3],
					currentValue[4],
					currentValue.Length >= 6 ? currentValue[5] : null,
					currentValue.Length >= 7 ? currentValue[6] : null,
					currentValue.Length >= 8 ? currentValue[7] : null);
				if (world != null) {
					GameData.worldPartArray.Add (world);
				}
			}
		}
		long	ed = TORVOROUtils.getTimeInMiliseconds();
		TORVOROBaseAbstract.i ("World time: " + (ed-st));
	}

	private int[]	toInt(string dataInput){
		string[]	words = dataInput.Split (',');
		int[]	result = new int[words.Length];
		for (int i = 0; i < words.Length; i++) {
			result [i] = int.Parse (words [i]);
		}
		return result;
	}

	private bool[]	toBool(string dataInput){
		string[]	words = dataInput.Split (',');
		bool[]	result = new bool[words.Length];
		for (int i = 0; i < words.Length; i++) {
			if (words [i] == "1") {
				result [i] = true;
			} else {
				result [i] = false;
			}
		}
		return result;
	}

	private long[]	toLong(string dataInput){
		string[]	words = dataInput.Split (',');
		long[]	result = new long[words.Length];
		for (int i = 0; i < words.Length; i++) {
			result [i] = long.Parse (words [i]);
		}
		return result;
	}

	private float[]	toFloat(string dataInput){
		string[]	words = dataInput.Split (',');
		float[]	result = new float[words.Length];
		for (int i = 0; i < words.Length; i++) {
			// A trailing f is stripped, so values written like 1.5f still parse.
			result [i] = float.Parse (words [i].Replace("f", string.Empty), CultureInfo.InvariantCulture);
		}
		return result;
	}
}
