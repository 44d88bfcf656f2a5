/*
 * Appends text lines to a daily log file in a Logs\EconomyExport folder next to the executing
 * assembly. Write opens the log on first use and reopens it when the calendar date changes, so
 * callers need not call OpenLog first. OpenLog builds the file name from the date. When another
 * process holds that file exclusively, it adds tildes to the name and opens the result for
 * appending with AutoFlush. The writer, its date and the file path are static and shared by every
 * caller.
 */
using System;
using System.IO;

namespace Meldevio.Economy.ExportDLL
{
    public static class LogClass
    {
        private static DateTime mLogDate = DateTime.Now.Date;
        private static StreamWriter mStreamWriter;
        private static string mCurrentLogFile = "";

        /// <summary>
        /// A file counts as locked only when opening it with FileShare.None throws IOException;
        /// OpenOrCreate creates a missing file, empty, as a side effect.
        /// </summary>
        private static bool FileIsLocked(String strFullFileName)
        {
            bool blnReturn = false;

            try
            {
                System.IO.File.Open(strFullFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read, System.IO.FileShare.None).Close();
            }
            catch (System.IO.IOException)
            {
                blnReturn = true;
            }

            return blnReturn;
        }

        public static void OpenLog()
        {
            CloseLog();

            mLogDate = DateTime.Now.Date;
            string logDateText = string.Format("{0:yyyyMMdd}", mLogDate);

            string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Logs\" + "EconomyExport" + @"\";
            string filePath = "";

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            filePath = path + logDateText + string.Format(".EconomyExport{0}.log", "");

            string filePathExtension = "";
            // Each pass adds one tilde, for example yyyyMMdd.EconomyExport~.log and then ~~; after
            // ten tildes the loop stops and that name is opened even if it is still locked.
            while (FileIsLocked(filePath) && filePathExtension.Length < 10)
            {
                //Append tag for log file.
                filePathExtension += "~";
                filePath = path + logDateText + string.Format(".EconomyExport{0}.log", filePathExtension);

            }

            // Append mode keeps earlier lines written on the same day.
            mStreamWriter = new StreamWriter(filePath, true);
            mStreamWriter.AutoFlush = true;

            mCurrentLogFile = filePath;
        }

        public static void CloseLog()
        {
            if (mStreamWriter != null)
            {
                mStreamWriter.Flush();
                mStreamWriter.Dispose();
                // Clearing the field makes the next Write reopen a log.
                mStreamWriter = null;
            }
        }

        public static void Write(string s, bool ignoreTimeStamp)
        {
            // Comparing against the stored date makes the first write after midnight switch to
            // that day's file.
            if (mStreamWriter == null || mLogDate != DateTime.Now.Date)
            {
                OpenLog();
            }

            if (mStreamWriter != null)
            {
                // Without a timestamp the text is written unchanged; otherwise it is prefixed with
                // DateTime.Now in the current culture's format.
                if (ignoreTimeStamp)
                    mStreamWriter.WriteLine(string.Format("{0}", s));
                else
                    mStreamWriter.WriteLine(string.Format("{0}: {1}", DateTime.Now, s));
            }
        }

        /// <summary>
        /// Stays empty until OpenLog has run once.
        /// </summary>
        public static string CurrentLogFile
        {
            get { return mCurrentLogFile; }
        }

    }
}
