// SQL Server stand-in (stubs/SqlServer), the T-SQL -> PostgreSQL rewrite, done on tokens (no regexes).
// It translates only the forms the project's code sends: [names] and "names" (lower-cased, as PostgreSQL
// folds bare names, so identifiers are case-insensitive), N'..', WITH (NOLOCK) / (nolock), TOP n / TOP (n)
// (-> LIMIT), ISNULL, CONVERT(type, x[, style]), CAST(x AS type), COUNT / SUM typed back as SQL Server types
// them, DATEADD / DATEDIFF / DATEPART units, INSERT ... SELECT CONVERT(Int,SCOPE_IDENTITY()) (split in two),
// SET TRANSACTION ISOLATION LEVEL and other SET options, @params (-> $n), and the DDL of db/*.sql
// (CREATE TABLE / ALTER TABLE ADD / CREATE INDEX with T-SQL types), and a CASE mixing character and integer
// branches (typed int, when PostgreSQL refuses it: CastCaseBranches). GETDATE, LEN, SCOPE_IDENTITY, text +,
// bit = int and the date functions need no rewrite: setup.sql creates them in the database.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum K { Word, Ident, Str, Num, Param, Op }

    sealed class Tok
    {
        public K Kind;
        public string Text;
        public Tok(K kind, string text) { Kind = kind; Text = text; }
        public bool Is(params string[] words) => Kind == K.Word && words.Any(w => string.Equals(w, Text, StringComparison.OrdinalIgnoreCase));
        public bool IsOp(string op) => Kind == K.Op && Text == op;
        public override string ToString() => Kind switch
        {
            K.Ident => "\"" + Text.ToLowerInvariant().Replace("\"", "\"\"") + "\"",
            K.Str => "'" + Text.Replace("'", "''") + "'",
            _ => Text
        };
    }

    /// <summary>One PostgreSQL statement made from one T-SQL statement.</summary>
    sealed class PgStatement
    {
        public string Sql;
        public string Verb;                                   // first word, upper case
        public List<string> ParamNames = new List<string>();  // T-SQL names (lower case) of $1, $2, ...
        public Dictionary<string, string> Names;              // lower-case name -> spelling in the statement
        public List<Tok> Tokens;                              // Sql's tokens
    }

    static class TSql
    {
        public static List<Tok> Tokenize(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
                // Double-quoted text is always read as a name here. SQL Server does that only with
                // QUOTED_IDENTIFIER ON; with it OFF, it reads the text as a string.
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == close)
                        {
                            if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(s[i++]);
                    }
                    r.Add(new Tok(c == '\'' ? K.Str : K.Ident, sb.ToString()));
                    continue;
                }
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    int b = i += 2;
                    while (i < n && Uri.IsHexDigit(s[i])) i++;
                    r.Add(new Tok(K.Num, "'\\x" + s.Substring(b, i - b) + "'::bytea"));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int b = i;
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i + 1 < n && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                        for (i += 2; i < n && char.IsDigit(s[i]); i++) { }
                    r.Add(new Tok(K.Num, s.Substring(b, i - b)));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#' || c == '@')
                {
                    int b = i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '@' || s[i] == '$')) i++;
                    r.Add(new Tok(c == '@' ? K.Param : K.Word, s.Substring(b, i - b)));
                    continue;
                }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two is "<>" or "!=" or ">=" or "<=" or "!<" or "!>")
                {
                    r.Add(new Tok(K.Op, two == "!=" ? "<>" : two == "!<" ? ">=" : two == "!>" ? "<=" : two));
                    i += 2;
                    continue;
                }
                r.Add(new Tok(K.Op, c.ToString()));
                i++;
            }
            return r;
        }

        /// <summary>Translates a T-SQL batch; declared holds the parameter names (lower case, with @).</summary>
        public static List<PgStatement> Translate(string sql, ICollection<string> declared)
        {
            var result = new List<PgStatement>();
            foreach (var st in Statements(Tokenize(sql)))
            {
                string verb = st[0].Kind == K.Word ? st[0].Text.ToUpperInvariant() : "";
                var names = new Dictionary<string, string>();
                for (int i = 0; i < st.Count; i++)
                    if (st[i].Kind is K.Word or K.Ident)
                    {
                        string key = st[i].Text.ToLowerInvariant();
                        if (!names.ContainsKey(key) || i > 0 && st[i - 1].Is("AS")) names[key] = st[i].Text;
                    }
                var t = StripHints(st);
                if (verb == "SET")
                {
                    // SET TRANSACTION ISOLATION LEVEL is session-wide in T-SQL; other SET options are accepted as no-ops.
                    if (t.Count > 4 && t[1].Is("TRANSACTION"))
                        result.Add(new PgStatement { Verb = verb, Names = names, Sql = "SET SESSION CHARACTERISTICS AS TRANSACTION ISOLATION LEVEL " +
                            (t[4].Is("SNAPSHOT") ? "REPEATABLE READ" : string.Join(" ", t.Skip(4)).ToUpperInvariant()) });
                    continue;
                }
                var comments = new List<string>();
                if (verb == "CREATE" && t.Count > 2 && t[1].Is("TABLE")) t = CreateTable(t, comments);
                else if (verb == "ALTER" && t.Count > 4 && t[1].Is("TABLE")) t = AlterTableAdd(t, comments);
                else if (verb == "CREATE" && t.Any(x => x.Is("INDEX")))
                {
                    t = t.Where(x => !x.Is("CLUSTERED", "NONCLUSTERED")).ToList();
                    // If an index of that name exists, it is skipped silently here. SQL Server's
                    // CREATE INDEX fails in that case.
                    t.InsertRange(t.FindIndex(x => x.Is("INDEX")) + 1, Toks("IF NOT EXISTS"));
                }
                t = Top(Xf(t));
                var ps = new PgStatement { Verb = verb, Names = names };
                foreach (var k in t.Where(k => k.Kind == K.Param))
                {
                    string name = k.Text.ToLowerInvariant();
                    // @@IDENTITY is answered with dbo.scope_identity(). SQL Server's @@IDENTITY
                    // also reports identities that triggers inserted in other scopes.
                    if (name == "@@identity") { k.Kind = K.Word; k.Text = "dbo.scope_identity()"; continue; }
                    if (!declared.Contains(name)) throw new SqlError(137, "Must declare the scalar variable \"" + k.Text + "\".");
                    int idx = ps.ParamNames.IndexOf(name);
                    if (idx < 0) { ps.ParamNames.Add(name); idx = ps.ParamNames.Count - 1; }
                    k.Kind = K.Op;
                    k.Text = "$" + (idx + 1);
                }
                ps.Tokens = t;
                ps.Sql = string.Join(" ", t);
                result.Add(ps);
                result.AddRange(comments.Select(c => new PgStatement { Verb = "COMMENT", Sql = c, Names = names }));
            }
            return result;
        }

        /// <summary>Splits at ';' and before the SELECT (of the new identity) that LINQ to SQL puts after INSERT ... VALUES.</summary>
        static List<List<Tok>> Statements(List<Tok> t)
        {
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.IsOp("(")) depth++;
                else if (k.IsOp(")")) depth--;
                bool identity = depth == 0 && k.Is("SELECT") && cur.Count > 0 && cur[0].Is("INSERT") && cur.Any(x => x.Is("VALUES"));
                // A batch is split only at ';' and before the identity SELECT, so two statements
                // with no semicolon between them stay one statement. SQL Server runs them as two.
                if (depth == 0 && k.IsOp(";") || identity)
                {
                    if (cur.Count > 0) res.Add(cur);
                    cur = new List<Tok>();
                    if (!identity) continue;
                }
                cur.Add(k);
            }
            if (cur.Count > 0) res.Add(cur);
            return res;
        }

        static readonly string[] Characters = { "citext", "text", "character varying", "character" }, Integers = { "integer", "smallint", "bigint" };

        /// <summary>
        /// PostgreSQL refuses a CASE whose branches mix character and integer types ("CASE types integer and citext
        /// cannot be matched", at the position of a branch); SQL Server gives it the type of higher precedence, int,
        /// and converts the other branches. Wraps each branch of the CASE around that position in dbo.tsql_case_int
        /// (setup.sql: strings to int, other values as they are). False for any other error or a CASE so wrapped.
        /// </summary>
        public static bool CastCaseBranches(PgStatement st, string message, int position)
        {
            var types = message.StartsWith("CASE types ") && message.EndsWith(" cannot be matched")
                ? message.Substring(11, message.Length - 29).Split(" and ") : new string[0];
            if (types.Length != 2 || !(Characters.Contains(types[0]) && Integers.Contains(types[1]) || Integers.Contains(types[0]) && Characters.Contains(types[1])))
                return false;
            var t = st.Tokens;
            int at = 0;
            for (int offset = 0; at < t.Count && (offset += t[at].ToString().Length + 1) < position; at++) { }
            int start = -1;
            for (int i = at - 1, depth = 0; i >= 0 && start < 0; i--)
            {
                if (t[i].Is("END")) depth++;
                else if (t[i].Is("CASE") && depth-- == 0) start = i;
            }
            if (start < 0) return false;
            var r = t.Take(start + 1).ToList();
            int level = 0, j = start + 1;
            for (bool branch = false; j < t.Count; j++)
            {
                var k = t[j];
                bool ends = level == 0 && k.Is("WHEN", "ELSE", "END");
                if (ends && branch) { r.Add(Op(")")); branch = false; }
                if (ends && k.Is("END")) break;
                r.Add(k);
                if (k.IsOp("(") || k.Is("CASE")) level++;
                else if (k.IsOp(")") || k.Is("END")) level--;
                else if (level == 0 && k.Is("THEN", "ELSE"))
                {
                    if (j + 1 < t.Count && t[j + 1].Is("dbo.tsql_case_int")) return false;
                    r.AddRange(Toks("dbo.tsql_case_int ("));
                    branch = true;
                }
            }
            r.AddRange(t.Skip(j));
            st.Tokens = r;
            st.Sql = string.Join(" ", r);
            return true;
        }

        /// <summary>
        /// These hints are dropped, not mapped. NOLOCK reads no uncommitted rows, READPAST skips no
        /// locked rows and NOWAIT does not fail at once. UPDLOCK, HOLDLOCK, TABLOCKX and XLOCK
        /// change no locking, unlike in SQL Server.
        /// </summary>
        static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "NOLOCK", "READUNCOMMITTED", "READCOMMITTED", "ROWLOCK", "PAGLOCK", "UPDLOCK", "HOLDLOCK", "NOWAIT", "READPAST", "TABLOCK", "TABLOCKX", "XLOCK" };

        /// <summary>Drops table hints: WITH (NOLOCK), (nolock), WITH (NOLOCK, ROWLOCK).</summary>
        static List<Tok> StripHints(List<Tok> t)
        {
            var r = new List<Tok>();
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].IsOp("(") && i + 2 < t.Count && t[i + 1].Kind == K.Word && Hints.Contains(t[i + 1].Text))
                {
                    int j = i + 2;
                    while (j + 1 < t.Count && t[j].IsOp(",") && t[j + 1].Kind == K.Word && Hints.Contains(t[j + 1].Text)) j += 2;
                    if (j < t.Count && t[j].IsOp(")"))
                    {
                        if (r.Count > 0 && r[^1].Is("WITH")) r.RemoveAt(r.Count - 1);
                        i = j;
                        continue;
                    }
                }
                r.Add(t[i]);
            }
            return r;
        }

        static int Close(List<Tok> t, int open)
        {
            for (int i = open, depth = 0; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")") && --depth == 0) return i;
            }
            throw new SqlError(102, "Incorrect syntax: missing ')'.");
        }

        /// <summary>The comma-separated items of t[from..to) at depth 0.</summary>
        static List<List<Tok>> Items(List<Tok> t, int from, int to)
        {
            var res = new List<List<Tok>> { new List<Tok>() };
            for (int i = from, depth = 0; i < to; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")")) depth--;
                if (depth == 0 && t[i].IsOp(",")) res.Add(new List<Tok>());
                else res[^1].Add(t[i]);
            }
            return res;
        }

        static Tok W(string s) => new Tok(K.Word, s);
        static Tok Op(string s) => new Tok(K.Op, s);
        static List<Tok> Toks(string s) => s.Split(' ').Select(x => x is "(" or ")" or "," ? Op(x) : W(x)).ToList();

        static void Call(List<Tok> r, Tok name, List<List<Tok>> args)
        {
            r.Add(name);
            r.Add(Op("("));
            for (int i = 0; i < args.Count; i++)
            {
                if (i > 0) r.Add(Op(","));
                r.AddRange(args[i]);
            }
            r.Add(Op(")"));
        }

        /// <summary>Function-call rewrites, recursively inside the arguments.</summary>
        static List<Tok> Xf(List<Tok> t)
        {
            var r = new List<Tok>();
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Kind != K.Word || i + 1 >= t.Count || !t[i + 1].IsOp("(")) { r.Add(k); continue; }
                int close = Close(t, i + 1);
                var args = Items(t, i + 2, close).Select(Xf).ToList();
                if (args.Count == 1 && args[0].Count == 0) args.Clear();
                int next = close + 1;
                List<Tok> over = null;
                if (next + 1 < t.Count && t[next].Is("OVER") && t[next + 1].IsOp("("))
                {
                    int oc = Close(t, next + 1);
                    over = Xf(t.GetRange(next, oc - next + 1));
                    next = oc + 1;
                }
                switch (k.Text.ToUpperInvariant())
                {
                    case "ISNULL":
                        Call(r, W("COALESCE"), args);
                        break;
                    case "COUNT":   // bigint in PostgreSQL, int in SQL Server
                        r.AddRange(Toks("CAST ("));
                        Call(r, k, args);
                        if (over != null) r.AddRange(over);
                        r.AddRange(Toks("AS integer )"));
                        over = null;
                        break;
                    case "SUM":     // SUM of ints is bigint in PostgreSQL: dbo.tsql_sum narrows it back to int
                        r.AddRange(Toks("dbo.tsql_sum ("));
                        Call(r, k, args);
                        if (over != null) r.AddRange(over);
                        r.Add(Op(")"));
                        over = null;
                        break;
                    case "CONVERT":
                        string type = MapType(args[0]);
                        // The style argument is used only when converting to a character type. A
                        // styled conversion from a string, such as to datetime, ignores it here,
                        // while SQL Server parses the string by that style.
                        if (args.Count > 2 && type == "citext") Call(r, W("dbo.tsql_style"), new List<List<Tok>> { args[1], args[2] });
                        else { r.AddRange(Toks("CAST (")); r.AddRange(args[1]); r.Add(W("AS")); r.Add(W(type)); r.Add(Op(")")); }
                        break;
                    case "CAST":
                        int asAt = args[0].FindLastIndex(x => x.Is("AS"));
                        r.AddRange(Toks("CAST ("));
                        r.AddRange(args[0].Take(asAt));
                        r.Add(W("AS"));
                        r.Add(W(MapType(args[0].Skip(asAt + 1).ToList())));
                        r.Add(Op(")"));
                        break;
                    case "DATEADD": case "DATEDIFF": case "DATEPART":
                        args[0] = new List<Tok> { new Tok(K.Str, Unit(args[0][0].Text)) };
                        Call(r, k, args);
                        break;
                    default:
                        Call(r, k, args);
                        break;
                }
                if (over != null) r.AddRange(over);
                i = next - 1;
            }
            return r;
        }

        static string Unit(string u) => u.ToLowerInvariant() switch
        {
            "dd" or "d" => "day", "mm" or "m" => "month", "yy" or "yyyy" => "year", "hh" => "hour", "mi" or "n" => "minute",
            "ss" or "s" => "second", "wk" or "ww" => "week", "dy" or "y" or "dayofyear" => "doy", "dw" or "weekday" => "dow",
            "qq" or "q" => "quarter", "ms" => "milliseconds", var x => x
        };

        /// <summary>A T-SQL type (tokens of "varchar(50)", "decimal(18, 2)" ...) as a PostgreSQL type.</summary>
        static string MapType(List<Tok> a)
        {
            var nums = a.Where(x => x.Kind == K.Num).Select(x => x.Text).ToList();
            switch (a[0].Text.ToLowerInvariant())
            {
                case "int": case "integer": return "integer";
                case "bigint": return "bigint";
                case "smallint": return "smallint";
                case "tinyint": return "dbo.tinyint";
                case "bit": return "boolean";
                case "money": return "numeric(19,4)";
                case "smallmoney": return "numeric(10,4)";
                case "decimal": case "numeric": return "numeric(" + (nums.Count == 0 ? "18,0" : string.Join(",", nums)) + ")";
                case "float": return nums.Count > 0 && int.Parse(nums[0]) <= 24 ? "real" : "double precision";
                case "real": return "real";
                // datetime keeps milliseconds exactly here, where SQL Server rounds them to steps
                // of .000, .003 and .007 seconds. datetime2 keeps microseconds rather than SQL
                // Server's 100 ns.
                case "datetime": return "timestamp(3)";
                case "datetime2": return "timestamp";
                case "smalldatetime": return "timestamp(0)";
                case "date": return "date";
                case "time": return "time";
                // No length is kept here, so a value longer than n is stored whole and char(n) is
                // not padded with spaces. SQL Server pads char(n) and, with ANSI_WARNINGS on,
                // raises a truncation error.
                case "char": case "nchar": case "varchar": case "nvarchar": case "text": case "ntext": case "sysname": case "xml": return "citext";
                // rowversion and timestamp become a plain bytea that nothing fills. SQL Server
                // sets a new value on every insert and update.
                case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": return "bytea";
                case "uniqueidentifier": return "uuid";
                default: return string.Join(" ", a);
            }
        }

        /// <summary>TOP n / TOP (n) after SELECT [DISTINCT] becomes LIMIT at the end of that SELECT.</summary>
        static List<Tok> Top(List<Tok> t)
        {
            for (int s = 0; s < t.Count; s++)
            {
                if (!t[s].Is("SELECT")) continue;
                int p = s + 1;
                if (p < t.Count && t[p].Is("DISTINCT", "ALL")) p++;
                if (p + 1 >= t.Count || !t[p].Is("TOP")) continue;
                int e = p + 1;
                List<Tok> limit;
                if (t[e].IsOp("(")) { int c = Close(t, e); limit = t.GetRange(e, c - e + 1); e = c + 1; }
                else limit = new List<Tok> { t[e++] };
                // TOP n PERCENT is removed with no LIMIT, so every row comes back; SQL Server
                // returns that share of the rows. Only a TOP after SELECT is rewritten.
                bool percent = e < t.Count && t[e].Is("PERCENT");
                if (percent) e++;
                t.RemoveRange(p, e - p);
                int depth = 0, end = t.Count;
                for (int j = s + 1; j < t.Count; j++)
                {
                    if (t[j].IsOp("(")) depth++;
                    else if (t[j].IsOp(")") && --depth < 0) { end = j; break; }
                    else if (depth == 0 && t[j].Is("UNION", "EXCEPT", "INTERSECT")) { end = j; break; }
                }
                if (!percent) { t.Insert(end, W("LIMIT")); t.InsertRange(end + 1, limit); }
            }
            return t;
        }

        static bool IsConstraint(Tok k) => k.Is("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK");

        /// <summary>A column definition "name type [IDENTITY[(1,1)]] [NOT NULL] ..." or a table constraint.</summary>
        static List<Tok> Column(List<Tok> item)
        {
            if (IsConstraint(item[0])) return item.Where(x => !x.Is("CLUSTERED", "NONCLUSTERED", "ASC", "DESC")).ToList();
            var r = new List<Tok> { new Tok(K.Ident, item[0].Text) };
            int end = 2;
            if (end < item.Count && item[end].IsOp("(")) end = Close(item, end) + 1;
            r.Add(W(MapType(item.GetRange(1, end - 1))));
            for (int j = end; j < item.Count; j++)
            {
                if (item[j].Is("IDENTITY"))
                {
                    // The seed and increment are dropped, so numbering starts at 1 and steps by 1.
                    // BY DEFAULT also accepts an explicit value in an INSERT, which SQL Server
                    // refuses unless IDENTITY_INSERT is ON.
                    r.AddRange(Toks("GENERATED BY DEFAULT AS IDENTITY"));
                    if (j + 1 < item.Count && item[j + 1].IsOp("(")) j = Close(item, j + 1);
                }
                else if (!item[j].Is("CLUSTERED", "NONCLUSTERED")) r.Add(item[j]);
            }
            return r;
        }

        // Each column keeps its T-SQL spelling as the column's comment: result columns are named by it.
        static string Comment(List<Tok> table, Tok column) =>
            "COMMENT ON COLUMN " + string.Join(" ", table) + " . " + new Tok(K.Ident, column.Text) + " IS " + new Tok(K.Str, column.Text);

        /// <summary>CREATE TABLE becomes CREATE TABLE IF NOT EXISTS, so applying db/ again keeps the rows.</summary>
        static List<Tok> CreateTable(List<Tok> t, List<string> comments)
        {
            int open = t.FindIndex(x => x.IsOp("("));
            var table = t.GetRange(2, open - 2);
            // An existing table is kept as it stands, even if its columns differ. SQL Server's
            // CREATE TABLE fails when the name exists.
            var r = Toks("CREATE TABLE IF NOT EXISTS");
            r.AddRange(table);
            r.Add(Op("("));
            foreach (var item in Items(t, open + 1, Close(t, open)).Where(x => x.Count > 0))
            {
                if (r[^1].Kind != K.Op || r[^1].Text != "(") r.Add(Op(","));
                r.AddRange(Column(item));
                if (!IsConstraint(item[0])) comments.Add(Comment(table, item[0]));
            }
            r.Add(Op(")"));
            return r;
        }

        /// <summary>ALTER TABLE t ADD c type, ... adds only the missing columns.</summary>
        static List<Tok> AlterTableAdd(List<Tok> t, List<string> comments)
        {
            int add = t.FindIndex(x => x.Is("ADD"));
            if (add < 0 || add + 1 >= t.Count || IsConstraint(t[add + 1])) return t;
            var table = t.GetRange(2, add - 2);
            var r = t.Take(add).ToList();
            foreach (var item in Items(t, add + 1, t.Count))
            {
                if (r.Count > add) r.Add(Op(","));
                // A column that already exists is skipped without an error, whatever its type. SQL
                // Server's ALTER TABLE ADD fails on a duplicate column name.
                r.AddRange(Toks("ADD COLUMN IF NOT EXISTS"));
                r.AddRange(Column(item));
                comments.Add(Comment(table, item[0]));
            }
            return r;
        }
    }
}
