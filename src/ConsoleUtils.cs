/*
 * Routes in-game pop-up text and found-item animations to the animation controller of
 * UIController's current UI; navigation messages also play a sound. Each method except clearAll
 * first checks that a UI exists and that its game UI is open, and otherwise does nothing.
 */
using UnityEngine;


public class ConsoleUtils
{
    private static bool isGameUIOpen()
    {
        // A missing UI counts as closed, so callers need no null check of their own.
        if (UIController.getUI() == null || !UIController.getUI().isGameUIOpened())
            return (false);
        return (true);
    }    

    public static void	onPlayTreasureFoundAnim(MineralType foundTreasureID)
	{
        if (!isGameUIOpen())
            return;
		UIController.getUI().getInGameAnimatioController().playTreasureAnim(foundTreasureID);
	}

    public static void  onPlaySpecialFoundAnim(long foundTreasureID)
    {
        if (!isGameUIOpen())
            return;
        // The id is narrowed from long to int before it is treated as a GameIds value.
        UIController.getUI().getInGameAnimatioController().playGemsAnim((GameIds)(int)foundTreasureID);
    }

	public static void	onPlayMineralFoundAnim(long foundMineralID)
	{
        if (!isGameUIOpen())
            return;
		UIController.getUI().getInGameAnimatioController().playMineralAnim(foundMineralID);
	}

	public static void	onPlayText(string text, Color color)
	{
        if (!isGameUIOpen())
            return;
		UIController.getUI().getInGameAnimatioController().playTextAnim(text, color);
	}

	public static void clearAll(){
		UIController.getUI().getInGameAnimatioController().clearAll();
	}

	public static void	onPlayTextWithIcon(Sprite iconToShow, string text, Color color){
        if (!isGameUIOpen())
            return;
		UIController.getUI().getInGameAnimatioController().playTextAnim(text, color);
	}

	public static void	onForcePlayText(string text, Color color)
	{
        if (!isGameUIOpen())
            return;
		// Time scale is forced to 1 only while the text animation starts and is restored right
		// after, so paused or slowed play keeps its scale.
		float previousTimeScale = Time.timeScale;
		Time.timeScale = 1.0f;
		UIController.getUI().getInGameAnimatioController().playTextAnim(text, color);
		Time.timeScale = previousTimeScale;
	}

	public static void	onPlayNavigationArrived()
	{
        if (!isGameUIOpen())
            return;
		FactorySound.factory().playArrivedToDestination();
		// Navigation messages come from localisation keys: green when arrived, red when the item
		// can't be found, blue while searching.
		UIController.getUI().getInGameAnimatioController().playTextAnim(TORVOROLoc.Get("console_arrived_to_destination"), Color.green);
	}

	public static void	onPlayNavigationCantFind()
	{
        if (!isGameUIOpen())
            return;
		FactorySound.factory().playCantFindItem();
		UIController.getUI().getInGameAnimatioController().playTextAnim(TORVOROLoc.Get("console_cant_find_item"), Color.red);
	}

	public static void	onPlayNavigationSearching()
	{
        if (!isGameUIOpen())
            return;
		UIController.getUI().getInGameAnimatioController().playTextAnim(TORVOROLoc.Get("console_searching"), Color.blue);
	}
}
