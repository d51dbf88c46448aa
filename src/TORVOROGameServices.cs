using System;
using System.IO;
using System.Text;
using AvoEx;
using EasyMobile;
using UnityEngine;

/// <summary>
/// Config, translations and the platform services (sign-in, cloud saves, purchases, leaderboards,
/// achievements) behind TORVORO. The concrete game supplies its config class through
/// createGameConfig; the config is stored as saves/gameConfigSave. Service callbacks arrive on the
/// main thread, as the services deliver them.
/// </summary>
public abstract class TORVOROGameServices : TORVOROBaseAbstract
{
    public const string configFileName = "gameConfigSave";
    public const string configFolder = "saves/";
    public const string localizationFileName = "Localization";

    public TORVOROSavableGameConfig gameConfig;
    public TORVOROData dataGame = new TORVOROData();

    /// <summary>
    /// Told whether loadOnlineGameState succeeded.
    /// </summary>
    public DelegateOnFinishBuying delLoadAction;

    private bool signInRequested = false;
    private long configFileStamp = -1;

    /// <summary>
    /// A new, default config of the game's own class.
    /// </summary>
    protected abstract TORVOROSavableGameConfig createGameConfig();

    protected virtual void updateStatus(string newStatus)
    {
        d(newStatus);
    }

    /// <summary>
    /// True on a first open (no config file yet: a new config is made unless one is in memory).
    /// The file is read again only when it changed since this object last read or wrote it, so
    /// unsaved changes in memory survive a repeated call.
    /// </summary>
    public bool loadConfig()
    {
        long stamp = configStamp();
        if (stamp < 0)
        {
            if (gameConfig == null)
            {
                gameConfig = createGameConfig();
            }
            i("No saved config: first open");
            return true;
        }
        if (gameConfig != null && stamp == configFileStamp)
        {
            return false;
        }
        Type type = (gameConfig ?? createGameConfig()).GetType();
        TORVOROSavableGameConfig loaded = TORVOROFilesUtils.Load(type, configFileName, configFolder) as TORVOROSavableGameConfig;
        if (loaded == null)
        {
            e("Saved config unreadable: starting from a new one");
            loaded = createGameConfig();
        }
        gameConfig = loaded;
        configFileStamp = stamp;
        return false;
    }

    public void saveConfig()
    {
        if (gameConfig == null)
        {
            w("saveConfig: no config to save");
            return;
        }
        try
        {
            TORVOROFilesUtils.Save(gameConfig, configFileName, configFolder);
            configFileStamp = configStamp();
        }
        catch (Exception ex)
        {
            exc(ex, "Error while saving config");
        }
    }

    private long configStamp()
    {
        string path = Path.Combine(TORVOROConst.gameSavePath + configFolder, configFileName);
        return File.Exists(path) ? File.GetLastWriteTimeUtc(path).Ticks : -1;
    }

    /// <summary>
    /// Uses translations downloaded earlier (data/Localization, AES with TORVOROConst.encryptVector)
    /// when present and readable; otherwise the bundled table is used.
    /// </summary>
    public void checkAndLoadTranslationsFromLocal()
    {
        TORVOROConst.localizableBytes = null;
        TORVOROConst.localizableString = string.Empty;
        byte[] data = TORVOROFilesUtils.LoadFastBinary(localizationFileName, "data/");
        if (data == null)
        {
            return;
        }
        try
        {
            byte[] plain = AesEncryptor.DecryptIV(data, TORVOROConst.encryptVector);
            if (plain != null)
            {
                TORVOROConst.localizableBytes = plain;
                TORVOROConst.localizableString = Encoding.UTF8.GetString(plain);
                i("Using downloaded translations");
                return;
            }
        }
        catch (Exception ex)
        {
            exc(ex, "Downloaded translations unreadable");
        }
        w("Downloaded translations unreadable: using the bundled ones");
    }

    /// <summary>
    /// Restores the language the player chose last time, if any.
    /// </summary>
    public void loadLanguage()
    {
        string saved = PlayerPrefs.GetString(TORVOROLocalization.prefsKey, string.Empty);
        if (saved.Length > 0)
        {
            TORVOROLocalization.setLanguage(saved);
        }
        i("Language: " + TORVOROLocalization.language);
    }

    /// <summary>
    /// Runs on a worker thread: downloads from the data server the files read from data/ (the
    /// translations and the game's dataFileNames) and stores each there as served. A file the server
    /// does not give keeps its local copy; without a reachable server all do.
    /// </summary>
    public void checkForANewData()
    {
        if (!TORVOROConst.isInternetConnection || string.IsNullOrEmpty(TORVOROConst.serverPath))
        {
            i("No data server reachable: keeping the local data files");
            return;
        }
        foreach (string name in dataFileNames())
        {
            byte[] data = TORVORODataRequestUtils.download(name);
            if (data != null)
            {
                TORVOROFilesUtils.SaveFastBinary(data, name, "data/");
                i("Downloaded data/" + name);
            }
        }
    }

    /// <summary>
    /// The data files checkForANewData fetches; the game adds its own design data.
    /// </summary>
    protected virtual string[] dataFileNames()
    {
        return new string[] { localizationFileName };
    }

    /// <summary>
    /// Starts the sign-in when online.
    /// </summary>
    public virtual void initGameCenter()
    {
        if (!TORVOROConst.isInternetConnection)
        {
            i("Offline: game services not started");
            return;
        }
        signInRequested = true;
        GameServices.Init();
        TORVOROConst.wasConnectedToServices = GameServices.IsInitialized();
    }

    public bool isPlayerConnected()
    {
        return GameServices.IsInitialized();
    }

    public UM_ConnectionState getConnectionState()
    {
        if (isPlayerConnected())
        {
            TORVOROConst.wasConnectedToServices = true;
            return UM_ConnectionState.CONNECTED;
        }
        if (signInRequested && TORVOROConst.isInternetConnection)
        {
            return UM_ConnectionState.CONNECTING;
        }
        return UM_ConnectionState.DISCONNECTED;
    }

    /// <summary>
    /// Replaces the config with the cloud copy (and saves it locally). isLoadingSaves stays true
    /// until the answer; delLoadAction hears the result.
    /// </summary>
    public virtual void loadOnlineGameState()
    {
        if (!isPlayerConnected())
        {
            w("Not signed in: no online save to load");
            finishOnlineLoad(false);
            return;
        }
        TORVOROConst.isLoadingSaves = true;
        GameServices.LoadGame(configFileName, (ok, data) =>
        {
            finishOnlineLoad(ok && data != null && applyOnlineConfig(data));
        });
    }

    private bool applyOnlineConfig(byte[] data)
    {
        try
        {
            Type type = (gameConfig ?? createGameConfig()).GetType();
            TORVOROSavableGameConfig loaded = TORVOROFilesUtils.fromBytes(type, data) as TORVOROSavableGameConfig;
            if (loaded == null)
            {
                return false;
            }
            gameConfig = loaded;
            saveConfig();
            return true;
        }
        catch (Exception ex)
        {
            exc(ex, "Online save unreadable");
            return false;
        }
    }

    private void finishOnlineLoad(bool success)
    {
        i("Online save loaded: " + success);
        TORVOROConst.isLoadingSaves = false;
        DelegateOnFinishBuying onLoaded = delLoadAction;
        if (onLoaded != null)
        {
            onLoaded(success);
        }
    }

    public virtual void saveOnlineGameState()
    {
        if (!isPlayerConnected() || gameConfig == null)
        {
            i("Not signed in: online save skipped");
            return;
        }
        GameServices.SaveGame(configFileName, TORVOROFilesUtils.toBytes(gameConfig), ok =>
        {
            i("Online save stored: " + ok);
        });
    }

    /// <summary>
    /// Buys a product; onFinish hears whether it was paid.
    /// </summary>
    public virtual void onPurchaseItem(string sku, DelegateOnFinishBuying onFinish)
    {
        i("Purchasing " + sku);
        InAppPurchasing.Purchase(sku, paid =>
        {
            i("Purchase " + sku + (paid ? " paid" : " not paid"));
            if (onFinish != null)
            {
                onFinish(paid);
            }
        });
    }

    public virtual void restorePurchase()
    {
        InAppPurchasing.RestorePurchases(onPurchasesRestored);
    }

    /// <summary>
    /// The store's answer to restorePurchase; the game may re-check its owned products here.
    /// </summary>
    protected virtual void onPurchasesRestored(bool success)
    {
        i("Restore purchases: " + (success ? "done" : "failed"));
    }

    /// <summary>
    /// The store's price text, or "" while the store does not know the product.
    /// </summary>
    public string getProductPriceFor(string sku)
    {
        return InAppPurchasing.GetPriceString(sku) ?? string.Empty;
    }

    /// <summary>
    /// Posts a score; onDone receives whether it was posted (a bool).
    /// </summary>
    public void submitScoreFor(string leaderboardId, long score, Action<object> onDone)
    {
        GameServices.ReportScore(score, leaderboardId, ok =>
        {
            i("Score " + score + " for " + leaderboardId + " posted: " + ok);
            if (onDone != null)
            {
                onDone(ok);
            }
        });
    }

    public void unlockAchievementsFor(string achievementId)
    {
        GameServices.UnlockAchievement(achievementId, ok =>
        {
            i("Achievement " + achievementId + " unlocked: " + ok);
        });
    }

    /// <summary>
    /// Shows the leaderboards, or asks the player to sign in first.
    /// </summary>
    public void showLeaderboards()
    {
        if (!isPlayerConnected())
        {
            w("Not signed in: signing in before leaderboards");
            signInRequested = true;
            GameServices.Init();
            if (!isPlayerConnected())
            {
                return;
            }
        }
        GameServices.ShowLeaderboardUI();
    }

    /// <summary>
    /// The signed-in player's name; "" while nobody is signed in.
    /// </summary>
    public string getUsername()
    {
        return isPlayerConnected() ? GameServices.UserName ?? string.Empty : string.Empty;
    }
}
