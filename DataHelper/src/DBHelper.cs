/*
 * Points an existing Entity Framework context at another SQL Server database by rewriting its
 * connection string in place. The extension method reads the EF connection string from
 * configuration, takes out the inner SQL Server string, overwrites whichever server, catalog and
 * login parts are supplied, and assigns the result to the context's connection.
 */
using System;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;

namespace DataHelper
{
    public static class DBHelper
    {
        public static void ChangeDatabase(this DbContext source, String initialCatalog = "", String dataSource = "", String userId = "", String password = "", bool integratedSecuity = true, String configConnectionStringName = "")
        {
            try
            {
                // First lets build the sql server connection string
                String connectionStringName = string.IsNullOrEmpty(configConnectionStringName) ? source.GetType().Name : configConnectionStringName;
                // With no name given, the context's runtime type name is the configuration key, so
                // a context class MyEntities looks up "MyEntities"; a missing entry yields null
                // and the ConnectionString access throws.
                EntityConnectionStringBuilder efBuilder = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString);

                // Next lets get the underlying linked database string
                SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(efBuilder.ProviderConnectionString);

                // Update the SQL Server connection string
                if (!string.IsNullOrEmpty(initialCatalog))
                    sqlBuilder.InitialCatalog = initialCatalog;

                // An empty argument keeps the configured value; only non-empty values overwrite
                // it.
                if (!string.IsNullOrEmpty(dataSource))
                    sqlBuilder.DataSource = dataSource;

                if (!string.IsNullOrEmpty(userId))
                    sqlBuilder.UserID = userId;

                if (!string.IsNullOrEmpty(password))
                    sqlBuilder.Password = password;

                // Unlike the other parts, this is set on every call, so the default true turns on
                // Windows authentication even when a user id and password are passed.
                sqlBuilder.IntegratedSecurity = integratedSecuity;

                // Update the Entity connection string
                source.Database.Connection.ConnectionString = sqlBuilder.ConnectionString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
