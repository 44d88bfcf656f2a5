using System;
using System.IO;

namespace MeldevioService
{
    /// <summary>
    /// Appends to one log file per day, "yyyyMMdd.baseName.log" in the given folder, created when
    /// missing. All instances share one lock, so loggers writing the same file do not collide.
    /// </summary>
    public class LogClass
    {
        private static object mLock = new object();
        private string mLogPath;
        private string mBaseName;

        public LogClass(string logPath, string baseName)
        {
            mLogPath = logPath;
            mBaseName = baseName;
        }

        public void Write(string s, bool ignoreTimeStamp)
        {
            lock (mLock)
            {
                if (!Directory.Exists(mLogPath))
                    Directory.CreateDirectory(mLogPath);
                string filePath = Path.Combine(mLogPath, string.Format("{0:yyyyMMdd}.{1}.log", DateTime.Now, mBaseName));
                if (ignoreTimeStamp)
                    File.AppendAllText(filePath, s + Environment.NewLine);
                else
                    File.AppendAllText(filePath, string.Format("{0}: {1}", DateTime.Now, s) + Environment.NewLine);
            }
        }

        /// <summary>
        /// Deletes this log's files last written more than the given number of days ago.
        /// </summary>
        public void DeleteOldLogFiles(int days)
        {
            lock (mLock)
            {
                if (!Directory.Exists(mLogPath))
                    return;
                foreach (string file in Directory.GetFiles(mLogPath, "*." + mBaseName + ".log"))
                {
                    if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-days))
                        File.Delete(file);
                }
            }
            Write(string.Format("MeldevioService.LogClass.DeleteOldLogFiles(), log files older than {0} days deleted.", days), false);
        }
    }
}
