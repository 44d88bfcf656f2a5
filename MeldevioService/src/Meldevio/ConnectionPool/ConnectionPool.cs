/*
 * Holds one process-wide SqlConnection, built on the first CreateDatabaseConnection call from the
 * connectionData settings or from a ConnectionPoolData passed in, and opened whenever it is found
 * in any state but Open. Later calls reuse that object and ignore the settings they pass.
 */
using System.Data;
using System.Data.SqlClient;
using Meldevio.Utilities;

namespace Meldevio.ConnectionPool
{
    public static class ConnectionPool
    {
        const int RECONNECT_COUNT = 3;

        /// <summary>
        /// Null until the first CreateDatabaseConnection call; MainClass passes it straight to
        /// SystemDateClass.
        /// </summary>
        public static SqlConnection dbConnection = null;

        /// <summary>
        /// The hotel's connection settings and service name from UserId.Sys, filled by
        /// GetConnectionData().
        /// </summary>
        public static ConnectionDataClass connectionData = new ConnectionDataClass(null);

        /// <summary>
        /// Connects with the settings held in connectionData.
        /// </summary>
        public static void CreateDatabaseConnection()
        {
            CreateDatabaseConnection(new ConnectionPoolData()
            {
                Server = connectionData.mServerName,
                Database = connectionData.mDatabase,
                UserName = connectionData.mUserName,
                PassWord = connectionData.mPassword
            });
        }

        public static void CreateDatabaseConnection(ConnectionPoolData cd)
        {
            if (dbConnection == null)
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                // Null fields are written as empty strings; ConnectTimeout is in seconds and
                // bounds each Open.
                builder.DataSource = cd.Server ?? "";
                builder.InitialCatalog = cd.Database ?? "";
                builder.UserID = cd.UserName ?? "";
                builder.Password = cd.PassWord ?? "";
                builder.ConnectTimeout = 30;
                dbConnection = new SqlConnection(builder.ConnectionString);
            }
            // Runs on every call, so a closed shared connection is reopened here.
            if (dbConnection.State != ConnectionState.Open)
                dbConnection.Open();
        }
    }

    public class ConnectionPoolData
    {
        public string Server;
        public string Database;
        public string UserName;
        public string PassWord;
    }
}
