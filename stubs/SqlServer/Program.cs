// SQL Server stand-in (stubs/SqlServer): SQL Server cannot run on these machines, so this small program
// takes its place for the project's tests and local runs. It is no general SQL Server emulation.
// It listens on 127.0.0.1:1433 and speaks as much TDS 7.4 as Mono 6.8's System.Data.SqlClient (and LINQ to
// SQL over it) needs: PRELOGIN (encryption NOT_SUP, so no TLS), LOGIN7 (any user and password; the login's
// database names a local PostgreSQL database, e.g. Meldevio or MeldevioDirect), SQL batches, sp_executesql
// RPCs with typed parameters (PLP and NTEXT included), transaction-manager begin/commit/rollback, attention,
// the pooled-connection reset bit and abrupt disconnects (the running statement is cancelled). Requests are
// reassembled from their packets, responses split at the packet size. Each statement is rewritten from T-SQL
// by TSql.cs and run on PostgreSQL through Npgsql; result columns are typed as SQL Server would type them
// (int, smallint, tinyint, bit, money/decimal, float, datetime, nvarchar, varbinary), errors go back as
// ERROR tokens and the connection stays usable.
// `dotnet SqlServer.dll apply FILE...` applies T-SQL schema files (db/*.sql, first line `-- database: NAME`).
// start.sh beside this file starts PostgreSQL, prepares the databases (setup.sql) and starts this listener.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves each accepted client on its own Session. A background read loop reassembles packets
    /// into whole messages and queues them on a channel. Run takes the messages one at a time,
    /// builds each reply in a TdsWriter and sends it split at the packet size; a new packet size
    /// from the login takes effect only after that login reply has been sent. Statements go through
    /// TSql.Translate and run on one PostgreSQL connection per session. A per-database Catalog
    /// cache of tinyint columns and column spellings is dropped after any CREATE, ALTER, DROP or
    /// COMMENT, and SqlError carries the SQL Server error number that goes back in an ERROR token.
    /// </summary>
    sealed class SqlError : Exception
    {
        public readonly int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    static class Program
    {
        static readonly string PgBase = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_PG")
            ?? "Host=127.0.0.1;Port=5432;Username=standin;Password=standin";

public static string ConnString(string db) => PgBase + ";Pooling=false;Database=" + db;

        static int Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            if (args.Length > 0 && args[0] == "apply") return Apply(args.Skip(1));
            var listener = new TcpListener(IPAddress.Loopback, 1433);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                _ = Task.Run(() => new Session(client).Run());
            }
        }

        /// <summary>Applies T-SQL files in name order; each names its database on its first line. GO separates batches.</summary>
        static int Apply(IEnumerable<string> files)
        {
            foreach (var file in files.OrderBy(Path.GetFileName, StringComparer.Ordinal))
            {
                var lines = File.ReadAllLines(file);
                const string Head = "-- database:";
                if (lines.Length == 0 || !lines[0].StartsWith(Head, StringComparison.OrdinalIgnoreCase))
                {
                    Console.Error.WriteLine(file + ": the first line must be '" + Head + " NAME'");
                    return 1;
                }
                string db = lines[0].Substring(Head.Length).Trim();
                using var conn = new NpgsqlConnection(ConnString(db));
                conn.Open();
                var batch = new StringBuilder();
                foreach (var line in lines.Append("GO"))
                {
                    if (!line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase)) { batch.AppendLine(line); continue; }
                    foreach (var st in TSql.Translate(batch.ToString(), Array.Empty<string>()))
                        try { using var cmd = new NpgsqlCommand(st.Sql, conn); cmd.ExecuteNonQuery(); }
                        catch (PostgresException e) { Console.Error.WriteLine(file + ": " + e.MessageText + "\n  in: " + st.Sql); return 1; }
                    batch.Clear();
                }
                Console.WriteLine("applied " + Path.GetFileName(file) + " to " + db);
            }
            return 0;
        }
    }

    /// <summary>Per database (by its oid, new after start.sh --reset): which table columns are tinyint, and each column's T-SQL spelling.</summary>
    sealed class Catalog
    {
        static readonly ConcurrentDictionary<string, Catalog> Cache = new ConcurrentDictionary<string, Catalog>();
        public readonly HashSet<(uint, short)> Tiny = new HashSet<(uint, short)>();
        public readonly Dictionary<(uint, short), string> Names = new Dictionary<(uint, short), string>();

        public static void Forget(string db) => Cache.TryRemove(db, out _);

        public static Catalog Get(string db, NpgsqlConnection conn, NpgsqlTransaction tx)
        {
            if (Cache.TryGetValue(db, out var c)) return c;
            c = new Catalog();
            using var cmd = new NpgsqlCommand(
                "SELECT a.attrelid::int8, a.attnum, t.typname = 'tinyint' AND t.typnamespace = 'dbo'::regnamespace, col_description(a.attrelid, a.attnum) " +
                "FROM pg_attribute a JOIN pg_type t ON t.oid = a.atttypid WHERE a.attnum > 0 AND a.attrelid >= 16384", conn, tx);
            using var r = cmd.ExecuteReader();
            while (r.Read())
            {
                var key = ((uint)r.GetInt64(0), r.GetInt16(1));
                if (r.GetBoolean(2)) c.Tiny.Add(key);
                if (!r.IsDBNull(3)) c.Names[key] = r.GetString(3);
            }
            return Cache[db] = c;
        }
    }

    /// <summary>A typed RPC parameter value.</summary>
    sealed class Param
    {
        public NpgsqlDbType Type;
        public object Value;
        public Param(NpgsqlDbType type, object value)
        {
            // A NULL string (also what AddWithValue(DBNull.Value) sends) takes the type its place needs.
            Type = value == null && type == NpgsqlDbType.Citext ? NpgsqlDbType.Unknown : type;
            Value = value ?? DBNull.Value;
        }
    }

    enum Kind { Int1, Int2, Int4, Int8, Bit, Flt4, Flt8, Dec, Date, Str, Bin, Guid }

    sealed class Col
    {
        public string Name;
        public Kind Kind;
        public int Scale;
        public bool Long;   // nvarchar(max) / varbinary(max), sent as PLP
    }

    sealed class Session
    {
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static long transactions;
        static readonly ConcurrentDictionary<string, string> Oids = new ConcurrentDictionary<string, string>();
        readonly TcpClient client;
        readonly NetworkStream net;
        readonly Channel<(byte type, byte status, byte[] data)> inbox = Channel.CreateUnbounded<(byte, byte, byte[])>();
        CancellationTokenSource running = new CancellationTokenSource();
        volatile bool closed;
        int packetSize = 4096, newPacketSize;
        byte packetId;
        NpgsqlConnection pg;
        NpgsqlTransaction tx;
        long txId;
        string db, dbKey;

        public Session(TcpClient client) { this.client = client; net = client.GetStream(); }

        public async Task Run()
        {
            _ = Task.Run(ReadLoop);
            try
            {
                await foreach (var (type, status, data) in inbox.Reader.ReadAllAsync())
                {
                    if ((status & 0x08) != 0) await Reset();
                    var w = new TdsWriter();
                    try { await Handle(type, data, w); }
                    catch (Exception e) when (!closed)
                    {
                        w = new TdsWriter();
                        w.Error(e is SqlError se ? se.Number : 50000, e is PostgresException pe ? pe.MessageText : e.Message);
                        w.Done(0xFD, 0x02, 0, 0);
                    }
                    if (closed) break;
                    await Send(w);
                    if (newPacketSize > 0) { packetSize = newPacketSize; newPacketSize = 0; }
                }
            }
            catch (Exception) { }
            finally
            {
                closed = true;
                try { pg?.Dispose(); } catch (Exception) { }
                client.Dispose();
            }
        }

        /// <summary>Reads packets and queues each reassembled message; an attention or a disconnect cancels the running statement.</summary>
        async Task ReadLoop()
        {
            var header = new byte[8];
            var message = new MemoryStream();
            byte type = 0, status = 0;
            try
            {
                while (true)
                {
                    await net.ReadExactlyAsync(header);
                    var body = new byte[(header[2] << 8 | header[3]) - 8];
                    await net.ReadExactlyAsync(body);
                    if (message.Length == 0) { type = header[0]; status = header[1]; }
                    message.Write(body);
                    if ((header[1] & 0x01) == 0) continue;
                    if (type == 0x06) running.Cancel();
                    await inbox.Writer.WriteAsync((type, status, message.ToArray()));
                    message = new MemoryStream();
                }
            }
            catch (Exception) { }
            closed = true;
            running.Cancel();
            inbox.Writer.TryComplete();
        }

        async Task Send(TdsWriter w)
        {
            var data = w.ToArray();
            var buf = new MemoryStream();
            int off = 0;
            do
            {
                int n = Math.Min(packetSize - 8, data.Length - off), len = n + 8;
                buf.Write(new byte[] { 0x04, (byte)(off + n >= data.Length ? 1 : 0), (byte)(len >> 8), (byte)len, 0, 0x33, packetId++, 0 });
                buf.Write(data, off, n);
                off += n;
            } while (off < data.Length);
            await net.WriteAsync(buf.ToArray());
        }

        /// <summary>
        /// The reset bit only rolls back an open transaction here, whereas SQL Server's connection
        /// reset also restores session settings and drops temporary objects.
        /// </summary>
        async Task Reset()
        {
            if (tx == null) return;
            try { await tx.RollbackAsync(); } catch (Exception) { }
            tx = null;
        }

        async Task Handle(byte type, byte[] d, TdsWriter w)
        {
            if (type != 0x12 && type != 0x10 && pg == null) throw new SqlError(18456, "Login required.");
            switch (type)
            {
                case 0x12: Prelogin(w); break;
                case 0x10: await Login(d, w); break;
                case 0x01:
                    {
                        var r = new TdsReader(d);
                        r.SkipAllHeaders();
                        await Run(Encoding.Unicode.GetString(d, r.Pos, d.Length - r.Pos), new Dictionary<string, Param>(), w, false);
                        break;
                    }
                case 0x03: await Rpc(d, w); break;
                case 0x0E: await TransactionManager(d, w); break;
                case 0x06:
                    running = new CancellationTokenSource();
                    w.Done(0xFD, 0x20, 0, 0);
                    break;
                default: throw new SqlError(50000, "Unsupported TDS message type 0x" + type.ToString("X2") + ".");
            }
        }

        static void Prelogin(TdsWriter w)
        {
            // VERSION 16.0.4096, ENCRYPTION 2 (not supported), INSTOPT 0, THREADID (empty), MARS 0.
            byte[][] options = { new byte[] { 16, 0, 0x10, 0x00, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Bytes(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            w.Byte(0xFF);
            foreach (var o in options) w.Bytes(o);
        }

        /// <summary>
        /// Any user name and password are accepted without a check, unlike SQL Server, which
        /// authenticates the login; only the database field is read, and a database that is not
        /// found gives error 4060.
        /// </summary>
        async Task Login(byte[] d, TdsWriter w)
        {
            string Field(int at) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);
            string want = Field(68).Trim('[', ']');
            await using (var c = new NpgsqlConnection(Program.ConnString("postgres")))
            {
                await c.OpenAsync();
                await using var cmd = new NpgsqlCommand("SELECT datname, oid::text FROM pg_database WHERE lower(datname) = lower($1)", c);
                cmd.Parameters.Add(new NpgsqlParameter { Value = want == "" ? "master" : want });
                await using var r = await cmd.ExecuteReaderAsync();
                if (await r.ReadAsync()) { db = r.GetString(0); dbKey = r.GetString(1); }
            }
            if (db == null)
            {
                w.Error(4060, "Cannot open database \"" + want + "\" requested by the login. The login failed.", 11);
                w.Done(0xFD, 0x02, 0, 0);
                return;
            }
            pg = new NpgsqlConnection(Program.ConnString(db));
            await pg.OpenAsync();
            // Npgsql keeps the types (citext ...) it loaded for a database: a database made again (start.sh --reset) has new ones.
            if (Oids.TryGetValue(db, out var oid) && oid != dbKey) pg.ReloadTypes();
            Oids[db] = dbKey;
            int size = BitConverter.ToInt32(d, 8);
            newPacketSize = size >= 512 && size <= 32767 ? size : 4096;
            w.EnvChange(1, db, "master");
            w.EnvChange(7, Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.LoginAck();
            w.EnvChange(4, newPacketSize.ToString(), "4096");
            w.Done(0xFD, 0, 0, 0);
        }

        async Task Rpc(byte[] d, TdsWriter w)
        {
            var r = new TdsReader(d);
            r.SkipAllHeaders();
            while (r.Pos < d.Length)
            {
                int nameLength = r.U16();
                int procId = nameLength == 0xFFFF ? r.U16() : 0;
                string proc = nameLength == 0xFFFF ? null : r.Utf16(nameLength);
                r.U16();   // option flags
                var ps = new List<(string name, Param p)>();
                while (r.Pos < d.Length && d[r.Pos] != 0xFF && d[r.Pos] != 0x80)
                {
                    string name = r.Utf16(r.U8());
                    r.U8();   // status flags
                    ps.Add((name, r.Value()));
                }
                if (r.Pos < d.Length) r.Pos++;   // batch separator
                // Only sp_executesql is run, whether it is named or given by its procedure id 10;
                // any other procedure gets error 2812 here, where SQL Server would run it if it
                // exists.
                if (procId != 10 && !"sp_executesql".Equals(proc, StringComparison.OrdinalIgnoreCase))
                {
                    w.Error(2812, "Could not find stored procedure '" + (proc ?? "#" + procId) + "'.");
                    w.Done(0xFE, 0x02, 0, 0);
                    continue;
                }
                var named = new Dictionary<string, Param>();
                foreach (var (name, p) in ps.Skip(2)) named[name.ToLowerInvariant()] = p;
                await Run((string)ps[0].p.Value, named, w, true);
            }
        }

        /// <summary>
        /// Only begin, commit and rollback requests are handled. Any other transaction manager
        /// request, such as save or promote, gives error 50000, where SQL Server supports it.
        /// </summary>
        async Task TransactionManager(byte[] d, TdsWriter w)
        {
            var r = new TdsReader(d);
            r.SkipAllHeaders();
            int request = r.U16();
            var old = BitConverter.GetBytes(txId);
            switch (request)
            {
                case 5:   // begin
                    if (tx == null) tx = await pg.BeginTransactionAsync();
                    txId = Interlocked.Increment(ref transactions);
                    w.EnvChange(8, BitConverter.GetBytes(txId), new byte[0]);
                    break;
                case 7:   // commit
                case 8:   // rollback
                    if (tx != null)
                    {
                        var t = tx;
                        tx = null;
                        if (request == 7) await t.CommitAsync(); else await t.RollbackAsync();
                    }
                    w.EnvChange(request == 7 ? (byte)9 : (byte)10, new byte[0], old);
                    break;
                default: throw new SqlError(50000, "Unsupported transaction manager request " + request + ".");
            }
            w.Done(0xFD, 0, 0, 0);
        }

        /// <summary>Runs a T-SQL batch statement by statement; stops at the first error.</summary>
        async Task Run(string sql, Dictionary<string, Param> ps, TdsWriter w, bool rpc)
        {
            bool ok;
            try
            {
                ok = true;
                foreach (var st in TSql.Translate(sql, ps.Keys))
                    if (!(ok = await Exec(st, ps, w, rpc ? (byte)0xFF : (byte)0xFD))) break;
            }
            catch (SqlError e)
            {
                w.Error(e.Number, e.Message);
                ok = false;
            }
            if (rpc) w.ReturnStatus(ok ? 0 : -6);
            w.Done(rpc ? (byte)0xFE : (byte)0xFD, ok ? (ushort)0 : (ushort)0x02, 0, 0);
        }

        async Task<bool> Exec(PgStatement st, Dictionary<string, Param> ps, TdsWriter w, byte done)
        {
            var catalog = Catalog.Get(dbKey, pg, tx);
            retry:
            if (tx != null) await Raw("SAVEPOINT standin");
            try
            {
                long rows = 0;
                bool select = false;
                await using (var cmd = new NpgsqlCommand(st.Sql, pg, tx))
                {
                    foreach (var n in st.ParamNames) cmd.Parameters.Add(new NpgsqlParameter { NpgsqlDbType = ps[n].Type, Value = ps[n].Value });
                    await using var rd = await cmd.ExecuteReaderAsync(running.Token);
                    do
                        if (rd.FieldCount > 0) { select = true; rows = await Result(rd, st, catalog, w); }
                    while (await rd.NextResultAsync(running.Token));
                    if (!select) rows = rd.RecordsAffected;
                }
                if (st.Verb is "CREATE" or "ALTER" or "DROP" or "COMMENT") Catalog.Forget(dbKey);
                ushort command = st.Verb switch { "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => select ? (ushort)0xC1 : (ushort)0 };
                w.Done(done, (ushort)(0x01 | (command != 0 ? 0x10 : 0)), command, rows);
                if (tx != null) await Raw("RELEASE SAVEPOINT standin");
                return true;
            }
            catch (PostgresException e)
            {
                if (tx != null) await Raw("ROLLBACK TO SAVEPOINT standin");
                if (e.SqlState == "42804" && TSql.CastCaseBranches(st, e.MessageText, e.Position)) goto retry;
                w.Error(ErrorNumber(e.SqlState), e.MessageText + (e.Detail != null ? " (" + e.Detail + ")" : ""));
                return false;
            }
            catch (Exception e) when (!closed && e is OperationCanceledException or NpgsqlException { InnerException: TimeoutException or OperationCanceledException })
            {
                w.Error(3621, "The statement has been terminated.");
                return false;
            }
        }

        async Task Raw(string sql)
        {
            await using var cmd = new NpgsqlCommand(sql, pg, tx);
            await cmd.ExecuteNonQueryAsync();
        }

        static int ErrorNumber(string state) => state switch
        {
            "42P01" => 208, "42703" => 207, "42601" => 102, "23505" => 2627, "23502" => 515, "23503" => 547,
            "22012" => 8134, "22003" => 8115, "42883" => 195, "22P02" or "22007" or "22008" => 245, _ => 50000
        };

        /// <summary>Buffers a result set (the column types depend on all its values), then writes it.</summary>
        async Task<long> Result(NpgsqlDataReader rd, PgStatement st, Catalog catalog, TdsWriter w)
        {
            int n = rd.FieldCount;
            var schema = rd.GetColumnSchema();
            var rows = new List<object[]>();
            while (await rd.ReadAsync(running.Token))
            {
                var v = new object[n];
                for (int i = 0; i < n; i++) v[i] = rd.IsDBNull(i) ? null : rd.GetValue(i);
                rows.Add(v);
            }
            var cols = new Col[n];
            for (int i = 0; i < n; i++)
            {
                var key = (schema[i].TableOID, schema[i].ColumnAttributeNumber ?? (short)0);
                string name = rd.GetName(i);
                var col = cols[i] = new Col
                {
                    Name = st.Names.TryGetValue(name, out var spelled) || catalog.Names.TryGetValue(key, out spelled) ? spelled : name
                };
                var t = rd.GetFieldType(i);
                if (t == typeof(DateTimeOffset) || t == typeof(DateOnly)) t = typeof(DateTime);
                col.Kind = t == typeof(short) ? (catalog.Tiny.Contains(key) ? Kind.Int1 : Kind.Int2) : t == typeof(int) ? Kind.Int4
                    : t == typeof(long) ? Kind.Int8 : t == typeof(bool) ? Kind.Bit : t == typeof(float) ? Kind.Flt4
                    : t == typeof(double) ? Kind.Flt8 : t == typeof(decimal) ? Kind.Dec : t == typeof(DateTime) ? Kind.Date
                    : t == typeof(byte[]) ? Kind.Bin : t == typeof(Guid) ? Kind.Guid : Kind.Str;
                foreach (var row in rows)
                {
                    object v = row[i];
                    if (v == null) continue;
                    if (col.Kind == Kind.Str && v is not string) v = row[i] = Convert.ToString(v, CultureInfo.InvariantCulture);
                    if (v is DateTimeOffset o) row[i] = o.LocalDateTime;
                    else if (v is DateOnly dt) row[i] = dt.ToDateTime(TimeOnly.MinValue);
                    else if (v is decimal m) col.Scale = Math.Max(col.Scale, (decimal.GetBits(m)[3] >> 16) & 0xFF);
                    else if (v is string s && s.Length > 4000 || v is byte[] b && b.Length > 8000) col.Long = true;
                }
                if (col.Kind == Kind.Dec && schema[i].NumericScale is int scale) col.Scale = scale;
            }
            w.ColMetadata(cols);
            foreach (var row in rows) w.Row(cols, row);
            return rows.Count;
        }
    }

    /// <summary>Reads a request message.</summary>
    sealed class TdsReader
    {
        readonly byte[] d;
        public int Pos;
        public TdsReader(byte[] data) { d = data; }

        public int U8() => d[Pos++];
        public int U16() { int v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(d, Pos); Pos += 8; return v; }
        public byte[] Take(int n) { var b = d.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
        public string Utf16(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

        public void SkipAllHeaders()
        {
            int total = BitConverter.ToInt32(d, 0);
            if (total >= 4 && total <= d.Length) Pos = total;
        }

        byte[] Short() { int n = U16(); return n == 0xFFFF ? null : Take(n); }
        byte[] LongLen() { int n = I32(); return n == -1 ? null : Take(n); }

        byte[] Plp()
        {
            if ((ulong)I64() == ulong.MaxValue) return null;
            var m = new MemoryStream();
            for (int n; (n = I32()) != 0;) m.Write(Take(n));
            return m.ToArray();
        }

        static string Text(byte[] b, bool unicode) => b == null ? null : (unicode ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(b);

        static DateTime DateTime(int days, long ticks300) =>
            new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)(ticks300 / 0.3 + 0.5) * TimeSpan.TicksPerMillisecond);

        static decimal Decimal(byte[] magnitude, int scale, bool negative)
        {
            var m = new BigInteger(magnitude, isUnsigned: true);
            while (m > new BigInteger(decimal.MaxValue)) { m /= 10; scale--; }
            var b = m.ToByteArray(isUnsigned: true);
            Array.Resize(ref b, 12);
            return new decimal(BitConverter.ToInt32(b, 0), BitConverter.ToInt32(b, 4), BitConverter.ToInt32(b, 8), negative, (byte)Math.Max(0, scale));
        }

        /// <summary>TYPE_INFO and value of an RPC parameter.</summary>
        public Param Value()
        {
            int type = U8();
            switch (type)
            {
                case 0x26:   // INTN
                    {
                        int max = U8(), len = U8();
                        var t = max == 8 ? NpgsqlDbType.Bigint : max == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Smallint;
                        object v = len switch { 0 => null, 1 => (short)U8(), 2 => (short)U16(), 4 => I32(), _ => (object)I64() };
                        return new Param(t, v);
                    }
                case 0x68: U8(); return new Param(NpgsqlDbType.Boolean, U8() == 0 ? null : U8() != 0);
                case 0x6D:   // FLTN
                    {
                        int max = U8(), len = U8();
                        object v = len == 0 ? null : len == 4 ? BitConverter.ToSingle(Take(4)) : BitConverter.ToDouble(Take(8));
                        return new Param(max == 4 ? NpgsqlDbType.Real : NpgsqlDbType.Double, v);
                    }
                case 0x6F:   // DATETIMN
                    {
                        U8();
                        int len = U8();
                        object v = len == 0 ? null : len == 8 ? DateTime(I32(), (uint)I32()) : (object)DateTime(U16(), U16() * 60 * 300L);
                        return new Param(NpgsqlDbType.Timestamp, v);
                    }
                case 0x6E:   // MONEYN
                    {
                        U8();
                        int len = U8();
                        object v = len == 0 ? null : len == 4 ? I32() / 10000m : (object)(((long)I32() << 32 | (uint)I32()) / 10000m);
                        return new Param(NpgsqlDbType.Numeric, v);
                    }
                case 0x6A: case 0x6C:   // DECIMALN, NUMERICN
                    {
                        U8(); U8();
                        int scale = U8(), len = U8();
                        if (len == 0) return new Param(NpgsqlDbType.Numeric, null);
                        bool negative = U8() == 0;
                        return new Param(NpgsqlDbType.Numeric, Decimal(Take(len - 1), scale, negative));
                    }
                case 0x24: U8(); return new Param(NpgsqlDbType.Uuid, U8() == 0 ? null : new Guid(Take(16)));
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:   // NVARCHAR, NCHAR, VARCHAR, CHAR
                    {
                        int max = U16();
                        // The five collation bytes are skipped, so VARCHAR, CHAR and TEXT values
                        // are decoded as code page 1252 whatever collation they carry, whereas SQL
                        // Server uses that collation's code page.
                        Pos += 5;
                        return new Param(NpgsqlDbType.Citext, Text(max == 0xFFFF ? Plp() : Short(), type is 0xE7 or 0xEF));
                    }
                case 0x63: case 0x23:   // NTEXT, TEXT
                    I32();
                    Pos += 5;
                    return new Param(NpgsqlDbType.Citext, Text(LongLen(), type == 0x63));
                case 0xA5: case 0xAD:   // VARBINARY, BINARY
                    {
                        int max = U16();
                        return new Param(NpgsqlDbType.Bytea, max == 0xFFFF ? Plp() : Short());
                    }
                case 0x22: I32(); return new Param(NpgsqlDbType.Bytea, LongLen());   // IMAGE
                case 0x30: return new Param(NpgsqlDbType.Smallint, (short)U8());
                case 0x34: return new Param(NpgsqlDbType.Smallint, (short)U16());
                case 0x38: return new Param(NpgsqlDbType.Integer, I32());
                case 0x7F: return new Param(NpgsqlDbType.Bigint, I64());
                case 0x32: return new Param(NpgsqlDbType.Boolean, U8() != 0);
                case 0x3E: return new Param(NpgsqlDbType.Double, BitConverter.ToDouble(Take(8)));
                case 0x3B: return new Param(NpgsqlDbType.Real, BitConverter.ToSingle(Take(4)));
                case 0x1F: return new Param(NpgsqlDbType.Citext, null);
                default: throw new SqlError(8016, "Parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
            }
        }
    }

    /// <summary>Builds a response message (split into packets by Session.Send).</summary>
    sealed class TdsWriter
    {
        readonly MemoryStream m = new MemoryStream();
        public byte[] ToArray() => m.ToArray();
        public void Byte(int b) => m.WriteByte((byte)b);
        public void Bytes(byte[] b) => m.Write(b);
        public void U16(int v) => Bytes(BitConverter.GetBytes((ushort)v));
        public void I32(int v) => Bytes(BitConverter.GetBytes(v));
        public void I64(long v) => Bytes(BitConverter.GetBytes(v));
        void BVarchar(string s) { Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        void UsVarchar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        /// <summary>A token with a 2-byte length before its body.</summary>
        void Token(int token, Action<TdsWriter> body)
        {
            var inner = new TdsWriter();
            body(inner);
            var b = inner.ToArray();
            Byte(token);
            U16(b.Length);
            Bytes(b);
        }

        public void EnvChange(byte type, string value, string old) => Token(0xE3, t => { t.Byte(type); t.BVarchar(value); t.BVarchar(old); });

        public void EnvChange(byte type, byte[] value, byte[] old) =>
            Token(0xE3, t => { t.Byte(type); t.Byte(value.Length); t.Bytes(value); t.Byte(old.Length); t.Bytes(old); });

        public void LoginAck() => Token(0xAD, t =>
        {
            t.Byte(1);
            t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            t.BVarchar("SQL Server stand-in");
            t.Bytes(new byte[] { 16, 0, 0x10, 0x00 });   // 16.0.4096
        });

        public void Error(int number, string message, int severity = 16) => Token(0xAA, t =>
        {
            t.I32(number);
            t.Byte(1);
            t.Byte(severity);
            t.UsVarchar(message.Length > 4000 ? message.Substring(0, 4000) : message);
            t.BVarchar("127.0.0.1");
            t.BVarchar("");
            t.I32(1);
        });

        public void Done(byte token, ushort status, ushort command, long rows)
        {
            Byte(token);
            U16(status);
            U16(command);
            I64(rows);
        }

        public void ReturnStatus(int value) { Byte(0x79); I32(value); }

        public void ColMetadata(Col[] cols)
        {
            Byte(0x81);
            U16(cols.Length);
            foreach (var c in cols)
            {
                I32(0);
                // Every column is reported as nullable and updatable with user type 0, whatever
                // the PostgreSQL column allows, whereas SQL Server reports each column's own
                // nullability.
                U16(0x0009);   // nullable, updatable
                switch (c.Kind)
                {
                    case Kind.Int1: Byte(0x26); Byte(1); break;
                    case Kind.Int2: Byte(0x26); Byte(2); break;
                    case Kind.Int4: Byte(0x26); Byte(4); break;
                    case Kind.Int8: Byte(0x26); Byte(8); break;
                    case Kind.Bit: Byte(0x68); Byte(1); break;
                    case Kind.Flt4: Byte(0x6D); Byte(4); break;
                    case Kind.Flt8: Byte(0x6D); Byte(8); break;
                    // Decimals always go out with precision 38, and the scale is the declared one
                    // if the column has one, otherwise the largest seen in the rows; SQL Server
                    // sends the column's declared precision.
                    case Kind.Dec: Byte(0x6A); Byte(17); Byte(38); Byte(c.Scale); break;
                    case Kind.Date: Byte(0x6F); Byte(8); break;
                    case Kind.Guid: Byte(0x24); Byte(16); break;
                    case Kind.Str: Byte(0xE7); U16(c.Long ? 0xFFFF : 8000); Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
                    case Kind.Bin: Byte(0xA5); U16(c.Long ? 0xFFFF : 8000); break;
                }
                BVarchar(c.Name);
            }
        }

        public void Row(Col[] cols, object[] row)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Length; i++)
            {
                var c = cols[i];
                object v = row[i];
                if (v == null)
                {
                    if (c.Kind is Kind.Str or Kind.Bin) { if (c.Long) I64(-1); else U16(0xFFFF); }
                    else Byte(0);
                    continue;
                }
                switch (c.Kind)
                {
                    case Kind.Int1: Byte(1); Byte(Convert.ToByte(v)); break;
                    case Kind.Int2: Byte(2); Bytes(BitConverter.GetBytes((short)v)); break;
                    case Kind.Int4: Byte(4); I32((int)v); break;
                    case Kind.Int8: Byte(8); I64((long)v); break;
                    case Kind.Bit: Byte(1); Byte((bool)v ? 1 : 0); break;
                    case Kind.Flt4: Byte(4); Bytes(BitConverter.GetBytes((float)v)); break;
                    case Kind.Flt8: Byte(8); Bytes(BitConverter.GetBytes((double)v)); break;
                    case Kind.Guid: Byte(16); Bytes(((Guid)v).ToByteArray()); break;
                    case Kind.Dec:
                        {
                            decimal d = (decimal)v;
                            var bits = decimal.GetBits(d);
                            var mag = new BigInteger(bits.Take(3).SelectMany(BitConverter.GetBytes).ToArray(), isUnsigned: true);
                            int scale = (bits[3] >> 16) & 0xFF;
                            if (scale < c.Scale) mag *= BigInteger.Pow(10, c.Scale - scale);
                            else if (scale > c.Scale) mag = (mag + BigInteger.Pow(10, scale - c.Scale) / 2) / BigInteger.Pow(10, scale - c.Scale);
                            var b = mag.ToByteArray(isUnsigned: true);
                            Array.Resize(ref b, 16);
                            Byte(17);
                            Byte(d < 0 ? 0 : 1);
                            Bytes(b);
                            break;
                        }
                    case Kind.Date:
                        {
                            var dt = (DateTime)v;
                            int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                            long ticks = (long)Math.Round(dt.TimeOfDay.Ticks / (double)TimeSpan.TicksPerMillisecond * 0.3);
                            if (ticks >= 25920000) { days++; ticks = 0; }
                            Byte(8);
                            I32(days);
                            I32((int)ticks);
                            break;
                        }
                    case Kind.Str:
                    case Kind.Bin:
                        {
                            var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                            if (!c.Long) { U16(b.Length); Bytes(b); break; }
                            I64(b.Length);
                            if (b.Length > 0) { I32(b.Length); Bytes(b); }
                            I32(0);
                            break;
                        }
                }
            }
        }
    }
}
