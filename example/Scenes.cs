using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the scenes: Unity would load them from scene files, here each build index has a
/// builder that creates the root objects and the scripts the game's code expects. Every object is a
/// blank placeholder, so the scripts' inspector fields are filled with placeholders too.
/// </summary>
public static class Scenes
{
    /// <summary>The world preview scene, which Unity's editor opens (the game never loads it).</summary>
    public const int Tools = 6;

    public static void Register()
    {
        SceneManager.RegisterScene(0, BuildBoot);
        SceneManager.RegisterScene(RSceneIds.CITY, BuildCity);
        SceneManager.RegisterScene(RSceneIds.GAME, BuildGame);
        SceneManager.RegisterScene(3, BuildMap);
        SceneManager.RegisterScene(SceneType.GAME_ICE, BuildGameWorld);
        SceneManager.RegisterScene(SceneType.GAME_MAP_ICE, BuildMapWorld);
        SceneManager.RegisterScene(Tools, BuildTools);
    }

    private static T Add<T>(string name) where T : Component
    {
        return UnityHost.CreatePlaceholder(name).GetComponent<T>();
    }

    private static void BuildBoot()
    {
        FactorySound sound = Add<FactorySound>("Sound");
        sound.efxTable = BlankClips("efx", 41);
        sound.musicTable = BlankClips("music", 3);
        sound.gameObject.GetComponent<TORVOROSoundManager>();
        GameObject sprites = UnityHost.CreatePlaceholder("Sprites");
        sprites.GetComponent<GlobalSprites>();
        sprites.GetComponent<FactorySprite>();
        GameObject ads = UnityHost.CreatePlaceholder("Ads");
        ads.GetComponent<GameAds>();
        ads.GetComponent<TORVOROOurAds>();
        Add<UIRoot>("UI Root");
        GameObject gc = UnityHost.CreatePlaceholder("GC");
        gc.GetComponent<UnityMainThreadDispatcher>();
        gc.GetComponent<GC>();
        Add<StartSceneController>("StartSceneController");
    }

    /// <summary>Blank clips named after their table and slot, so the clip that plays can be read back.</summary>
    private static AudioClip[] BlankClips(string table, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = new AudioClip { name = table + " " + i };
        }
        return clips;
    }

    private static void BuildCity()
    {
        Add<UIRoot>("UI Root");
        Add<CitySC>("CitySC");
        Add<StartGameScript>("StartGameScript");
    }

    private static void BuildGame()
    {
        Add<UIRoot>("UI Root");
        Add<PhoneSC>("PhoneSC");
    }

    /// <summary>The world's sprite factory with a blank sprite for each mineral and treasure of the ice world.</summary>
    private static void AddWorldSprites()
    {
        FactoryWorldEarthSprite sprites = Add<FactoryWorldEarthSprite>("FactoryWorldEarthSprite");
        sprites.worldMinerals = BlankSprites((int)MineralType.TreasureBullDog);
        sprites.worldTreasures = BlankSprites(MineralType.TreasureAmphora - MineralType.TreasureBullDog + 1);
    }

    private static Sprite[] BlankSprites(int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
        }
        return sprites;
    }

    private static void BuildGameWorld()
    {
        AddWorldSprites();
        GameObject controller = UnityHost.CreatePlaceholder("InGameController");
        GameObject player = UnityHost.CreatePlaceholder("Player1");
        player.tag = "Player";
        player.transform.SetParent(controller.transform);
        player.GetComponent<Player>();
        InGameController inGame = controller.GetComponent<InGameController>();
        // The scene's one world, in place of the blank one the placeholder gave the field.
        inGame.gameWorld.gameObject.SetActive(false);
        Object.Destroy(inGame.gameWorld.gameObject);
        inGame.gameWorld = RunPrefabs.World();
        FinishPrefabs.PlaceBossCage(Add<BossCageController>("BossCage"));
        Add<GameSC>("GameSC");
    }

    private static void BuildMap()
    {
        Add<UIRoot>("UI Root");
        Add<MapSC>("MapSC");
    }

    private static void BuildMapWorld()
    {
        AddWorldSprites();
        // The map's window of fields follows the camera the player drags.
        Transform camera = Add<MapMovableCameraScript>("MapCamera").transform;
        GameObject map = UnityHost.CreatePlaceholder("MapWorld");
        map.SetActive(false);
        map.GetComponent<MapWorld>().movableObject = camera;
        map.SetActive(true);
    }

    /// <summary>
    /// The world preview: its window of fields follows the camera the editor drags, over the world
    /// its inspector holds, a new world 0 part 0 made from the design data.
    /// </summary>
    private static void BuildTools()
    {
        AddWorldSprites();
        Transform camera = Add<ToolsMovableCamera>("ToolsCamera").transform;
        GameObject map = UnityHost.CreatePlaceholder("ToolsMap");
        map.SetActive(false);
        ToolsMap tools = map.GetComponent<ToolsMap>();
        tools.movableObject = camera;
        CSVDataLoader.testLoadCSVData(TORVOROConst.encryptVector);
        tools.activeWorld = WorldRandomizerUtils.newGame(World.ice, 0, MapWorldType.Normal, DiggerTypes.STANDARD);
        map.SetActive(true);
    }
}
