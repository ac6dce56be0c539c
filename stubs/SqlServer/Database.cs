// Stand-in for Microsoft SQL Server: runs the statements on a SQLite file and types the results as SQL Server would.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    /// <summary>The SQL Server types that results are sent as.</summary>
    public enum SqlType { Int, Bit, Decimal, Money, Float, NVarChar, DateTime, SmallDateTime, Date, DateTime2, Guid, VarBinary }

    /// <summary>A result column. Size: bytes for Int and Float, characters for NVarChar, bytes for VarBinary, -1 for (max).</summary>
    public sealed class Column
    {
        public string Name;
        public SqlType Type;
        public int Size;
        public byte Precision, Scale;
    }

    /// <summary>What one statement gave: a result set (Columns not null) and/or a row count (-1 for none).</summary>
    public sealed class Result
    {
        public List<Column> Columns;
        public List<object[]> Rows;
        public long Count = -1;
        public ushort CurCmd;
    }

    /// <summary>One client's SQLite connection (each TDS connection has its own, so transactions stay apart).</summary>
    public sealed class Database : IDisposable
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly string[] DateFormats =
            { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyyMMdd" };

        readonly SqliteConnection conn;
        readonly sqlite3 db;

        /// <summary>SET NOCOUNT ON: no row counts are sent.</summary>
        public bool NoCount;

        public Database(string path)
        {
            conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
            conn.Open();
            db = conn.Handle;
            // SQLite waits up to 30 seconds on a locked file and then fails with a busy error,
            // unlike SQL Server, which by default waits on a lock without a time limit.
            raw.sqlite3_busy_timeout(db, 30000);
            Exec("PRAGMA foreign_keys = ON");
            // T-SQL functions that the SQL of SE uses and SQLite lacks (GETDATE, ISNULL, LEN, SCOPE_IDENTITY are rewritten).
            conn.CreateFunction("newid", () => Guid.NewGuid().ToString());
            conn.CreateFunction<object, object>("year", v => DatePart(v, d => d.Year), true);
            conn.CreateFunction<object, object>("month", v => DatePart(v, d => d.Month), true);
            conn.CreateFunction<object, object>("day", v => DatePart(v, d => d.Day), true);
        }

        public void Dispose() => conn.Dispose();

        public bool InTransaction => raw.sqlite3_get_autocommit(db) == 0;

        public void Exec(string sql) => Run(sql, null, "");

        static object DatePart(object v, Func<DateTime, int> part) =>
            v == null || v is DBNull ? null : part(ParseDate(Convert.ToString(v, CultureInfo.InvariantCulture)));

        /// <summary>Runs a T-SQL batch; each statement's result is added to results (also those before an error).</summary>
        public void ExecuteBatch(string tsql, IDictionary<string, object> parameters, List<Result> results)
        {
            foreach (var stmt in TSql.Split(tsql))
            {
                string sql = TSql.Translate(stmt, ref NoCount);
                if (string.IsNullOrWhiteSpace(sql)) continue;
                if (Program.Verbose) Console.WriteLine("  sqlite> " + sql);
                string verb = sql.TrimStart().Split(' ', '\n', '\t', '\r')[0].ToLowerInvariant();
                results.Add(Run(sql, parameters, verb));
            }
        }

        Result Run(string sql, IDictionary<string, object> parameters, string verb)
        {
            if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt st, out string _) != raw.SQLITE_OK) throw Error();
            using (st)
            {
                if (st.IsInvalid) return new Result();
                for (int i = 1; i <= raw.sqlite3_bind_parameter_count(st); i++)
                {
                    string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string();
                    if (parameters == null || !parameters.TryGetValue(name, out object v))
                        throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
                    Bind(st, i, v);
                }
                int n = raw.sqlite3_column_count(st);
                var result = new Result();
                if (n == 0)
                {
                    Step(st);
                    int cmd = Array.IndexOf(new[] { "insert", "delete", "update" }, verb);
                    if (cmd >= 0) { result.Count = raw.sqlite3_changes(db); result.CurCmd = (ushort)(0xC3 + cmd); }
                    return result;
                }
                var rows = new List<object[]>();
                while (Step(st))
                {
                    var row = new object[n];
                    for (int c = 0; c < n; c++)
                    {
                        switch (raw.sqlite3_column_type(st, c))
                        {
                            case raw.SQLITE_INTEGER: row[c] = raw.sqlite3_column_int64(st, c); break;
                            case raw.SQLITE_FLOAT: row[c] = raw.sqlite3_column_double(st, c); break;
                            case raw.SQLITE_TEXT: row[c] = raw.sqlite3_column_text(st, c).utf8_to_string(); break;
                            case raw.SQLITE_BLOB: row[c] = raw.sqlite3_column_blob(st, c).ToArray(); break;
                        }
                    }
                    rows.Add(row);
                }
                result.Columns = new List<Column>();
                for (int c = 0; c < n; c++)
                {
                    string name = raw.sqlite3_column_name(st, c).utf8_to_string();
                    var col = TypeOf(name, raw.sqlite3_column_decltype(st, c).utf8_to_string(), rows.Select(r => r[c]),
                        raw.sqlite3_column_origin_name(st, c).utf8_to_string());
                    foreach (var row in rows) row[c] = ConvertTo(col, row[c]);
                    result.Columns.Add(col);
                }
                result.Rows = rows;
                result.Count = rows.Count;
                result.CurCmd = 0xC1;
                return result;
            }
        }

        bool Step(sqlite3_stmt st)
        {
            int rc = raw.sqlite3_step(st);
            if (rc == raw.SQLITE_ROW) return true;
            if (rc == raw.SQLITE_DONE) return false;
            throw Error();
        }

        SqlError Error()
        {
            string msg = raw.sqlite3_errmsg(db).utf8_to_string();
            // Only six SQLite messages map to SQL Server error numbers; any other failure gets
            // 50000, and the message text stays SQLite's rather than SQL Server's.
            int number = msg.Contains("UNIQUE constraint") ? 2627 : msg.Contains("NOT NULL constraint") ? 515
                : msg.Contains("FOREIGN KEY") ? 547 : msg.Contains("no such table") ? 208
                : msg.Contains("no such column") ? 207 : msg.Contains("syntax error") ? 102 : 50000;
            return new SqlError(number, msg);
        }

        /// <summary>Binds a parameter value: dates as 'yyyy-MM-dd HH:mm:ss.fff' text, Guids as lower-case text, bools as 0/1.</summary>
        static void Bind(sqlite3_stmt st, int i, object v)
        {
            switch (v)
            {
                case null:
                case DBNull _: raw.sqlite3_bind_null(st, i); break;
                case bool b: raw.sqlite3_bind_int64(st, i, b ? 1 : 0); break;
                case byte or short or int or long: raw.sqlite3_bind_int64(st, i, Convert.ToInt64(v)); break;
                // Decimals are bound as double, so a decimal parameter with more digits than a
                // double holds is rounded, unlike SQL Server, which keeps decimal parameters
                // exact.
                case float or double or decimal: raw.sqlite3_bind_double(st, i, Convert.ToDouble(v)); break;
                case DateTime d: raw.sqlite3_bind_text(st, i, d.ToString(DateFormat, CultureInfo.InvariantCulture)); break;
                case Guid g: raw.sqlite3_bind_text(st, i, g.ToString()); break;
                case byte[] bytes: raw.sqlite3_bind_blob(st, i, bytes); break;
                default: raw.sqlite3_bind_text(st, i, Convert.ToString(v, CultureInfo.InvariantCulture)); break;
            }
        }

        #region Result types

        /// <summary>
        /// A column's SQL Server type: from its declared type in the schema, else (expressions, count(*), sums)
        /// from its values. An expression without an alias gets an empty name, as in SQL Server.
        /// </summary>
        static Column TypeOf(string name, string decl, IEnumerable<object> values, string origin)
        {
            // An alias holding any of these characters or starting with a digit is taken for an
            // expression and loses its name (origin name or empty), unlike SQL Server, which keeps
            // any alias.
            bool expression = name.Length == 0 || name.IndexOfAny("()+-*/'|=<>".ToCharArray()) >= 0 || char.IsDigit(name[0]);
            var col = (decl != null ? FromDeclared(decl) : null)
                ?? (name == "last_insert_rowid()" ? new Column { Type = SqlType.Decimal, Precision = 38 } : FromValues(values));
            col.Name = expression ? origin ?? "" : name;     // "distinct(Year)" is still the column Year
            if (col.Type == SqlType.NVarChar || col.Type == SqlType.VarBinary)
            {
                int unit = col.Type == SqlType.NVarChar ? 1 : 2, longest = 1;
                foreach (var v in values)
                    longest = Math.Max(longest, v is string s ? s.Length : v is byte[] b ? b.Length : 24);
                // Character and binary sizes grow to the longest value in the result, so the
                // reported size can exceed the declared one, unlike SQL Server, which reports the
                // declared size.
                if (col.Size != -1 && longest > col.Size) col.Size = longest;
                if (col.Size * 2 / unit > 8000) col.Size = -1;
            }
            return col;
        }

        static Column FromDeclared(string decl)
        {
            string d = decl.ToLowerInvariant().Replace("[", "").Replace("]", "");
            int p = d.IndexOf('(');
            string name = (p < 0 ? d : d.Substring(0, p)).Trim();
            var args = p < 0 ? new int[0] : d.Substring(p + 1).TrimEnd(')', ' ').Split(',')
                .Select(a => int.TryParse(a.Trim(), out int x) ? x : -1).ToArray();
            int Arg(int i, int def) => i < args.Length ? args[i] : def;
            switch (name)
            {
                case "int": case "integer": return new Column { Type = SqlType.Int, Size = 4 };
                case "bigint": return new Column { Type = SqlType.Int, Size = 8 };
                case "smallint": return new Column { Type = SqlType.Int, Size = 2 };
                case "tinyint": return new Column { Type = SqlType.Int, Size = 1 };
                case "bit": return new Column { Type = SqlType.Bit, Size = 1 };
                case "decimal": case "numeric":
                    return new Column { Type = SqlType.Decimal, Precision = (byte)Arg(0, 18), Scale = (byte)Arg(1, 0) };
                case "money": case "smallmoney": return new Column { Type = SqlType.Money, Size = 8 };
                case "float": case "double": return new Column { Type = SqlType.Float, Size = 8 };
                case "real": return new Column { Type = SqlType.Float, Size = 4 };
                case "nvarchar": case "varchar": case "nchar": case "char":
                    // varchar and char are sent as NVarChar, and any length over 4000 becomes
                    // (max), unlike SQL Server, which keeps the varchar and char types and allows
                    // varchar up to 8000.
                    return new Column { Type = SqlType.NVarChar, Size = Arg(0, 1) is int n && n >= 0 && n <= 4000 ? n : -1 };
                case "sysname": return new Column { Type = SqlType.NVarChar, Size = 128 };
                case "ntext": case "text": case "xml": return new Column { Type = SqlType.NVarChar, Size = -1 };
                case "datetime": return new Column { Type = SqlType.DateTime, Size = 8 };
                case "smalldatetime": return new Column { Type = SqlType.SmallDateTime, Size = 4 };
                case "date": return new Column { Type = SqlType.Date };
                case "datetime2": return new Column { Type = SqlType.DateTime2 };
                case "uniqueidentifier": return new Column { Type = SqlType.Guid, Size = 16 };
                case "varbinary": case "binary": case "image": case "blob": case "timestamp": case "rowversion":
                    return new Column { Type = SqlType.VarBinary, Size = Arg(0, -1) is int b && b >= 0 && b <= 8000 ? b : -1 };
                default: return null;
            }
        }

        static readonly Regex StoredDate = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$");

        static Column FromValues(IEnumerable<object> values)
        {
            var list = values.Where(v => v != null).ToList();
            if (list.Count > 0 && list.All(v => v is string s && StoredDate.IsMatch(s)))
                return new Column { Type = SqlType.DateTime, Size = 8 };   // getdate(), max(date column)
            // A computed column with no rows, or only nulls, is sent as NVarChar of size 1, unlike
            // SQL Server, which types an expression by its operands whatever the rows.
            if (list.Count == 0 || list.Any(v => v is string)) return new Column { Type = SqlType.NVarChar, Size = 1 };
            if (list.Any(v => v is byte[])) return new Column { Type = SqlType.VarBinary, Size = 1 };
            if (list.Any(v => v is double)) return new Column { Type = SqlType.Float, Size = 8 };
            bool small = list.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue);
            return new Column { Type = SqlType.Int, Size = small ? 4 : 8 };
        }

        /// <summary>Turns a SQLite value into the .NET value of the column's type.</summary>
        static object ConvertTo(Column col, object v)
        {
            if (v == null) return null;
            var inv = CultureInfo.InvariantCulture;
            try
            {
                switch (col.Type)
                {
                    case SqlType.Int: return v is string s0 ? long.Parse(s0.Trim(), inv) : Convert.ToInt64(v, inv);
                    case SqlType.Bit:
                        return v is string s1 ? s1.Trim() is "1" || s1.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToInt64(v, inv) != 0;
                    case SqlType.Decimal:
                    case SqlType.Money: return v is string s2 ? decimal.Parse(s2.Trim(), NumberStyles.Float, inv) : Convert.ToDecimal(v, inv);
                    case SqlType.Float: return Convert.ToDouble(v, inv);
                    case SqlType.NVarChar:
                        return v is byte[] b0 ? Encoding.UTF8.GetString(b0) : v is double d0 ? d0.ToString("R", inv) : Convert.ToString(v, inv);
                    case SqlType.Guid: return v is byte[] b1 ? new Guid(b1) : Guid.Parse((string)v);
                    case SqlType.VarBinary: return v is byte[] ? v : Encoding.UTF8.GetBytes(Convert.ToString(v, inv));
                    default: return ParseDate((string)v);
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                throw new SqlError(245, "Conversion failed when converting the value '" + v + "' to data type " + col.Type.ToString().ToLowerInvariant() + ".");
            }
        }

        public static DateTime ParseDate(string s)
        {
            var inv = CultureInfo.InvariantCulture;
            if (DateTime.TryParseExact(s.Trim(), DateFormats, inv, DateTimeStyles.AllowWhiteSpaces, out var d)) return d;
            return DateTime.Parse(s, inv);
        }

        #endregion
    }
}
