/*
 * Holds static game-wide settings: a story-skip flag, a set of UI colours, the save file names and
 * default task strings. Its awake hook does nothing.
 */
using UnityEngine;

public class DefaultValues: TORVOROGameSettings {
    
    /// <summary>
    /// Developer == 1, else == 0
    /// </summary>
    public static int SKIP_STORY = 0;
	
    public static Color RED_DARK = new Color(174f/256f, 29f/256f, 29f/256f);
	public static Color CREAM = new Color(255f/256f, 249f/256f, 190f/256f);
	public static Color BROWN = new Color(86f/256f, 40f/256f, 7f/256f);
	public static Color BLUE = new Color(0f/256f, 204f/256f, 255f/255f);
	public static Color ORANGE = new Color(255f/255f, 148f/256f, 41f/256f);
	
	//Don't change this, used for saving
	public static string[] fileNames = new string[] {
		"gameConfigSave",
	};
	
	/// <summary>
	/// Each entry is a pipe-separated string of seven fields.
	/// </summary>
	public static string[] defaultTasks = new string[]{
		"1|1|1|1|1|1|12",
		"1|1|1|1|1|1|85",
		"1|1|1|1|1|1|45",
		"1|1|1|1|1|1|12",
	};

	protected override void onAwake()
	{
	}
}
