using System;
using UnityEngine;

/// <summary>
/// Base of the framework's services and its logger. The static helpers may be called from any
/// thread: each line goes to the console and to the log file TORVOROFilesUtils.createNewLogFile
/// started.
/// </summary>
public abstract class TORVOROBaseAbstract : MonoBehaviour
{
    private static readonly object logLock = new object();

    public static void d(string message)
    {
        log("D", message);
    }

    public static void i(string message)
    {
        log("I", message);
    }

    public static void w(string message)
    {
        log("W", message);
    }

    public static void e(string message)
    {
        log("E", message);
    }

    public static void exc(Exception exception, string message = null)
    {
        string prefix = message == null ? string.Empty : message + ": ";
        log("E", prefix + (exception == null ? "null exception" : exception.ToString()));
    }

    private static void log(string level, string message)
    {
        string line = DateTime.Now.ToString("HH:mm:ss.fff") + " [" + level + "] " + message;
        lock (logLock)
        {
            Console.WriteLine(line);
            TORVOROFilesUtils.appendToLogFile(line);
        }
    }
}
