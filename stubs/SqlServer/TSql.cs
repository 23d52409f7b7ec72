// Stand-in for SQL Server's T-SQL dialect: turns the T-SQL the project's code sends into SQLite SQL.
// Only what the code uses: TOP n, CONVERT(type, x), CAST(x AS type), LEN/LEFT/RIGHT (SQLite functions
// registered in Database.cs), ISNULL, GETDATE(), '+' joining strings, [bracketed] names, dbo., N'..',
// and the column types of CREATE TABLE (IDENTITY columns).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum Tk { Word, Ident, Str, Num, Param, Op, LParen, RParen, Comma, Semi, Dot, Space }

    class Token
    {
        public Tk Kind;
        public string Text;
        public Token(Tk kind, string text) { Kind = kind; Text = text; }
        public bool Is(string word) { return Kind == Tk.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public override string ToString() { return Text; }
    }

    static class TSql
    {
        static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "LEFT", "RIGHT", "SUBSTRING", "LTRIM", "RTRIM", "UPPER", "LOWER", "REPLACE" };

        static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "varchar", "nvarchar", "char", "nchar", "text", "ntext" };

        public static List<Token> Tokenize(string sql)
        {
            var list = new List<Token>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c))
                {
                    int s = i; while (i < n && char.IsWhiteSpace(sql[i])) i++;
                    list.Add(new Token(Tk.Space, " "));
                }
                else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    list.Add(new Token(Tk.Space, " "));
                }
                else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = e < 0 ? n : e + 2;
                    list.Add(new Token(Tk.Space, " "));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    int s = i; i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') { i += 2; continue; } i++; break; }
                        i++;
                    }
                    list.Add(new Token(Tk.Str, sql.Substring(s, i - s)));
                }
                else if (c == '[')
                {
                    // A ']]' inside brackets ends the name at its first ']' here, while SQL Server
                    // reads ']]' as one ']' that belongs to the name.
                    int e = sql.IndexOf(']', i + 1);
                    if (e < 0) e = n - 1;
                    list.Add(new Token(Tk.Ident, "\"" + sql.Substring(i + 1, e - i - 1).Replace("\"", "\"\"") + "\""));
                    i = e + 1;
                }
                else if (c == '"')
                {
                    int e = sql.IndexOf('"', i + 1);
                    if (e < 0) e = n - 1;
                    list.Add(new Token(Tk.Ident, sql.Substring(i, e - i + 1)));
                    i = e + 1;
                }
                else if (c == '@')
                {
                    int s = i; i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Token(Tk.Param, sql.Substring(s, i - s)));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
                    list.Add(new Token(Tk.Num, sql.Substring(s, i - s)));
                }
                else if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int s = i;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '$')) i++;
                    list.Add(new Token(Tk.Word, sql.Substring(s, i - s)));
                }
                else if (c == '(') { list.Add(new Token(Tk.LParen, "(")); i++; }
                else if (c == ')') { list.Add(new Token(Tk.RParen, ")")); i++; }
                else if (c == ',') { list.Add(new Token(Tk.Comma, ",")); i++; }
                else if (c == ';') { list.Add(new Token(Tk.Semi, ";")); i++; }
                else if (c == '.') { list.Add(new Token(Tk.Dot, ".")); i++; }
                else
                {
                    string two = i + 1 < n ? sql.Substring(i, 2) : "";
                    if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "||" || two == "!<" || two == "!>")
                    { list.Add(new Token(Tk.Op, two)); i += 2; }
                    else { list.Add(new Token(Tk.Op, c.ToString())); i++; }
                }
            }
            return list;
        }

        /// <summary>Splits a batch at top-level ';' and translates each statement; empty statements are dropped.</summary>
        public static List<string> TranslateBatch(string sql)
        {
            var tokens = Tokenize(sql);
            var result = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= tokens.Count; i++)
            {
                if (i < tokens.Count)
                {
                    if (tokens[i].Kind == Tk.LParen) depth++;
                    else if (tokens[i].Kind == Tk.RParen) depth--;
                    if (!(tokens[i].Kind == Tk.Semi && depth <= 0)) continue;
                }
                var stmt = tokens.GetRange(start, i - start);
                start = i + 1;
                if (stmt.All(t => t.Kind == Tk.Space)) continue;
                result.Add(Translate(stmt).Trim());
            }
            return result;
        }

        static int Next(List<Token> t, int i)
        {
            i++;
            while (i < t.Count && t[i].Kind == Tk.Space) i++;
            return i;
        }

        static int Prev(List<Token> t, int i)
        {
            i--;
            while (i >= 0 && t[i].Kind == Tk.Space) i--;
            return i;
        }

        static int MatchParen(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Kind == Tk.LParen) depth++;
                else if (t[i].Kind == Tk.RParen) { depth--; if (depth == 0) return i; }
            }
            return t.Count - 1;
        }

        static int MatchParenBack(List<Token> t, int close)
        {
            int depth = 0;
            for (int i = close; i >= 0; i--)
            {
                if (t[i].Kind == Tk.RParen) depth++;
                else if (t[i].Kind == Tk.LParen) { depth--; if (depth == 0) return i; }
            }
            return 0;
        }

        static string Text(List<Token> t, int from, int to)
        {
            var sb = new StringBuilder();
            for (int i = from; i < to; i++) sb.Append(t[i].Text);
            return sb.ToString();
        }

        /// <summary>The type name in CONVERT/CAST: its first word, lower case.</summary>
        static string TypeWord(List<Token> t, int from, int to)
        {
            for (int i = from; i < to; i++) if (t[i].Kind == Tk.Word || t[i].Kind == Tk.Ident) return t[i].Text.Trim('"').ToLowerInvariant();
            return "";
        }

        /// <summary>The scale in decimal(p,s), or -1 when none is given.</summary>
        static int TypeScale(List<Token> t, int from, int to)
        {
            var nums = new List<int>();
            for (int i = from; i < to; i++) if (t[i].Kind == Tk.Num) nums.Add(int.Parse(t[i].Text));
            return nums.Count >= 2 ? nums[1] : (nums.Count == 1 ? 0 : -1);
        }

        /// <summary>SQLite text for a T-SQL conversion of expr to the type in tokens [from,to).</summary>
        static string Convert(string expr, List<Token> t, int from, int to)
        {
            string type = TypeWord(t, from, to);
            if (TextTypes.Contains(type))
            {
                // varchar(n) keeps n characters; varchar with no length, 30
                var args = t.Skip(from).Take(to - from).ToList();
                var len = args.FirstOrDefault(x => x.Kind == Tk.Num);
                if (args.Any(x => x.Is("MAX")) || (len == null && type.EndsWith("text"))) return "CAST(" + expr + " AS TEXT)";
                // char(n) and nchar(n) are cut to n characters but not padded with spaces, unlike
                // SQL Server, which pads a fixed-length result out to n.
                return "SUBSTR(CAST(" + expr + " AS TEXT), 1, " + (len == null ? "30" : len.Text) + ")";
            }
            if (type == "decimal" || type == "numeric" || type == "money")
            {
                int scale = type == "money" ? 4 : TypeScale(t, from, to);
                if (scale < 0) scale = 0;
                // The value passes through a SQLite REAL, so digits beyond double precision are
                // lost, unlike SQL Server's exact decimal conversion.
                return "ROUND(CAST(" + expr + " AS REAL), " + scale + ")";
            }
            // A bit target keeps the integer as it is, so 5 stays 5 where SQL Server gives 1. Text
            // that is not a number becomes 0 in SQLite instead of raising SQL Server's conversion
            // error.
            if (type == "int" || type == "bigint" || type == "smallint" || type == "tinyint" || type == "bit") return "CAST(" + expr + " AS INTEGER)";
            if (type == "float" || type == "real") return "CAST(" + expr + " AS REAL)";
            return "(" + expr + ")";   // date and time types: the value stays as it is stored
        }

        static bool StringOperandBefore(List<Token> t, int plus)
        {
            int p = Prev(t, plus);
            if (p < 0) return false;
            if (t[p].Kind == Tk.Str) return true;
            if (t[p].Kind == Tk.RParen)
            {
                int open = MatchParenBack(t, p);
                int f = Prev(t, open);
                return f >= 0 && IsStringCall(t, f, open, p);
            }
            return false;
        }

        static bool StringOperandAfter(List<Token> t, int plus)
        {
            int p = Next(t, plus);
            if (p >= t.Count) return false;
            if (t[p].Kind == Tk.Str) return true;
            int open = Next(t, p);
            if (t[p].Kind == Tk.Word && open < t.Count && t[open].Kind == Tk.LParen)
                return IsStringCall(t, p, open, MatchParen(t, open));
            return false;
        }

        /// <summary>True when t[f](...) yields a string: a string function, or CONVERT/CAST to a text type.</summary>
        static bool IsStringCall(List<Token> t, int f, int open, int close)
        {
            if (t[f].Kind != Tk.Word) return false;
            if (StringFunctions.Contains(t[f].Text)) return true;
            if (t[f].Is("CONVERT")) { int comma = TopLevel(t, open + 1, close, x => x.Kind == Tk.Comma); return TextTypes.Contains(TypeWord(t, open + 1, comma < 0 ? close : comma)); }
            if (t[f].Is("CAST")) { int a = LastTopLevel(t, open + 1, close, x => x.Is("AS")); return a >= 0 && TextTypes.Contains(TypeWord(t, a + 1, close)); }
            return false;
        }

        static int TopLevel(List<Token> t, int from, int to, Func<Token, bool> pred)
        {
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].Kind == Tk.LParen) depth++;
                else if (t[i].Kind == Tk.RParen) depth--;
                else if (depth == 0 && pred(t[i])) return i;
            }
            return -1;
        }

        static int LastTopLevel(List<Token> t, int from, int to, Func<Token, bool> pred)
        {
            int depth = 0, found = -1;
            for (int i = from; i < to; i++)
            {
                if (t[i].Kind == Tk.LParen) depth++;
                else if (t[i].Kind == Tk.RParen) depth--;
                else if (depth == 0 && pred(t[i])) found = i;
            }
            return found;
        }

        public static string Translate(List<Token> t) { return Translate(t, 0, t.Count); }

        static string Translate(List<Token> t, int from, int to)
        {
            var sb = new StringBuilder();
            // LIMIT owed by a SELECT TOP n, by paren depth; written where that SELECT's scope ends
            var limits = new Dictionary<int, string>();
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                Token k = t[i];
                int nx = Next(t, i);
                bool call = nx < to && t[nx].Kind == Tk.LParen;
                switch (k.Kind)
                {
                    case Tk.Str:
                        sb.Append(k.Text);
                        continue;
                    case Tk.LParen:
                        depth++;
                        sb.Append(k.Text);
                        continue;
                    case Tk.RParen:
                        if (limits.TryGetValue(depth, out string lim)) { sb.Append(" LIMIT " + lim + " "); limits.Remove(depth); }
                        depth--;
                        sb.Append(k.Text);
                        continue;
                    case Tk.Op:
                        // Only a '+' next to a string literal or a string-returning call becomes
                        // '||'. Two varchar columns joined by '+' stay an addition in SQLite,
                        // where SQL Server would concatenate them.
                        if (k.Text == "+" && (StringOperandBefore(t, i) || StringOperandAfter(t, i))) sb.Append("||");
                        else sb.Append(k.Text);
                        continue;
                    case Tk.Word:
                        break;
                    default:
                        sb.Append(k.Text);
                        continue;
                }
                // words
                if (k.Is("dbo") && nx < to && t[nx].Kind == Tk.Dot) { i = nx; continue; }
                if (k.Is("SELECT"))
                {
                    sb.Append(k.Text);
                    int j = nx;
                    if (j < to && t[j].Is("DISTINCT")) { sb.Append(" DISTINCT"); i = j; j = Next(t, j); }
                    if (j < to && t[j].Is("TOP"))
                    {
                        int v = Next(t, j);
                        string n;
                        if (v < to && t[v].Kind == Tk.LParen) { int c = MatchParen(t, v); n = Translate(t, v + 1, c); v = c; }
                        else n = t[v].Text;
                        limits[depth] = n;
                        i = v;
                        sb.Append(' ');
                    }
                    continue;
                }
                if (call && k.Is("ISNULL")) { sb.Append("IFNULL"); continue; }
                if (call && (k.Is("LEFT") || k.Is("RIGHT"))) { sb.Append("TSQL_" + k.Text.ToUpperInvariant()); continue; }
                if (call && k.Is("CONVERT"))
                {
                    int c = MatchParen(t, nx);
                    int comma = TopLevel(t, nx + 1, c, x => x.Kind == Tk.Comma);
                    int comma2 = comma < 0 ? -1 : TopLevel(t, comma + 1, c, x => x.Kind == Tk.Comma);
                    // The third CONVERT argument, the style, is never read. CONVERT(varchar, d,
                    // 103) therefore gives the same text as CONVERT(varchar, d), unlike SQL
                    // Server, which formats by style.
                    string expr = comma < 0 ? "NULL" : Translate(t, comma + 1, comma2 < 0 ? c : comma2);
                    sb.Append(Convert(expr, t, nx + 1, comma < 0 ? c : comma));
                    i = c;
                    continue;
                }
                if (call && k.Is("CAST"))
                {
                    int c = MatchParen(t, nx);
                    int a = LastTopLevel(t, nx + 1, c, x => x.Is("AS"));
                    if (a >= 0)
                    {
                        sb.Append(Convert(Translate(t, nx + 1, a), t, a + 1, c));
                        i = c;
                        continue;
                    }
                }
                sb.Append(k.Text);
            }
            foreach (var lim in limits.OrderByDescending(x => x.Key)) sb.Append(" LIMIT " + lim.Value);
            return sb.ToString();
        }

        /// <summary>
        /// CREATE TABLE in SQL Server types, for SQLite: the declared types stay (they tell the result column
        /// types), an IDENTITY column becomes INTEGER PRIMARY KEY AUTOINCREMENT.
        /// </summary>
        public static string TranslateDdl(string stmt)
        {
            var t = Tokenize(stmt);
            for (int i = 0; i + 2 < t.Count; i++)   // (MAX) is no SQLite type argument
                if (t[i].Kind == Tk.LParen && t[i + 1].Is("MAX") && t[i + 2].Kind == Tk.RParen)
                    for (int j = i; j <= i + 2; j++) t[j] = new Token(Tk.Space, "");
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("IDENTITY")) continue;
                int end = i + 1;
                int nx = Next(t, i);
                if (nx < t.Count && t[nx].Kind == Tk.LParen) end = MatchParen(t, nx) + 1;
                // the column's type word(s) before IDENTITY become INTEGER
                int ty = Prev(t, i);
                if (ty >= 0 && t[ty].Kind == Tk.RParen) ty = Prev(t, MatchParenBack(t, ty));
                t[ty] = new Token(Tk.Word, "INTEGER");
                for (int j = ty + 1; j < i; j++) t[j] = new Token(Tk.Space, " ");
                t[i] = new Token(Tk.Word, "PRIMARY KEY AUTOINCREMENT");
                // The seed and increment of IDENTITY(seed, increment) are dropped, so numbering
                // starts at 1 and steps by 1 whatever they say, unlike SQL Server. The column also
                // becomes the primary key, which IDENTITY alone does not make it in SQL Server.
                for (int j = i + 1; j < end; j++) t[j] = new Token(Tk.Space, "");
                // drop a separate PRIMARY KEY on the same column
                for (int j = end; j + 2 < t.Count; j++)
                {
                    if (t[j].Is("PRIMARY") && t[Next(t, j)].Is("KEY")) { int kk = Next(t, j); int p = Next(t, kk); if (p < t.Count && t[p].Kind == Tk.LParen) break; t[j] = new Token(Tk.Space, " "); t[kk] = new Token(Tk.Space, " "); break; }
                    if (t[j].Kind == Tk.Comma) break;
                }
            }
            return Text(t, 0, t.Count);
        }
    }
}
