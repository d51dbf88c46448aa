/*
 * Holds the game singleton that runs startup, scene changes, UI panel stacks and per-frame timers
 * on behalf of a concrete subclass. Awake keeps the first instance across scenes and loads config
 * and saves. Start then shows the logo panel, whose callback starts a chain: onStartInitializing
 * checks connectivity and daily data, startWaitingForConnection polls the services connection, and
 * waitForOnlineSave waits for save loading before the game is saved and started. Each stage passes
 * a work step and a follow-up step to TORVOROThread.onStart, and the stages share state through
 * TORVOROConst's static flags. Static accessors reach the single instance and return null or
 * sentinels before it exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using NiceJson;

/// <summary>
/// Unity adds a UnityMainThreadDispatcher to the same GameObject whenever this component is added.
/// </summary>
[RequireComponent(typeof(UnityMainThreadDispatcher))]
public abstract class TORVORO : TORVOROGameServices
{
    /// <summary>
    /// Set by the first Awake and read by every static accessor below, so those accessors return
    /// null, -1 or do nothing until some instance has woken.
    /// </summary>
    protected static TORVORO _instance;
    protected bool wasAlreadyLoaded = false;

    public object lockThis = new object();
    public volatile object fileLockThis = new object();
    public TORVOROPopupLogoView loadingScreenPanel;
    public string gameName = "your game";
    public string email = "contact@studio.example";
    /// <summary>
    /// Holds TORVOROSyncThread entries that Update ticks every frame. IDs come from uniqueTimerID,
    /// and clearTimers replaces the list on scene load.
    /// </summary>
    private volatile ArrayList syncTimers = new ArrayList();
    /// <summary>
    /// stackUI and stackPanelUI are parallel stacks. pushUI, popUI and clearUI always change both
    /// together, so the top ID always belongs to the top panel.
    /// </summary>
    protected Stack<int> stackUI = new Stack<int>();
    protected Stack<TORVOROGuiPanelInterface> stackPanelUI = new Stack<TORVOROGuiPanelInterface>();
    
    /// <summary>
    /// Keyed by prefab path. addDialog replaces an existing entry, so each path maps to at most one
    /// panel.
    /// </summary>
    private Dictionary<string, TORVOROGuiPanelInterface> dialogsBase = new Dictionary<string, TORVOROGuiPanelInterface>();
    /// <summary>
    /// These loading panels are created lazily from the paths returned by the subclass's
    /// create...Panel methods and reused afterwards.
    /// </summary>
    private TORVOROGuiPanelInterface waitingADSPanel;
    private TORVOROGuiPanelInterface waitingScreenPanel;
    private TORVOROGuiPanelInterface waitingIAPPanel;

    private TORVOROFeedback feedbackScript;
    /// <summary>
    /// Counter behind generateUniqueID. The first call after startup returns 1.
    /// </summary>
    private int uniqueID = 0;
    private long uniqueTimerID = 0;
    
    public virtual TORVOROTaskCheckerInterface taskCheckerInterface ()
    {
        return null;
    }

    public virtual bool areAdsRemoved()
    {
        return false;
    }
    
    public virtual void refreshCounters()
    {
        
    }

    /// <summary>
    /// Loads the scene on top of the current one, so existing scene objects stay alive.
    /// </summary>
    public void attachWorld(int scene) {
        SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
    }
    
    
    public abstract void saveGame();
    public abstract void loadGame();
    public abstract void showRateAppDialog(AdsDelegateEndAds closeDialogDelegate);
    public abstract void showNoInternetDialog();
    public abstract void showOKDialog(string message, string title = "", DelegateOnDialogClicked dialogDel = null);
    public abstract void onAwake();
    public abstract void gameInit();
    public abstract void startGame();
    public abstract void checkGifts();
    protected abstract void onSceneWillChange(int newSceneId);
    
    protected abstract string createLoadingScreenPanel();
    protected abstract string createLoadingIAPPanel();
    protected abstract string createLoadingADSPanel();

    /// <summary>
    /// The first instance becomes the singleton and survives scene loads. A later duplicate
    /// destroys itself and returns before any setup below, so paths, logs and saves are only
    /// initialised once.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            TORVOROBaseAbstract.i("========= START TORVORO GAME ========");
            TORVOROBaseAbstract.d("====== Creating " + GetType().Name + " instance =====");
            DontDestroyOnLoad(gameObject);
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
            return;
        }
        
        TORVOROConst.gameSavePath = Application.persistentDataPath + "/";
        TORVOROFilesUtils.createNewLogFile();
        turnOffSound();
        checkAndLoadTranslationsFromLocal();
        TORVOROLocalization.loadLocalization();
        if (loadingScreenPanel != null)
        {
            loadingScreenPanel.gameObject.SetActive(true);
        }

        // loadConfig's result is taken as the first-open flag. Saved game data is only loaded when
        // this is not a first open.
        TORVOROConst.isFirstOpen = loadConfig();
        if (TORVOROConst.isFirstOpen == false)
        {
            loadGame();
        }

        if (gameConfig != null)
        {
            // Overwrites the stored user ID with the device identifier on every launch.
            gameConfig.userID = SystemInfo.deviceUniqueIdentifier;
            gameConfig.recountGameConfigTimes();
        }
        
        onAwake();
    }

    /// <summary>
    /// Marks the sound manager to start silenced and stops music and sounds. It does nothing if no
    /// sound manager exists yet.
    /// </summary>
    public void turnOffSound()
    {
        if (TORVOROSoundManager.sound() == null)
        {
            return;
        }

        TORVOROSoundManager.sound().offSoundOnStart = true;
        TORVOROSoundManager.sound().stopMusic();
        TORVOROSoundManager.sound().stopSounds();
    }
    
    void Start()
    {
        turnOffSound();
        if (loadingScreenPanel == null)
        {
            return;
        }
        // The startup chain begins only from the logo panel's show callback. If no
        // loadingScreenPanel is assigned, Start never calls onStartInitializing.
        loadingScreenPanel.onShowWithDelegate(TORVOROConst.isFirstOpen, (dialogId, dialog) =>
        {
            onStartInitializing(TORVOROConst.isFirstOpen);
        });
    }

    /// <summary>
    /// Returns true when today's day-of-year differs from the stored one. For example, stored 45
    /// and today 46 gives true, and stored 46 today gives false, which limits data checks to one
    /// per day.
    /// </summary>
    bool checkIfWeCanDownloadData()
    {
        int lastCheckedDataDayOfTheYear = PlayerPrefs.GetInt("lastCheckedDataDayOfTheYear", 0);
        int theDayOfTheYear = DateTime.Now.DayOfYear;
        if (lastCheckedDataDayOfTheYear != theDayOfTheYear)
        {
            return true;
        }
        
        return false;
    }
    
    
    private void onStartInitializing(bool isFirst)
    {
        // This is computed before the work step runs. wasDownloaded is set in the work step and
        // read in the follow-up, which then stores the day and saves config.
        bool canCheck = checkIfWeCanDownloadData();
        bool wasDownloaded = false;
        TORVOROThread.onStart(this, () =>
        {
            updateStatus("Checking internet connection...");
            TORVORODataRequestUtils.checkInternetConnection();
            // On a first open the work step stops after the connectivity check, so new data is
            // never fetched then.
            if (TORVOROConst.isFirstOpen)
            {
                return;
            }
            if (TORVOROConst.enableDataChecking && TORVOROConst.isInternetConnection && canCheck)
            {
                checkForANewData();
                wasDownloaded = true;
            }
        }, () =>
        {
            if (wasDownloaded)
            {
                PlayerPrefs.SetInt("lastCheckedDataDayOfTheYear", DateTime.Now.DayOfYear);
                PlayerPrefs.Save();
                
                saveConfig();
            }
            updateStatus("Loading language...");
            loadLanguage();
            updateStatus("Initializing game center...");
            initGameCenter();
            updateStatus("Initializing game...");
            gameInit();
            // The follow-up step loads language, game center and game state, then hands over to
            // the connection wait.
            startWaitingForConnection(isFirst);
        });
    }

    /// <summary>
    /// Polls every 500 ms. The timeout is 5 s (at most 10 polls), or 60 s (at most 120 polls) on a
    /// first open. The loop ends on disconnect, timeout, lost internet, or once the player is
    /// connected and services report connected. Without internet the work step returns at once.
    /// </summary>
    private void startWaitingForConnection(bool isFirst)
    {
        float timeout = 5.0f;
        TORVOROThread.onStart(this, () =>
        {
            if (TORVOROConst.isInternetConnection == false)
            {
                return;
            }

            if (isFirst)
            {
                timeout = 60.0f;
            }

            while (true)
            {
                TORVOROThread.wait(500);
                timeout -= 0.5f;
                updateStatus("Waiting for connection... (" + getConnectionState().ToString().ToLower() + ")");
                if (getConnectionState() == UM_ConnectionState.DISCONNECTED ||
                    timeout <= 0)
                {
                    TORVOROBaseAbstract.w("Disconnected or Timeout - " + getConnectionState());
                    break;
                }

                if (TORVOROConst.isInternetConnection == false)
                {
                    break;
                }

                if (isPlayerConnected() && TORVOROConst.wasConnectedToServices)
                {
                    break;
                }
            }
        }, () =>
        {
            // Online saves are loaded only on a first open with internet and a connected player.
            // Every other case reloads local config and game data.
            if (TORVOROConst.isInternetConnection && isPlayerConnected() && isFirst)
            {
                TORVOROBaseAbstract.i("Loading online saves from UM");
                updateStatus("Checking online saves...");
                loadOnlineGameState();
            }
            else
            {
                updateStatus("Loading normal saves...");
                loadConfig();
                loadGame();
            }
            waitForOnlineSave(isFirst);
        });
    }
    
    /// <summary>
    /// Polls TORVOROConst.isLoadingSaves every 100 ms, with up to 1 s normally and 60 s on a first
    /// open. It then holds the logo for waitingTimeInLogoAfterInit milliseconds (1000 by default)
    /// before saving and starting the game.
    /// </summary>
    void waitForOnlineSave(bool isFirst)
    {
        TORVOROThread.onStart(this, () =>
        {
            float timeout = 1.0f;
            if (isFirst)
            {
                timeout = 60.0f;
            }
            while (true)
            {
                TORVOROThread.wait(100);
                timeout -= 0.1f;
                if (TORVOROConst.isLoadingSaves == false || timeout <= 0)
                {
                    TORVOROThread.wait(50);
                    break;
                }
            }

            updateStatus("Loading game...");

            if (TORVOROConst.isInternetConnection == false)
            {
                TORVOROBaseAbstract.d("No internet connection...");
                TORVOROThread.wait(50);
            }
            TORVOROThread.wait(TORVOROConst.waitingTimeInLogoAfterInit);    
        }, () =>
        {
            saveConfig();
            saveGame();
            startGame();
            if (loadingScreenPanel != null)
            {
                // The logo panel is dismissed once and the reference is cleared, so a later Start
                // on this instance would not restart initialization.
                loadingScreenPanel.onDismissLogo();
                loadingScreenPanel = null;    
            }
        });
    }

    /// <summary>
    /// Publishes progress both to the log and to TORVOROConst.TORVOROStatus, which other code can
    /// read.
    /// </summary>
    protected override void updateStatus(string newStatus)
    {
        TORVOROBaseAbstract.i(newStatus);
        TORVOROConst.TORVOROStatus = newStatus;
    }

    void OnApplicationQuit()
    {
        TORVOROConst.isClosing = true;
    }

    /// <summary>
    /// Tears down per-scene state in order before loading. It clears both UI stacks, all frame
    /// timers and fonts, and runs the subclass save and scene-change hooks. It then sets scaled
    /// time to zero and starts a single-mode load, which replaces the current scene. Panels are
    /// destroyed after the load request is issued.
    /// </summary>
    public void onLoadScene(int sceneId, bool showLoadingScreen = true)
    {
        if (showLoadingScreen == true)
        {
            startLoadingScreen();
        }

        TORVOROFactorySound.Instance().playMusic(sceneId);
        checkInternetConnection();
        clearUI();
        clearTimers();
        TORVOROFontMgr.mgr().clearFonts();
        onSaveOnlineSave();
        onSceneWillChange(sceneId);
        Time.timeScale = 0;
        SceneManager.LoadSceneAsync(sceneId, LoadSceneMode.Single);
        TORVOROGuiPanelInterface.destroyAllIfExist();
    }

    protected virtual void onSaveOnlineSave()
    {
        
    }

    /// <summary>
    /// Returns null when no panel is registered for the path. The cast throws if the stored panel
    /// is not of type T.
    /// </summary>
    public T getDialogIfExist<T>(string pathToPrefab) where T : TORVOROGuiPanelInterface
    {
        if (dialogsBase != null && dialogsBase.ContainsKey(pathToPrefab))
        {
            return (T)dialogsBase[pathToPrefab];
        }
        return null;
    }
    
    public void addDialog<T>(string pathToPrefab, T dialogObj) where T : TORVOROGuiPanelInterface
    {
        try
        {
            // An existing entry is removed first so Add does not throw on a duplicate key. This
            // makes addDialog a replace.
            if (dialogsBase != null && dialogsBase.ContainsKey(pathToPrefab))
            {
                dialogsBase.Remove(pathToPrefab);
            }
            dialogsBase.Add(pathToPrefab, dialogObj);
        } 
        catch (Exception e) 
        {
            Debug.LogException(e);
        }
    }
    
    /// <summary>
    /// Returns null when the prefab lacks an TORVOROGuiPanelInterface component. Parents the panel
    /// under the last entry of UIRoot.list, so that list must not be empty.
    /// </summary>
    protected TORVOROGuiPanelInterface createLoadingViewPanel(string pathToPrefab)
    {
        UnityEngine.Object prefab = Resources.Load(pathToPrefab, typeof (GameObject));
        GameObject panelObj = prefab == null ? null : Instantiate(prefab) as GameObject;
        if (panelObj == null)
        {
            return null;
        }
        
        TORVOROGuiPanelInterface panel = panelObj.GetComponent<TORVOROGuiPanelInterface>();
        if (panel == null)
        {
            return null;
        }
        
        // With SetParent's default of keeping world position, Unity changes the local scale to
        // preserve the world scale, so it is reset to 1 below.
        panel.transform.SetParent(UIRoot.list[UIRoot.list.Count - 1].transform);
        panel.transform.localScale = new Vector3(1,1,1);
        
        return panel;
    }
    
    /// <summary>
    /// Creates the panel once and reuses it. destroyOnHide is set on every call, and onShow runs
    /// only if the panel is not already active and enabled, so repeated calls do not show it twice.
    /// </summary>
    public void startLoadingScreen()
    {
        if (waitingScreenPanel == null)
        {
            waitingScreenPanel = createLoadingViewPanel(createLoadingScreenPanel());    
        }

        if (waitingScreenPanel == null)
        {
            TORVOROBaseAbstract.e("startLoadingScreen - Wrong path or doesn't implemented");
            return;
        }
        
        waitingScreenPanel.destroyOnHide = true;
        if (waitingScreenPanel.isActiveAndEnabled == false)
        {
            waitingScreenPanel.onShow();    
        }
    }

    public void stopLoadingScreen()
    {
        if (waitingScreenPanel == null)
        {
            return;
        }
        waitingScreenPanel.onHide();
    }

    public void startLoadingIAP() {
        if (waitingIAPPanel == null) {
            waitingIAPPanel = createLoadingViewPanel(createLoadingIAPPanel());
        }
        
        if (waitingIAPPanel == null)
        {
            TORVOROBaseAbstract.e("startLoadingIAP - Wrong path or doesn't implemented");
            return;
        }
        
        waitingIAPPanel.destroyOnHide = true;
        if (waitingIAPPanel.isActiveAndEnabled == false)
        {
            waitingIAPPanel.onShow();
        }
    }

    public void stopLoadingIAP()
    {
        if (waitingIAPPanel == null)
        {
            return;
        }
        waitingIAPPanel.onHide();
    }

    public void startLoadingADS() {
        if (waitingADSPanel == null) {
            waitingADSPanel = createLoadingViewPanel(createLoadingADSPanel());
        }
        
        if (waitingADSPanel == null)
        {
            TORVOROBaseAbstract.e("startLoadingADS - Wrong path or doesn't implemented");
            return;
        }
        
        waitingADSPanel.destroyOnHide = true;
        if (waitingADSPanel.isActiveAndEnabled == false)
        {
            waitingADSPanel.onShow();    
        }
    }

    public void stopLoadingADS()
    {
        if (waitingADSPanel == null)
        {
            return;
        }
        waitingADSPanel.onHide();
    }
    
    /// <summary>
    /// conf and data return null until an instance exists.
    /// </summary>
    public static TORVOROSavableGameConfig conf()
    {
        if (_instance == null)
        {
            return null;
        }
        return _instance.gameConfig;
    }

    public static TORVOROData data()
    {
        if (_instance == null)
        {
            return null;
        }
        return _instance.dataGame;
    }

    public static TORVORO instance()
    {
        return _instance;
    }

    public bool wasEverythingAlreadyCreated()
    {
        return wasAlreadyLoaded;
    }

    /// <summary>
    /// Throttled through PlayerPrefs: a check runs only if at least 100 seconds have passed since
    /// the stored time. For example, stored 1000 and now 1050 skips the check, while now 1100 runs
    /// it. The timestamp is written only in the follow-up step, so calls made before it finishes
    /// can start another check.
    /// </summary>
    public static void checkInternetConnection()
    {
        int lastChecked = PlayerPrefs.GetInt("lastInternetCheck", 0);
        int currentTime = TORVOROUtils.getTimeInSecondsAsInt();
        if (currentTime - lastChecked < 100)
        {
            return;
        }
        TORVOROThread.onStart(instance(), ()=>
        {
            TORVORODataRequestUtils.checkInternetConnection();
        }, ()=>
        {
            PlayerPrefs.SetInt("lastInternetCheck", TORVOROUtils.getTimeInSecondsAsInt());
        });
    }

    public static void pushUI(int uiID, TORVOROGuiPanelInterface newUI)
    {
        if (_instance == null)
        {
            return;
        }
        
        _instance.stackPanelUI.Push(newUI);
        _instance.stackUI.Push(uiID);
        printStackUI();
    }

    /// <summary>
    /// Pops only when toRemoveID is on top, and then returns that ID. Otherwise it returns -1 and
    /// leaves both stacks untouched.
    /// </summary>
    public static int popUI(int toRemoveID)
    {
        if (_instance == null || _instance.stackUI.Count == 0)
        {
            return -1;
        }

        int headUIID = _instance.stackUI.Peek();
        if (headUIID == toRemoveID)
        {
            _instance.stackPanelUI.Pop();
            return _instance.stackUI.Pop();
        }
        return -1;
    }

    public static void clearUI()
    {
        if (_instance == null)
        {
            return;
        }
        _instance.stackPanelUI.Clear();
        _instance.stackPanelUI = new Stack<TORVOROGuiPanelInterface>();
        _instance.stackUI.Clear();
        _instance.stackUI = new Stack<int>();
        printStackUI();
    }

    /// <summary>
    /// Returns a fixed sentinel rather than -1 when there is no instance or the stack is empty.
    /// </summary>
    public static int getActiveUIID()
    {
        if (_instance == null || _instance.stackUI.Count == 0)
        {
            return -1984512;
        }

        return _instance.stackUI.Peek();
    }

    public static TORVOROGuiPanelInterface getActivePanel()
    {
        if (_instance == null || _instance.stackPanelUI.Count == 0)
        {
            return null;
        }
        
        return _instance.stackPanelUI.Peek();
    }

    public static void printStackUI()
    {
    }

    /// <summary>
    /// Returns -1 without an instance, and otherwise the next value: 1, 2, 3 and so on.
    /// </summary>
    public static int generateUniqueID()
    {
        if (_instance == null)
        {
            return -1;
        }
        if (_instance.uniqueID > Int32.MaxValue)
        {
            _instance.uniqueID = 0;
        }
        
        _instance.uniqueID++;
        return _instance.uniqueID;
    }

    void Update()
    {
        updateTimers();
    }

    public void addTimer(TORVOROSyncThread timer)
    {
        if (timer == null)
        {
            return;
        }
        
        // IDs come from a long counter that returns to 0 after passing 9999999999. removeTimer
        // matches on this ID.
        timer.ID = uniqueTimerID;
        syncTimers.Add(timer);
        ++uniqueTimerID;
        
        if (uniqueTimerID > 9999999999)
        {
            uniqueTimerID = 0;
        }
    }

    public void removeTimer(TORVOROSyncThread timer)
    {
        if (timer == null)
        {
            return;
        }

        // Removes only the first stored timer with the same ID.
        for (int i = 0; i < syncTimers.Count; ++i)
        {
            TORVOROSyncThread storedTimer = (TORVOROSyncThread) syncTimers[i];
            if (storedTimer.ID == timer.ID)
            {
                syncTimers.RemoveAt(i); 
                break;
            }
        }
    }
    
    private void clearTimers()
    {
        if (syncTimers != null)
        {
            syncTimers.Clear();
        }
        syncTimers = new ArrayList();
    }

    /// <summary>
    /// Timers whose updateTimer returns true are removed. i is stepped back so the element that
    /// shifts into slot i is not skipped: with [A,B,C], if A finishes at i=0, i becomes -1 and then
    /// 0, so B is updated next. Any exception ends this frame's pass silently.
    /// </summary>
    private void updateTimers()
    {
        try
        {
            for (int i = 0; i < syncTimers.Count; ++i)
            {
                TORVOROSyncThread syncTimer = (TORVOROSyncThread) syncTimers[i];
                if (syncTimer == null)
                {
                    continue;
                }
                bool isFinished = syncTimer.updateTimer();
                if (isFinished)
                {
                    syncTimers.Remove(syncTimer);
                    --i;
                }
            }
        }
        catch
        {
        }
    }
    
    /// <summary>
    /// Expects the value to be stored as a string. A missing key or an unparsable value yields 0.
    /// </summary>
    protected int fromJsonToInt(string name, JsonObject jsonObj)
    {
        int value = 0;
        if (jsonObj.ContainsKey(name))
        {
            int.TryParse((string) jsonObj[name], out value);
        }
        return value;
    }
    
    /// <summary>
    /// Parses the value as an integer, and only values above zero are true. For example "1" gives
    /// true, while "0", "-2" and "true" give false.
    /// </summary>
    protected bool fromJsonToBool(string name, JsonObject jsonObj)
    {
        int value = 0;
        if (jsonObj.ContainsKey(name))
        {
            int.TryParse((string) jsonObj[name], out value);
        }
        return value > 0 ? true : false;
    }
    
    /// <summary>
    /// The literal "null" is the not-set marker. On first use the ID becomes gameName plus "_" plus
    /// the milliseconds since the start of 2000 UTC, for example "your game_1000". It is then
    /// stored under clientID and reused.
    /// </summary>
    public static string getUniquId()
    {
        string uid = PlayerPrefs.GetString("clientID", "null");
        if (uid == "null")
        {
            long msSince2000 = (long)(DateTime.UtcNow - new DateTime(2000, 1, 1)).TotalMilliseconds;
            uid = instance().gameName + "_" + msSince2000;
            
            PlayerPrefs.SetString("clientID", uid);
        }
        return uid;
    }

    /// <summary>
    /// Replaces the stored clientID and saves PlayerPrefs immediately, so later getUniquId calls
    /// return this value.
    /// </summary>
    public static void overrideUniquId(string newUnique)
    {
        TORVOROBaseAbstract.i("Overriding uniqueID: " + newUnique);
        PlayerPrefs.SetString("clientID", newUnique);
        PlayerPrefs.Save();
    }
}

/// <summary>
/// Static settings and flags shared across the startup stages. The volatile fields are written from
/// the work steps and read in the follow-up steps and in polling loops.
/// </summary>
public class TORVOROConst
{
    public static bool isWindowsMobile = false;
    public static bool isMobileDevice = true;
    
    public static volatile string TORVOROStatus = String.Empty;
    public static byte[] encryptVector = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
   
    public static bool isTouchDevice = true;
    public static bool isRelease = false;
    public static volatile bool isLoadingSaves = false;
    public static volatile bool isFirstOpen = false;
    public static volatile bool isChecking = false;
    public static volatile bool isClosing = false;
    public static volatile bool isInternetConnection = true;

    public static volatile bool wasConnectedToServices = false;

    /// <summary>
    /// 5 * 60 * 1000 = 300000 ms, which is five minutes.
    /// </summary>
    public static long timeBetweenAdsInMs = 5 * 60 * 1000;
    public static int gameSessionToNextAds = 8;

    public static string gameSavePath = null;
    public static string localizableString = String.Empty;
    public static byte[] localizableBytes = null;
    public static string dataString = String.Empty;
    public static short saveVersion = 1;
    public static short waitingTimeInLogoAfterInit = 1000;
    
    /// <summary>
    /// Maps a language key to its display name and short code. Several entries have an empty code.
    /// </summary>
    public static Dictionary<string, string[]> languageDictionary = new Dictionary<string, string[]>()
    {
        { "English", new string []{"English", "EN"}},
        { "Polski", new string []{"Polski", "PL"}},
        { "Russian", new string []{"Русский", "RU"}},
        { "Ukrainian", new string []{"Українська", "UA"}},
        { "Japanese", new string []{"Japanese", "JP"}},
        { "Spain", new string []{"España", "ES"}},
        { "French", new string []{"French", "FR"}},
        { "Deutschland", new string []{"Deutschland", "DE"}},
        { "Portugues", new string []{"Portugues", "PT"}},
        { "Korean", new string []{"Koreanski", ""}},
        { "Turkish", new string []{"Turkish", ""}},
        { "Dutch", new string []{"Dutch", ""}},
        { "Danish", new string []{"Dansk", "DK"}},
        { "Swedish", new string []{"Swedish", ""}},
        { "Italiano", new string []{"Italiano", "IT"}},
        { "Hindi", new string []{"Hindi", "IN"}},
        { "ChineseSimply", new string []{"中文", "ZN"}},
        { "ChineseTraditional", new string []{"中文", "ZN"}},
    
    };
    
    public static string serverPath = String.Empty;
    public static string serverLogin = String.Empty;
    public static string serverPswd = String.Empty;
    public static short serverTimeOut = 5000;
    
    public static bool enableDataChecking = true;
    public static bool enableExportingSaves = false;
}
