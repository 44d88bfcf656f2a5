/*
 * Runs once, in the static constructor, to read the server, database, user and password from
 * ConnectionDataClass.GetConnectionData. From these it builds a connection string with a
 * 180-second connect timeout, and exposes that string and the database name read-only.
 */
using Meldevio.Utilities;

namespace Meldevio.Economy.ExportDLL 
{
  public static class ConnectionInfoClass
  {
    private static string mConnectionString;
    private static string mDatabase;

    static ConnectionInfoClass()
    {
      mConnectionString = "";
      mDatabase = "";

        ConnectionDataClass cd = new ConnectionDataClass(null);
      cd.GetConnectionData();
      mDatabase = cd.mDatabase;
      mConnectionString = string.Format("server={0:S}; Database={1:S}; uid={2:S}; pwd={3:S};Connection Timeout=180;",
                cd.mServerName, cd.mDatabase, cd.mUserName, cd.mPassword);
    
    }

    public static string ConnectionString
    {
      get { return mConnectionString; }
    }
    public static string Database
    {
      get { return mDatabase; }
    }

    

    


  }
}
