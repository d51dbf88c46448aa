/*
 * Runs the boss fight area of a map. On each refresh it compares the player's field row with a
 * fixed depth; when the player crosses it, it switches the music, starts or resets the boss, and
 * empties or refills one world tile next to the digger restart point. Awake keeps the component
 * only on maps whose world part has a Beat_Boss goal, then places the platform and spawns the boss
 * prefab and six falling stones. Start runs the first reset. The static accessors answer false or
 * null when no instance exists.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossCageController : TORVOROCustomTimeRefreshScript
{
	/// <summary>
	/// Set in Awake only when the map passes the goal check; otherwise it stays null, and the
	/// static accessors rely on that.
	/// </summary>
	protected static BossCageController instance = null;

	private bool isPlayerInCage;
	private Player playerRef;
	private BossController bossCtrl;

	public Transform bossStartPos;
	public Transform fallingStoneStartPos;

	public GameObject bossPlatform;

	private bool isBossAlreadyReset;

	/// <summary>
	/// Row threshold of the cage, set to -98 in Awake, so a player at row -99 or deeper counts as
	/// inside.
	/// </summary>
	private int startDeepY;

	private ArrayList fallingStone = new ArrayList();

	public void setAsInCadeMode()
	{
		isPlayerInCage = true;
	}

	public override void customUpdate()
	{	
		// Until a player exists, the tick only fetches it and clears the cage flag, so no depth
		// check happens on that tick.
		if (playerRef == null)
		{
			playerRef = InGameController.getPlayer();
			isPlayerInCage = false;
			return;
		}

		if (playerRef.getPlayerFieldY() < startDeepY)
		{
			// Tile one right of the restart column, with the restart row negated into world
			// coordinates. While the player is inside, it is emptied on every tick unless it is
			// already empty or being dug, so it stays open even if something refills it.
			int x = PlayerController.boss().diggerRestartX + 1;
			int y = -PlayerController.boss().diggerRestartY - 1;
			MineralType mineralType = GameWorldHelper.getWorld(x, y);
			if (mineralType != MineralType.MineralDigging && mineralType != MineralType.MineralEmpty)
			{
				GameWorldHelper.updateWorld(MineralType.MineralEmpty, x, y);
			}

			if (isPlayerInCage)
			{
				return;
			}
			isPlayerInCage = true;
			FactorySound.factory().playMusic(-10);
			playBoss();
		}
		else
		{
			// Runs every tick while outside. resetBoss returns early after its first call, but the
			// scene music is requested on every tick.
			isPlayerInCage = false;
			resetBoss();
			FactorySound.factory().playMusic(SceneManager.GetActiveScene().buildIndex);
		}
	}

	private void resetBoss()
	{
		if (isBossAlreadyReset)
			return;

		TORVOROBaseAbstract.i("Outside boss cage");
		isBossAlreadyReset = true;
		bossCtrl.restartBoss(bossStartPos);
		// After a 150 delay the tile is refilled, unless the player has re-entered meanwhile: it
		// becomes unbreakable base once the boss is dead, and ground only otherwise.
		TORVOROThread.onPostStart(GC.get(), 150, () =>
		{
			if (isBossMode())
				return;

			int x = PlayerController.boss().diggerRestartX + 1;
			int y = -PlayerController.boss().diggerRestartY - 1;
			if (PlayerController.world().getBossData().wasBossKilled)
			{
				GameWorldHelper.updateWorld(MineralType.MineralImmortal_Base, x, y);
			}
			else
			{
				GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x, y);
			}
		});
	}

	private void playBoss()
	{
		isBossAlreadyReset = false;
		bossCtrl.startBoss();
	}

	public static BossCageController get()
	{
		return instance;
	}

	void Awake()
	{
		if(!checkIfThisIsCorrectMap())
		{
			Destroy(this.gameObject);
			return;
		}

		instance = this;
		TORVOROBaseAbstract.d("====== Creating " + GetType().Name + " instance =====");

		startDeepY = -98;
		updateNumberPerSecond = 1;

		Vector2 posCage = WorldRandomizerUtils.getBossCagePosition();
		posCage = GameWorld.getRecountedFieldPos((int)posCage.x, (int)posCage.y);
		bossPlatform.transform.position = new Vector3(posCage.x - 5, posCage.y);
		bossPlatform.SetActive(true);



		createBossFromResources();
		createFallingFields();
	}


	void Start()
	{
		playerRef = InGameController.getPlayer();
		resetBoss();
	}

	private bool checkIfThisIsCorrectMap()
	{
		WorldData wData = GameData.getWorldPartFor(PlayerController.world().worldPart);
		if (wData == null || wData.availableGoals == null)
			return false;
		for (int i = 0; i < wData.availableGoals.Length; i++)
		{
			if (wData.getGoalFor(i).type == GameIds.Goal_Beat_Boss)
			{
				return true;
			}
		}

		return false;
	}


	private void createBossFromResources()
	{
		try
		{
			// The prefab path is chosen by world number. Any failure is caught and logged, which
			// leaves bossCtrl null.
			GameObject go = Instantiate(Resources.Load("Bosses/boss_world_" + PlayerController.world().world, typeof(GameObject))) as GameObject;

			go.transform.SetParent(transform);
			go.transform.localScale = new Vector3(1, 1, 1);
			go.transform.localPosition = bossStartPos.position;
			go.SetActive(true);
			go.name = "Boss";
			bossCtrl = go.GetComponent<BossController>();
			bossCtrl.setParentController(this);
		}
		catch
		{
			TORVOROBaseAbstract.e("createBossFromResources - Boss doesn't exist! - " + PlayerController.world().world);
		}
	}

	private void createFallingFields()
	{
		try
		{
			for (int i = 0; i < 6; i++)
			{
				GameObject go = Instantiate(Resources.Load("Bosses/fallingStone", typeof(GameObject))) as GameObject;
				go.transform.SetParent(fallingStoneStartPos);
				go.transform.localScale = new Vector3(1, 1, 1);
				go.transform.localPosition = new Vector3(10, 0, 1);
				go.SetActive(true);
				fallingStone.Add(go.GetComponent<BossFallingStone>());
			}
		}
		catch
		{
			TORVOROBaseAbstract.e("createFallingFields - wrong path to falling stone resources");
		}
	}

	public void restartFallingFields()
	{
		for (int i = 0; i < fallingStone.Count; i++)
		{
			BossFallingStone stone = (BossFallingStone)fallingStone[i];
			stone.transform.localPosition = new Vector3(0, 0, 1);
			stone.setZOrder(i + 1);
			stone.destroyStone();
		}
	}

	public void showRandomFallingFields(int pX)
	{
		BossFallingStone firstStone = (BossFallingStone)fallingStone[0];
		firstStone.transform.localPosition = new Vector3(pX, 0, 1);
		firstStone.go();
		for (int i = 1; i < fallingStone.Count; i++)
		{
			BossFallingStone bfStone = (BossFallingStone)fallingStone[i];
			// Integer Random.Range excludes the upper bound, so x lies from pX-6 to pX+5; for
			// example, pX 20 gives 14 to 25.
			int stoneX = UnityEngine.Random.Range(pX - 6, pX + 6);
			bfStone.transform.localPosition = new Vector3(stoneX, 0, 1);
			// Drops are staggered by 10+10*i, from 20 for stone 1 up to 60 for stone 5. bfStone is
			// declared inside the loop, so each callback drops its own stone.
			TORVOROSyncThread.onPostStart(10 + 10 * i, () =>
			{
				bfStone.go();
			});
		}
	}

	public static bool isBossMode()
	{
		if (instance == null)
			return false;

		return instance.isPlayerInCage;
	}

	public static BossController getBossController()
	{
		if (instance == null)
			return null;

		return instance.bossCtrl;
	}
}
