// Stand-in for SQL Server's storage and query engine: one SQLite database file (Microsoft.Data.Sqlite),
// one SQLite connection per client connection. Runs translated statements and turns their results into
// typed columns (from the column types declared in the schema, else from the values).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    enum ColType { Int, BigInt, Bit, Decimal, Float, DateTime, NVarChar, VarBinary }

    class Column
    {
        public string Name;
        public ColType Type;
        public byte Precision = 18, Scale;
        public bool Max;   // nvarchar(max)/varbinary(max)
    }

    class Result
    {
        public List<Column> Columns;      // null when the statement returns no rows
        public List<object[]> Rows = new List<object[]>();
        public int Count = -1;            // rows read, or rows changed by INSERT/UPDATE/DELETE; -1 = none
        public byte CurCmd;               // TDS DONE CurCmd: 0xC1 select, 0xC3 insert, 0xC4 delete, 0xC5 update
    }

    class SqlError : Exception
    {
        public int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    class Store : IDisposable
    {
        readonly SqliteConnection conn;
        public bool InTransaction;
        // "TABLE.COLUMN" (upper case) -> declared type as written in the schema, e.g. DECIMAL(18,3)
        static readonly Dictionary<string, string> declared = new Dictionary<string, string>();
        static readonly object declLock = new object();

        public static string ConnString(string file)
        {
            return new SqliteConnectionStringBuilder { DataSource = file, DefaultTimeout = 30 }.ToString();
        }

        public Store(string file)
        {
            conn = new SqliteConnection(ConnString(file));
            conn.Open();
            Exec("PRAGMA busy_timeout=10000");
            conn.CreateFunction("LEN", (object s) => IsNull(s) ? null : (object)(long)Str(s).TrimEnd(' ').Length, true);
            conn.CreateFunction("TSQL_LEFT", (object s, object n) => IsNull(s) || IsNull(n) ? null : (object)Left(Str(s), System.Convert.ToInt32(n)), true);
            conn.CreateFunction("TSQL_RIGHT", (object s, object n) => IsNull(s) || IsNull(n) ? null : (object)Right(Str(s), System.Convert.ToInt32(n)), true);
            conn.CreateFunction("GETDATE", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
        }

        static bool IsNull(object o) { return o == null || o is DBNull; }
        static string Str(object o) { return System.Convert.ToString(o, CultureInfo.InvariantCulture); }
        static string Left(string s, int n) { return n <= 0 ? "" : (n >= s.Length ? s : s.Substring(0, n)); }
        static string Right(string s, int n) { return n <= 0 ? "" : (n >= s.Length ? s : s.Substring(s.Length - n)); }

        void Exec(string sql)
        {
            using (var cmd = conn.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        /// <summary>Creates the schema in an empty database file (and loads the seed when given).</summary>
        public static void Init(string file, string schemaFile, string seedFile)
        {
            using (var s = new Store(file))
            {
                s.Exec("PRAGMA journal_mode=WAL");
                bool empty;
                using (var cmd = s.conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT COUNT(1) FROM sqlite_master WHERE type IN ('table','view')";
                    empty = System.Convert.ToInt64(cmd.ExecuteScalar()) == 0;
                }
                if (empty)
                {
                    s.RunScript(File.ReadAllText(schemaFile));
                    Console.WriteLine("schema created from " + schemaFile);
                    if (seedFile != null)
                    {
                        s.RunScript(File.ReadAllText(seedFile));
                        Console.WriteLine("seed loaded from " + seedFile);
                    }
                }
                s.LoadDeclared();
            }
        }

        void RunScript(string text)
        {
            Exec("BEGIN");
            foreach (var stmt in TSql.TranslateBatch(text))
            {
                try { Exec(Ddl(stmt)); }
                catch (SqliteException e) { Exec("ROLLBACK"); throw new Exception(e.Message + " in: " + stmt); }
            }
            Exec("COMMIT");
        }

        static string Ddl(string stmt)
        {
            return stmt.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase) ? TSql.TranslateDdl(stmt) : stmt;
        }

        void LoadDeclared()
        {
            var tables = new List<string>();
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table'";
                using (var r = cmd.ExecuteReader()) while (r.Read()) tables.Add(r.GetString(0));
            }
            lock (declLock)
            {
                foreach (var t in tables)
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "PRAGMA table_info(\"" + t.Replace("\"", "\"\"") + "\")";
                        using (var r = cmd.ExecuteReader())
                            while (r.Read()) declared[(t + "." + r.GetString(1)).ToUpperInvariant()] = r.IsDBNull(2) ? "" : r.GetString(2);
                    }
                }
            }
        }

        /// <summary>
        /// BEGIN IMMEDIATE takes SQLite's write lock on the whole database file at once. A second
        /// connection's Begin or write therefore waits, up to the 10 s busy timeout, until this
        /// transaction ends. SQL Server instead locks only the rows and pages touched.
        /// </summary>
        public void Begin() { Exec("BEGIN IMMEDIATE"); InTransaction = true; }
        /// <summary>
        /// A Commit with no open transaction does nothing here, whereas SQL Server raises error
        /// 3902.
        /// </summary>
        public void Commit() { if (InTransaction) Exec("COMMIT"); InTransaction = false; }
        /// <summary>
        /// A Rollback with no open transaction is likewise silent here, whereas SQL Server raises
        /// error 3903.
        /// </summary>
        public void Rollback() { if (InTransaction) Exec("ROLLBACK"); InTransaction = false; }

        /// <summary>Runs one translated statement with the batch's parameters (name with '@' -> value).</summary>
        public Result Run(string sql, Dictionary<string, object> ps)
        {
            sql = Ddl(sql);
            string first = sql.TrimStart().Split(new[] { ' ', '\t', '\r', '\n', '(' }, 2)[0].ToUpperInvariant();
            var res = new Result();
            try
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    foreach (var name in TSql.Tokenize(sql).Where(x => x.Kind == Tk.Param).Select(x => x.Text).Distinct())
                    {
                        var key = ps.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
                        if (key == null) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
                        cmd.Parameters.AddWithValue(name, Bind(ps[key]));
                    }
                    using (var r = cmd.ExecuteReader())
                    {
                        if (r.FieldCount > 0)
                        {
                            System.Data.DataTable table = null;
                            try { table = r.GetSchemaTable(); } catch (Exception) { }
                            while (r.Read())
                            {
                                var row = new object[r.FieldCount];
                                r.GetValues(row);
                                res.Rows.Add(row);
                            }
                            res.Columns = Describe(r, table, res.Rows);
                            res.Count = res.Rows.Count;
                            res.CurCmd = 0xC1;
                        }
                        else if (first == "INSERT" || first == "UPDATE" || first == "DELETE")
                        {
                            res.Count = r.RecordsAffected;
                            res.CurCmd = (byte)(first == "INSERT" ? 0xC3 : first == "DELETE" ? 0xC4 : 0xC5);
                        }
                    }
                }
                if (first == "CREATE" || first == "ALTER" || first == "DROP") LoadDeclared();
            }
            catch (SqliteException e)
            {
                throw new SqlError(ErrorNumber(e.Message), e.Message);
            }
            return res;
        }

        static int ErrorNumber(string m)
        {
            // SQLite words a duplicate in a unique index the same way as one in a constraint, so
            // both give 2627 here. SQL Server gives 2601 for the unique-index case.
            if (m.Contains("UNIQUE constraint")) return 2627;
            if (m.Contains("NOT NULL constraint")) return 515;
            if (m.Contains("no such table")) return 208;
            if (m.Contains("no such column")) return 207;
            if (m.Contains("syntax error")) return 102;
            // Every failure not matched above reports 50000, where SQL Server would give the
            // number of that particular error.
            return 50000;
        }

        static object Bind(object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (v is DateTime d) return d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (v is decimal m) return m.ToString(CultureInfo.InvariantCulture);
            if (v is bool b) return b ? 1L : 0L;
            if (v is Guid g) return g.ToString().ToUpperInvariant();
            // text such as DateTime.ToString() compared with a date column: SQL Server converts it to a date
            if (v is string t && DateTime.TryParseExact(t, "M/d/yyyy H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime td))
                return Bind(td);
            return v;
        }

        /// <summary>The TDS type of each column: the declared type of the table column it comes from when every
        /// value fits it, else what the values are.</summary>
        static List<Column> Describe(SqliteDataReader r, System.Data.DataTable schema, List<object[]> rows)
        {
            var cols = new List<Column>();
            for (int i = 0; i < r.FieldCount; i++)
            {
                var col = new Column { Name = r.GetName(i) };
                string decl = null;
                if (schema != null && i < schema.Rows.Count)
                {
                    string bt = schema.Rows[i]["BaseTableName"] as string, bc = schema.Rows[i]["BaseColumnName"] as string;
                    if (!string.IsNullOrEmpty(bt) && !string.IsNullOrEmpty(bc))
                        lock (declLock) declared.TryGetValue((bt + "." + bc).ToUpperInvariant(), out decl);
                }
                if (!(decl != null && FromDeclared(col, decl) && Fits(col, rows, i))) FromValues(col, rows, i);
                for (int k = 0; k < rows.Count; k++) rows[k][i] = ConvertValue(col, rows[k][i]);
                // Max is set only when a value in this result is longer than 4000 characters (8000
                // bytes below). SQL Server reports the length declared for the column whatever the
                // values are.
                if (col.Type == ColType.NVarChar) col.Max = rows.Any(x => x[i] is string s && s.Length > 4000);
                if (col.Type == ColType.VarBinary) col.Max = rows.Any(x => x[i] is byte[] b && b.Length > 8000);
                cols.Add(col);
            }
            return cols;
        }

        static bool FromDeclared(Column col, string decl)
        {
            string d = decl.ToUpperInvariant().Trim();
            string name = d.Split('(')[0].Trim();
            switch (name)
            {
                // SMALLINT and TINYINT are reported as int, and CHAR, VARCHAR and TEXT as
                // nvarchar, where SQL Server reports the declared type. Columns without a declared
                // type never get bit here.
                case "INT": case "INTEGER": case "SMALLINT": case "TINYINT": col.Type = ColType.Int; return true;
                case "BIGINT": col.Type = ColType.BigInt; return true;
                case "BIT": col.Type = ColType.Bit; return true;
                case "FLOAT": case "REAL": case "DOUBLE": col.Type = ColType.Float; return true;
                // DATE, DATETIME2 and SMALLDATETIME are all reported as datetime, where SQL Server
                // keeps date, datetime2 and smalldatetime apart.
                case "DATETIME": case "DATE": case "DATETIME2": case "SMALLDATETIME": col.Type = ColType.DateTime; return true;
                case "MONEY": col.Type = ColType.Decimal; col.Precision = 19; col.Scale = 4; return true;
                case "DECIMAL": case "NUMERIC":
                    col.Type = ColType.Decimal;
                    var nums = d.Split('(', ')', ',').Skip(1).Where(x => x.Trim().Length > 0).Select(x => byte.Parse(x.Trim())).ToList();
                    col.Precision = nums.Count > 0 ? nums[0] : (byte)18;
                    col.Scale = nums.Count > 1 ? nums[1] : (byte)0;
                    return true;
                case "CHAR": case "VARCHAR": case "NCHAR": case "NVARCHAR": case "TEXT": case "NTEXT": col.Type = ColType.NVarChar; return true;
                case "VARBINARY": case "BINARY": case "IMAGE": col.Type = ColType.VarBinary; return true;
            }
            return false;
        }

        static bool Fits(Column col, List<object[]> rows, int i)
        {
            foreach (var row in rows)
            {
                try { ConvertValue(col, row[i]); }
                catch (Exception) { return false; }
            }
            return true;
        }

        static void FromValues(Column col, List<object[]> rows, int i)
        {
            var vals = rows.Select(x => x[i]).Where(v => !IsNull(v)).ToList();
            if (vals.Count == 0) col.Type = ColType.NVarChar;
            else if (vals.All(v => v is long)) col.Type = vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? ColType.Int : ColType.BigInt;
            else if (vals.All(v => v is long || v is double)) col.Type = ColType.Float;
            else if (vals.All(v => v is byte[])) col.Type = ColType.VarBinary;
            else if (vals.All(v => v is string s && IsoDateTime(s))) col.Type = ColType.DateTime;
            else col.Type = ColType.NVarChar;
        }

        /// <summary>yyyy-MM-dd HH:mm:ss[.fff], as stored for DATETIME values (e.g. MAX of a DATETIME column)</summary>
        static bool IsoDateTime(string s)
        {
            return s.Length >= 19 && s[4] == '-' && s[7] == '-' && s[10] == ' ' && s[13] == ':' && s[16] == ':'
                && DateTime.TryParseExact(s, DateFormats[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        }

        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd", "yyyy-MM-dd HH:mm" };

        static object ConvertValue(Column col, object v)
        {
            if (IsNull(v)) return DBNull.Value;
            var inv = CultureInfo.InvariantCulture;
            switch (col.Type)
            {
                case ColType.Int: return v is string si ? int.Parse(si.Trim(), inv) : System.Convert.ToInt32(v, inv);
                case ColType.BigInt: return v is string sl ? long.Parse(sl.Trim(), inv) : System.Convert.ToInt64(v, inv);
                case ColType.Bit: return System.Convert.ToInt64(v is string sb ? long.Parse(sb.Trim(), inv) : v, inv) != 0;
                case ColType.Float: return v is string sf ? double.Parse(sf.Trim(), NumberStyles.Float, inv) : System.Convert.ToDouble(v, inv);
                case ColType.Decimal:
                    decimal m = v is string sd ? decimal.Parse(sd.Trim(), NumberStyles.Float, inv) : System.Convert.ToDecimal(v, inv);
                    return Math.Round(m, col.Scale, MidpointRounding.AwayFromZero);
                case ColType.DateTime:
                    if (!(v is string sdt)) throw new FormatException();
                    DateTime dt;
                    if (!DateTime.TryParseExact(sdt.Trim(), DateFormats, inv, DateTimeStyles.None, out dt) && !DateTime.TryParse(sdt, inv, DateTimeStyles.None, out dt))
                        throw new FormatException();
                    // DATE and DATETIME2 also get datetime's lower bound of 1753 here, where SQL
                    // Server accepts dates from year 1.
                    if (dt.Year < 1753) throw new FormatException();
                    return dt;
                case ColType.VarBinary: return v is byte[] ? v : System.Text.Encoding.UTF8.GetBytes(Str(v));
                default:
                    if (v is double dd) return dd.ToString("R", inv);
                    if (v is byte[] bb) return System.Text.Encoding.UTF8.GetString(bb);
                    return Str(v);
            }
        }

        public void Dispose()
        {
            try { Rollback(); } catch (Exception) { }
            conn.Dispose();
        }
    }
}
