using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Meldevio.Utilities
{
    /// <summary>
    /// Reads the hotel's connection settings from the ini file UserId.Sys in the program's
    /// folder: section [Database] with ServerName, DatabaseName, UserName and Password, and
    /// section [MeldevioService] with ServiceName. A missing key leaves its field "".
    /// </summary>
    public class ConnectionDataClass
    {
        private const string INIFILENAME = "UserId.Sys";

        public string mServerName;
        public string mDatabase;
        public string mUserName;
        public string mPassword;
        public string mServiceName;

        /// <summary>
        /// The owner takes no part in the reading; callers may pass null.
        /// </summary>
        public ConnectionDataClass(object owner)
        {
            mServerName = "";
            mDatabase = "";
            mUserName = "";
            mPassword = "";
            mServiceName = "";
        }

        /// <summary>
        /// Throws FileNotFoundException when the program's folder has no UserId.Sys.
        /// </summary>
        public void GetConnectionData()
        {
            Dictionary<string, string> values = ReadIniFile(GetIniFileName());

            mServerName = GetValue(values, "Database", "ServerName");
            // The database name may be written bracket-quoted, as in "[Meldevio]".
            mDatabase = GetValue(values, "Database", "DatabaseName").Replace("[", "").Replace("]", "");
            mUserName = GetValue(values, "Database", "UserName");
            mPassword = GetValue(values, "Database", "Password");
            mServiceName = GetValue(values, "MeldevioService", "ServiceName");
        }

        /// <summary>
        /// The full path of the ini file in the program's folder, matching the name in any case.
        /// The program's folder is that of the entry assembly (under mono-service the application
        /// base is the current directory instead), or the application base when there is none.
        /// </summary>
        protected static string GetIniFileName()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            string folder = entry != null ? Path.GetDirectoryName(entry.Location) : AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(folder))
            {
                if (string.Equals(Path.GetFileName(file), INIFILENAME, StringComparison.OrdinalIgnoreCase))
                    return file;
            }
            throw new FileNotFoundException(String.Format("The file {0} was not found in {1}.", INIFILENAME, folder), Path.Combine(folder, INIFILENAME));
        }

        protected static string GetValue(Dictionary<string, string> values, string section, string key)
        {
            string value;
            if (values.TryGetValue(section + "]" + key, out value))
                return value;
            return "";
        }

        /// <summary>
        /// Keys are "section]key", compared in any case. Lines starting with ';', '#' or '\'' are
        /// comments.
        /// </summary>
        protected static Dictionary<string, string> ReadIniFile(string fileName)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string section = "";
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line == "" || line[0] == ';' || line[0] == '#' || line[0] == '\'')
                    continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0)
                    values[section + "]" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return values;
        }
    }
}
