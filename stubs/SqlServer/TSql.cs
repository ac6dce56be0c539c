// Stand-in for Microsoft SQL Server: turns the T-SQL that SE sends into SQLite SQL.
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Splits a T-SQL batch into statements and rewrites each into SQLite's dialect: TOP n becomes LIMIT n,
    /// N'..' literals, IDENTITY columns, SCOPE_IDENTITY(), GETDATE(), ISNULL(), LEN(), dbo. prefixes, table
    /// options and case-insensitive text columns (COLLATE NOCASE), as SQL Server's default collation compares.
    /// </summary>
    public static class TSql
    {
        #region Tokens

        public enum Kind { Space, Word, Var, Str, Num, Punct }

        public sealed class Tok
        {
            public Kind Kind;
            public string Text;
            public Tok(Kind kind, string text) { Kind = kind; Text = text; }
            public string Low => Text.ToLowerInvariant();
            /// <summary>The name of a word or of a [bracketed] / "quoted" name, in lower case.</summary>
            public string Name => Kind == Kind.Word ? Unquote(Text).ToLowerInvariant() : null;
            public bool Is(string s) => Kind != Kind.Space && Kind != Kind.Str && Unquote(Text).Equals(s, StringComparison.OrdinalIgnoreCase);
            public override string ToString() => Text;
        }

        static string Unquote(string s) =>
            s.Length > 1 && (s[0] == '[' || s[0] == '"') ? s.Substring(1, s.Length - 2) : s;

        static bool WordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#';

        /// <summary>Cuts T-SQL text into tokens; comments become spaces, N'..' becomes '..', 0x.. becomes X'..'.</summary>
        public static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    list.Add(new Tok(Kind.Space, s.Substring(start, i - start)));
                }
                else if (c == '-' && At(s, i + 1) == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    list.Add(new Tok(Kind.Space, " "));
                }
                else if (c == '/' && At(s, i + 1) == '*')
                {
                    int end = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? s.Length : end + 2;
                    list.Add(new Tok(Kind.Space, " "));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && At(s, i + 1) == '\''))
                {
                    if (c != '\'') i++;
                    int q = i++;
                    while (i < s.Length && !(s[i] == '\'' && At(s, i + 1) != '\'')) i += s[i] == '\'' ? 2 : 1;
                    i = Math.Min(i + 1, s.Length);
                    list.Add(new Tok(Kind.Str, s.Substring(q, i - q)));
                }
                else if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    i++;
                    while (i < s.Length && !(s[i] == close && At(s, i + 1) != close)) i += s[i] == close ? 2 : 1;
                    i = Math.Min(i + 1, s.Length);
                    list.Add(new Tok(Kind.Word, s.Substring(start, i - start)));
                }
                else if (c == '0' && (At(s, i + 1) == 'x' || At(s, i + 1) == 'X'))
                {
                    i += 2;
                    while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                    string hex = s.Substring(start + 2, i - start - 2);
                    list.Add(new Tok(Kind.Str, "X'" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'"));
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(s, i + 1))))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(At(s, i + 1)) || At(s, i + 1) == '-' || At(s, i + 1) == '+'))
                    {
                        i += 2;
                        while (i < s.Length && char.IsDigit(s[i])) i++;
                    }
                    list.Add(new Tok(Kind.Num, s.Substring(start, i - start)));
                }
                else if (c == '@')
                {
                    i++;
                    while (i < s.Length && (WordChar(s[i]) || s[i] == '@')) i++;
                    list.Add(new Tok(Kind.Var, s.Substring(start, i - start)));
                }
                else if (WordChar(c))
                {
                    while (i < s.Length && WordChar(s[i])) i++;
                    list.Add(new Tok(Kind.Word, s.Substring(start, i - start)));
                }
                else
                {
                    i++;
                    list.Add(new Tok(Kind.Punct, c.ToString()));
                }
            }
            return list;
        }

        static char At(string s, int i) => i < s.Length ? s[i] : '\0';

        static string Join(IEnumerable<Tok> toks) => string.Concat(toks.Select(t => t.Text)).Trim();

        /// <summary>The index of the next token that is not a space, or the count when there is none.</summary>
        static int Next(List<Tok> t, int i)
        {
            i++;
            while (i < t.Count && t[i].Kind == Kind.Space) i++;
            return i;
        }

        static bool IsAt(List<Tok> t, int i, string s) => i < t.Count && t[i].Is(s);

        /// <summary>The index of the ")" that closes the "(" at index open.</summary>
        static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Is("(")) depth++;
                else if (t[i].Is(")") && --depth == 0) return i;
            }
            return t.Count - 1;
        }

        #endregion

        #region Statements

        static readonly HashSet<string> Starters = new HashSet<string>
        {
            "select", "insert", "update", "delete", "set", "declare", "create", "drop", "alter", "exec", "execute",
            "begin", "commit", "rollback", "truncate", "print", "if", "while", "return", "use", "with", "merge", "save"
        };

        /// <summary>
        /// Splits a batch into statements, at ";" and where a new statement starts without one (T-SQL lets
        /// statements follow each other with only white space between them).
        /// </summary>
        public static List<List<Tok>> Split(string batch)
        {
            var result = new List<List<Tok>>();
            var cur = new List<Tok>();
            string first = null, prev = null;
            bool mainSeen = false;
            int depth = 0;
            foreach (var tok in Tokenize(batch))
            {
                if (tok.Kind == Kind.Space) { cur.Add(tok); continue; }
                string low = tok.Kind == Kind.Word ? tok.Name : tok.Low;
                if (depth == 0 && tok.Is(";"))
                {
                    Flush();
                    continue;
                }
                if (depth == 0 && first != null && tok.Kind == Kind.Word && tok.Text[0] != '[' && Starters.Contains(low))
                {
                    bool continues =
                        (low == "select" && (prev == "union" || prev == "all" || prev == "except" || prev == "intersect" || prev == "as"
                                             || ((first == "insert" || first == "with") && !mainSeen)))
                        || (low == "set" && first == "update" && !mainSeen)
                        || ((low == "delete" || low == "update") && prev == "on")
                        || low == "with";                               // table hints; a CTE follows a ";"
                    if (!continues) Flush();
                }
                if (first == null) first = low;
                else if (depth == 0 && ((first == "insert" && (low == "select" || low == "values" || low == "default"))
                         || (first == "with" && low == "select") || (first == "update" && low == "set")))
                    mainSeen = true;
                if (tok.Is("(")) depth++;
                if (tok.Is(")")) depth = Math.Max(0, depth - 1);
                cur.Add(tok);
                prev = low;
            }
            Flush();
            return result;

            void Flush()
            {
                if (cur.Any(t => t.Kind != Kind.Space)) result.Add(cur);
                cur = new List<Tok>();
                first = prev = null;
                mainSeen = false;
                depth = 0;
            }
        }

        /// <summary>
        /// Rewrites one T-SQL statement for SQLite. Returns null for statements that SQLite has nothing to do for
        /// (SET options, USE, PRINT); SET NOCOUNT ON/OFF is reported through noCount.
        /// </summary>
        public static string Translate(List<Tok> stmt, ref bool noCount)
        {
            var t = stmt.Where(x => x.Kind != Kind.Space).ToList();
            string w0 = t[0].Name ?? t[0].Low, w1 = t.Count > 1 ? t[1].Name : null;
            switch (w0)
            {
                case "set":
                    if (w1 == "nocount") { noCount = t.Count > 2 && t[2].Is("on"); return null; }
                    // SET @variable fails here with error 50000, where SQL Server assigns the
                    // variable; every other SET option except NOCOUNT is accepted and ignored,
                    // where SQL Server would apply it.
                    if (t.Count > 1 && t[1].Kind == Kind.Var) throw new SqlError(50000, "Variables are not supported by the SQL Server stand-in.");
                    return null;
                case "use":
                case "print":
                    // USE is ignored, so every connection stays on the one SQLite file, where SQL
                    // Server would switch databases; PRINT sends no message, unlike SQL Server,
                    // which returns its text as an informational message.
                    return null;
                case "begin":
                    if (w1 == null || w1 == "tran" || w1 == "transaction") return "BEGIN IMMEDIATE";
                    break;
                case "commit":
                case "rollback":
                    if (w1 == null || w1 == "tran" || w1 == "transaction" || w1 == "work") return w0.ToUpperInvariant();
                    break;
                case "truncate":
                    // DELETE FROM leaves the AUTOINCREMENT counter where it was, while SQL
                    // Server's TRUNCATE TABLE resets the identity to its seed.
                    return "DELETE FROM " + Rewrite(Tokenize(Join(stmt.Skip(stmt.IndexOf(t[2])))));
                case "alter":
                    // Constraints added afterwards (as SSMS scripts them) cannot be added to a SQLite table.
                    if (t.Any(x => x.Is("constraint"))) return null;
                    break;
                case "create":
                    if (w1 == "table") return Rewrite(Tokenize(CreateTable(stmt)));
                    break;
            }
            return Rewrite(stmt);
        }

        /// <summary>The word-level rewrites that apply anywhere in a statement.</summary>
        static string Rewrite(List<Tok> t)
        {
            var limits = new List<(int at, string n)>();
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Kind == Kind.Space || k.Kind == Kind.Str) continue;
                int n = Next(t, i);
                if (k.Kind == Kind.Var)
                {
                    if (k.Low == "@@identity") k.Text = "last_insert_rowid()";
                    else if (k.Low == "@@rowcount") k.Text = "changes()";
                }
                else if (k.Kind == Kind.Word)
                {
                    string w = k.Name;
                    bool call = IsAt(t, n, "(");
                    if (w == "dbo" && IsAt(t, n, ".")) { k.Text = ""; t[n].Text = ""; }
                    else if (call && w == "isnull") k.Text = "ifnull";
                    else if (call && w == "len") k.Text = "length";
                    else if (call && w == "scope_identity") k.Text = "last_insert_rowid";
                    else if (call && w == "getdate")
                    {
                        // The value is a local-time text string with milliseconds, not a datetime
                        // value as SQL Server's GETDATE() returns.
                        k.Text = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
                        int c = Close(t, n);
                        for (int j = n; j <= c; j++) t[j].Text = "";
                    }
                    else if (call && w == "with") Blank(t, i, Close(t, n));       // table hints, index options
                    else if (w == "clustered" || w == "nonclustered") k.Text = "";
                    else if (w == "textimage_on" || (w == "on" && IsAt(t, n, "primary") && !IsAt(t, Next(t, n), "key")))
                        Blank(t, i, n);
                    else if (w == "max" && IsAt(t, n, ")") && Prev(t, i) == "(") k.Text = "2147483647";
                    else if (w == "collate" && n < t.Count)
                        t[n].Text = t[n].Text.Contains("_CS", StringComparison.OrdinalIgnoreCase)
                                    || t[n].Text.Contains("BIN", StringComparison.OrdinalIgnoreCase) ? "BINARY" : "NOCASE";
                    else if (((w == "insert" && !IsAt(t, n, "into")) || (w == "delete" && !IsAt(t, n, "from")))
                             && Prev(t, i) == null && n < t.Count && t[n].Kind == Kind.Word)
                        k.Text += w == "insert" ? " into" : " from";       // INTO and FROM are optional in T-SQL
                    else if (w == "top" && i > 0 && (Prev(t, i) is "select" or "distinct" or "all"))
                    {
                        // TOP n / TOP (n) becomes LIMIT n at the end of the same SELECT.
                        int m = n, last = n;
                        if (IsAt(t, n, "(")) { m = Next(t, n); last = Close(t, n); }
                        string count = t[m].Text;
                        Blank(t, i, last);
                        int end = i, d = 0;
                        while (end < t.Count && !(t[end].Is(")") && d == 0)) { if (t[end].Is("(")) d++; if (t[end].Is(")")) d--; end++; }
                        limits.Add((end, " LIMIT " + count + " "));
                    }
                }
            }
            foreach (var (at, text) in limits.OrderByDescending(l => l.at)) t.Insert(at, new Tok(Kind.Space, text));
            return Join(t);
        }

        static string Prev(List<Tok> t, int i)
        {
            for (i--; i >= 0; i--) if (t[i].Kind != Kind.Space && t[i].Text != "") return t[i].Name ?? t[i].Low;
            return null;
        }

        static void Blank(List<Tok> t, int from, int to)
        {
            for (int j = from; j <= to && j < t.Count; j++) t[j].Text = j == from ? " " : "";
        }

        #endregion

        #region CREATE TABLE

        static readonly HashSet<string> TextTypes = new HashSet<string>
            { "nvarchar", "varchar", "nchar", "char", "ntext", "text", "sysname", "xml", "uniqueidentifier" };

        /// <summary>
        /// Rewrites CREATE TABLE: an IDENTITY column becomes INTEGER PRIMARY KEY AUTOINCREMENT (and reads back as
        /// int), any other primary key of that table becomes UNIQUE, text columns get COLLATE NOCASE, type names
        /// lose their brackets, and what follows the column list (ON [PRIMARY] ...) is dropped.
        /// </summary>
        static string CreateTable(List<Tok> stmt)
        {
            int open = stmt.FindIndex(x => x.Is("("));
            int close = Close(stmt, open);
            var items = new List<List<Tok>> { new List<Tok>() };
            int depth = 0;
            for (int i = open + 1; i < close; i++)
            {
                if (stmt[i].Is("(")) depth++;
                if (stmt[i].Is(")")) depth--;
                if (depth == 0 && stmt[i].Is(",")) items.Add(new List<Tok>());
                else if (stmt[i].Kind != Kind.Space) items[^1].Add(stmt[i]);
            }
            string identity = null;
            var output = new List<string>();
            foreach (var item in items.Where(x => x.Count > 0))
            {
                string w = item[0].Name;
                if (item[0].Text[0] != '[' && w is "constraint" or "primary" or "unique" or "foreign" or "check")
                {
                    int pk = item.FindIndex(x => x.Is("primary"));
                    if (pk >= 0 && identity != null)
                    {
                        int p = item.FindIndex(pk, x => x.Is("("));
                        var cols = item.Skip(p + 1).TakeWhile(x => !x.Is(")")).Where(x => x.Kind == Kind.Word && !x.Is("asc") && !x.Is("desc")).ToList();
                        if (cols.Count == 1 && cols[0].Name == identity) continue;
                        // UNIQUE still lets NULL in unless the column is declared NOT NULL,
                        // whereas a SQL Server primary key never allows NULL.
                        item[pk].Text = "UNIQUE";
                        item[pk + 1].Text = "";
                    }
                    output.Add(string.Join(" ", item.Where(x => x.Text != "")));
                    continue;
                }
                // A column: name, type [(args)], then its options.
                var sb = new StringBuilder(item[0].Text).Append(' ');
                string type = item.Count > 1 ? item[1].Name : "";
                int rest = 2;
                string args = "";
                if (item.Count > 2 && item[2].Is("("))
                {
                    int c = Close(item, 2);
                    args = string.Concat(item.Skip(2).Take(c - 1));
                    rest = c + 1;
                }
                var opts = item.Skip(rest).ToList();
                int id = opts.FindIndex(x => x.Is("identity"));
                if (id >= 0)
                {
                    identity = item[0].Name;
                    int end = IsAt(opts, id + 1, "(") ? Close(opts, id + 1) : id;
                    opts.RemoveRange(id, end - id + 1);
                    int pk = opts.FindIndex(x => x.Is("primary"));
                    if (pk >= 0) opts.RemoveRange(pk, 2);
                    // Any IDENTITY(seed, increment) arguments were removed above, so numbering
                    // here starts at 1 and steps by 1, where SQL Server honours the seed and
                    // increment.
                    sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT");
                }
                else
                {
                    // SQLite does not enforce the declared length, so a value longer than n is
                    // stored in full, where SQL Server rejects it with a truncation error.
                    sb.Append(type).Append(args.Replace("(max)", "(2147483647)", StringComparison.OrdinalIgnoreCase));
                    // SQLite's NOCASE folds only ASCII letters, so accented and other non-ASCII
                    // letters still compare case-sensitively here, unlike SQL Server's
                    // case-insensitive collations.
                    if (TextTypes.Contains(type) && !opts.Any(x => x.Is("collate"))) sb.Append(" COLLATE NOCASE");
                }
                foreach (var o in opts) sb.Append(' ').Append(o.Text);
                output.Add(sb.ToString());
            }
            var head = stmt.Take(open).Where(x => x.Kind != Kind.Space).Select(x => x.Text);
            return string.Join(" ", head) + " (\n  " + string.Join(",\n  ", output) + "\n)";
        }

        #endregion
    }

    /// <summary>An error for the client, with the SQL Server error number it would carry.</summary>
    public sealed class SqlError : Exception
    {
        public int Number { get; }
        public SqlError(int number, string message) : base(message) { Number = number; }
    }
}
