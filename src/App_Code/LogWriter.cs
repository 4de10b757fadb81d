using System;
using System.Configuration;
using System.IO;
using System.Web;

/// <summary>
/// Writes the application's log: one dated line per message, appended to the file named by
/// appSettings "LogFile" (relative to the site root).
/// </summary>
public class LogWriter
{
    private static readonly object objLock = new object();

    /// <summary>
    /// Append a dated line to the log file. Never throws.
    /// </summary>
    /// <param name="msg">message to log</param>
    public static void WriteLog(string msg)
    {
        try
        {
            string strPath = getLogPath();
            lock (objLock)
            {
                string strDir = Path.GetDirectoryName(strPath);
                if (strDir != "" && !Directory.Exists(strDir))
                {
                    Directory.CreateDirectory(strDir);
                }
                File.AppendAllText(strPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine);
            }
        }
        catch (Exception)
        {
            //Logging must never break the caller
        }
    }

    /// <summary>
    /// Full path of the log file: appSettings "LogFile" under the site root
    /// </summary>
    /// <returns>Returns log file path</returns>
    private static string getLogPath()
    {
        return Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["LogFile"]);
    }
}
