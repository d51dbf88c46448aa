using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Files under TORVOROConst.gameSavePath + folder. Savables are written as XML of their runtime
/// type (encrypt before, decrypt after) through a temporary file, so a crash never leaves half a
/// save. One lock serialises every file operation, so worker-thread saves and main-thread loads
/// never interleave.
/// </summary>
public static class TORVOROFilesUtils
{
    private static readonly object fileLock = new object();
    private static readonly object logFileLock = new object();
    private static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();
    private static string logFilePath = null;

    private static string rootPath()
    {
        if (string.IsNullOrEmpty(TORVOROConst.gameSavePath))
        {
            TORVOROConst.gameSavePath = Application.persistentDataPath + "/";
        }
        return TORVOROConst.gameSavePath;
    }

    private static string pathFor(string name, string folder)
    {
        return Path.Combine(rootPath() + (folder ?? string.Empty), name);
    }

    /// <summary>
    /// Starts logs/log.txt afresh for this run.
    /// </summary>
    public static void createNewLogFile()
    {
        lock (logFileLock)
        {
            try
            {
                string dir = rootPath() + "logs/";
                Directory.CreateDirectory(dir);
                string path = dir + "log.txt";
                File.WriteAllText(path, "Log started " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine);
                logFilePath = path;
            }
            catch (Exception e)
            {
                logFilePath = null;
                Console.WriteLine("Cannot create the log file: " + e.Message);
            }
        }
    }

    public static void appendToLogFile(string line)
    {
        string path = logFilePath;
        if (path == null)
        {
            return;
        }
        lock (logFileLock)
        {
            try
            {
                File.AppendAllText(path, line + Environment.NewLine);
            }
            catch (Exception)
            {
                logFilePath = null;
            }
        }
    }

    public static bool ExistSave(string name, string folder)
    {
        lock (fileLock)
        {
            return File.Exists(pathFor(name, folder));
        }
    }

    public static void DeleteSave(string name, string folder)
    {
        lock (fileLock)
        {
            string path = pathFor(name, folder);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }

    /// <summary>
    /// The raw bytes of the file, or null when it is missing or unreadable.
    /// </summary>
    public static byte[] LoadFastBinary(string name, string folder)
    {
        lock (fileLock)
        {
            try
            {
                string path = pathFor(name, folder);
                return File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            catch (Exception e)
            {
                TORVOROBaseAbstract.exc(e, "LoadFastBinary " + folder + name);
                return null;
            }
        }
    }

    public static void SaveFastBinary(byte[] data, string name, string folder)
    {
        lock (fileLock)
        {
            writeAtomically(pathFor(name, folder), data);
        }
    }

    public static void Save(TORVOROSavable savable, string name, string folder)
    {
        if (savable == null)
        {
            return;
        }
        SaveFastBinary(toBytes(savable), name, folder);
    }

    /// <summary>
    /// Null when the file is missing or cannot be read as a T.
    /// </summary>
    public static T Load<T>(string name, string folder) where T : TORVOROSavable
    {
        return Load(typeof(T), name, folder) as T;
    }

    public static TORVOROSavable Load(Type type, string name, string folder)
    {
        byte[] data = LoadFastBinary(name, folder);
        if (data == null)
        {
            return null;
        }
        try
        {
            return fromBytes(type, data);
        }
        catch (Exception e)
        {
            TORVOROBaseAbstract.exc(e, "Cannot read " + folder + name);
            return null;
        }
    }

    /// <summary>
    /// XML of the object's runtime type, stamped with the current save version.
    /// </summary>
    public static byte[] toBytes(TORVOROSavable savable)
    {
        savable.savedVersion = TORVOROConst.saveVersion;
        savable.encrypt();
        try
        {
            using (MemoryStream stream = new MemoryStream())
            {
                serializerFor(savable.GetType()).Serialize(stream, savable);
                return stream.ToArray();
            }
        }
        finally
        {
            savable.decrypt();
        }
    }

    /// <summary>
    /// Reads XML written by toBytes; an older save version is brought up to date.
    /// </summary>
    public static TORVOROSavable fromBytes(Type type, byte[] data)
    {
        TORVOROSavable savable;
        using (MemoryStream stream = new MemoryStream(data))
        {
            savable = (TORVOROSavable)serializerFor(type).Deserialize(stream);
        }
        savable.decrypt();
        if (savable.savedVersion != TORVOROConst.saveVersion)
        {
            savable.updateToNewVersion(savable.savedVersion, TORVOROConst.saveVersion);
            savable.savedVersion = TORVOROConst.saveVersion;
        }
        return savable;
    }

    private static XmlSerializer serializerFor(Type type)
    {
        lock (serializers)
        {
            XmlSerializer serializer;
            if (!serializers.TryGetValue(type, out serializer))
            {
                serializer = new XmlSerializer(type);
                serializers[type] = serializer;
            }
            return serializer;
        }
    }

    private static void writeAtomically(string path, byte[] data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        string temp = path + ".tmp";
        File.WriteAllBytes(temp, data);
        File.Move(temp, path, true);
    }
}
