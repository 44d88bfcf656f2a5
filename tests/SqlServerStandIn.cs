using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// Test helper for the SQL Server stand-in (stubs/SqlServer): starts it once per test run when nothing
/// answers on 127.0.0.1:1433, gives the hotel and central connection strings, and runs seed SQL.
/// Tests that change rows other tests read too (e.g. dbo.System) join [Collection(SqlServerStandIn.Shared)].
/// </summary>
public static class SqlServerStandIn
{
    public const string Shared = "Shared database rows";
    static readonly object gate = new object();
    static bool running;

    /// <summary>The hotel database (Meldevio).</summary>
    public static string Hotel => ConnectionString("Meldevio");

    /// <summary>The central database (MeldevioDirect).</summary>
    public static string Central => ConnectionString("MeldevioDirect");

    public static string ConnectionString(string database)
    {
        EnsureRunning();
        return "Server=127.0.0.1;Database=" + database + ";User ID=sa;Password=standin";
    }

    /// <summary>The repository's root folder (the one holding stubs/ and db/).</summary>
    public static string RepositoryRoot
    {
        get
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "stubs", "SqlServer", "start.sh")))
                dir = dir.Parent;
            return dir?.FullName ?? throw new DirectoryNotFoundException("stubs/SqlServer/start.sh not found above the test folder");
        }
    }

    public static void EnsureRunning()
    {
        lock (gate)
        {
            if (running || (running = Answers())) return;
            var start = new ProcessStartInfo("bash", "\"" + Path.Combine(RepositoryRoot, "stubs", "SqlServer", "start.sh") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("stubs/SqlServer/start.sh failed: " + output);
            }
            running = true;
        }
    }

    static bool Answers()
    {
        try
        {
            using (var client = new TcpClient())
            {
                client.Connect("127.0.0.1", 1433);
                return true;
            }
        }
        catch (SocketException)
        {
            return false;
        }
    }

    /// <summary>Runs T-SQL with the values as @p0, @p1, ... and returns the rows affected.</summary>
    public static int Execute(string connectionString, string sql, params object[] values)
    {
        using (var conn = new SqlConnection(connectionString))
        using (var cmd = Command(conn, sql, values))
            return cmd.ExecuteNonQuery();
    }

    /// <summary>Runs T-SQL with the values as @p0, @p1, ... and returns the first column of the first row.</summary>
    public static object Scalar(string connectionString, string sql, params object[] values)
    {
        using (var conn = new SqlConnection(connectionString))
        using (var cmd = Command(conn, sql, values))
            return cmd.ExecuteScalar();
    }

    static SqlCommand Command(SqlConnection conn, string sql, object[] values)
    {
        conn.Open();
        var cmd = new SqlCommand(sql, conn);
        for (int i = 0; i < values.Length; i++)
            cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        return cmd;
    }
}

[CollectionDefinition(SqlServerStandIn.Shared)]
public class SharedDatabaseRows
{
}
