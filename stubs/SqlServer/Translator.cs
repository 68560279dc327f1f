// Stand-in for Microsoft SQL Server: turns the T-SQL the programs send into PostgreSQL
// (names fold to lower case; text columns are citext; helper functions tsql_* come from Schema.cs).
using System.Text;
using System.Text.RegularExpressions;

enum K { Word, Ident, Var, Num, Str, Op }

class Token
{
    public K Kind;
    public string Text;
    public bool Keep; // a string kept as written (not trimmed): values assigned by UPDATE ... SET
    public Token(K kind, string text) { Kind = kind; Text = text; }
    public bool Is(string w) => (Kind == K.Word) && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string o) => Kind == K.Op && Text == o;
    public bool IsName => Kind == K.Word || Kind == K.Ident;
    public override string ToString() => Kind == K.Str ? "'" + Text.Replace("'", "''") + "'" : Kind == K.Ident ? "[" + Text + "]" : Text;
}

static class Lexer
{
    public static List<Token> Lex(string s)
    {
        var list = new List<Token>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
            if (c == '\'')
            {
                var sb = new StringBuilder();
                i++;
                while (i < n)
                {
                    if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                list.Add(new Token(K.Str, sb.ToString()));
                continue;
            }
            if (c == '[')
            {
                int e = s.IndexOf(']', i + 1);
                if (e < 0) e = n;
                list.Add(new Token(K.Ident, s.Substring(i + 1, e - i - 1)));
                i = e + 1;
                continue;
            }
            if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
            {
                int st = i++;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                string w = s.Substring(st, i - st);
                list.Add(new Token(c == '@' ? K.Var : K.Word, w));
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                int st = i;
                while (i < n && char.IsDigit(s[i])) i++;
                if (i < n && s[i] == '.') { i++; while (i < n && char.IsDigit(s[i])) i++; }
                list.Add(new Token(K.Num, s.Substring(st, i - st)));
                continue;
            }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "+=")
            {
                list.Add(new Token(K.Op, two)); i += 2; continue;
            }
            list.Add(new Token(K.Op, c.ToString()));
            i++;
        }
        return list;
    }
}

class Translator
{
    // spellings of names as written in this statement (lower case -> as written), for result column names
    public readonly Dictionary<string, string> Names = new Dictionary<string, string>();
    // table/column names a CREATE/ALTER TABLE defines, as written
    public readonly List<string> Defined = new List<string>();

    public static int Match(List<Token> t, int open)
    {
        int d = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].IsOp("(")) d++;
            else if (t[i].IsOp(")") && --d == 0) return i;
        }
        throw new TsqlError(102, "Incorrect syntax near '('.");
    }

    static List<(int, int)> Args(List<Token> t, int open, int close)
    {
        var r = new List<(int, int)>();
        int d = 0, st = open + 1;
        for (int i = open + 1; i < close; i++)
        {
            if (t[i].IsOp("(")) d++;
            else if (t[i].IsOp(")")) d--;
            else if (d == 0 && t[i].IsOp(",")) { r.Add((st, i)); st = i + 1; }
        }
        if (close > open + 1) r.Add((st, close));
        return r;
    }

    static int FindTop(List<Token> t, int from, int to, Func<Token, bool> pred)
    {
        int d = 0;
        for (int i = from; i < to; i++)
        {
            if (t[i].IsOp("(")) d++;
            else if (t[i].IsOp(")")) d--;
            else if (d == 0 && pred(t[i])) return i;
        }
        return -1;
    }

    public static string ShortName(string name)
    {
        // PostgreSQL keeps at most 63 bytes of a name, while SQL Server allows up to 128
        // characters. A longer name becomes its first 50 characters, an underscore and the first
        // 12 hex digits of the MD5 hash of the lower-cased name. The hash is taken of the whole
        // name, so ADD CONSTRAINT and DROP CONSTRAINT give one long name the same short form.
        if (Encoding.UTF8.GetByteCount(name) <= 63) return name.ToLowerInvariant();
        var h = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(name.ToLowerInvariant())));
        return name.Substring(0, 50).ToLowerInvariant() + "_" + h.Substring(0, 12).ToLowerInvariant();
    }

    static string Q(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

    static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

    // drops dbo. / catalog.dbo. prefixes
    static List<Token> Names2(List<Token> t)
    {
        var r = new List<Token>();
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].IsName && i + 2 < t.Count && t[i + 1].IsOp(".") && t[i + 2].IsName && t[i + 2].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                && i + 4 < t.Count && t[i + 3].IsOp("."))
            { r.Add(t[i]); r.Add(t[i + 1]); i += 3; continue; }
            if (t[i].IsName && t[i].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].IsOp(".")
                && (i == 0 || !t[i - 1].IsOp(".")))
            { i++; continue; }
            r.Add(t[i]);
        }
        return r;
    }

    public string Statement(List<Token> t)
    {
        t = Names2(t);
        if (t.Count == 0) return "";
        if (t[0].Is("UPDATE")) t = Update(t);
        else if (t[0].Is("DELETE")) t = Delete(t);
        else if (t[0].Is("CREATE") && t.Count > 1 && t[1].Is("TABLE")) return CreateTable(t);
        else if (t[0].Is("ALTER") && t.Count > 1 && t[1].Is("TABLE")) return AlterTable(t);
        return Emit(t, 0, t.Count);
    }

    List<Token> Update(List<Token> t)
    {
        int set = FindTop(t, 1, t.Count, x => x.Is("SET"));
        if (set < 0) return t;
        int from = FindTop(t, set, t.Count, x => x.Is("FROM"));
        int where = FindTop(t, set, t.Count, x => x.Is("WHERE"));
        var r = new List<Token>(t.GetRange(0, set + 1));
        int setEnd = from >= 0 ? from : where >= 0 ? where : t.Count;
        for (int i = set + 1; i < setEnd; i++)
        {
            if (t[i].Kind == K.Str) r.Add(new Token(K.Str, t[i].Text) { Keep = true }); else r.Add(t[i]);
        }
        if (from < 0) { if (where >= 0) r.AddRange(t.GetRange(where, t.Count - where)); return r; }
        // UPDATE t SET ... FROM t INNER JOIN m ON c WHERE w  ->  UPDATE t SET ... FROM m WHERE c AND (w)
        int j = from + 1;
        if (t[j].Text.Equals(t[1].Text, StringComparison.OrdinalIgnoreCase) && j + 1 < t.Count && (t[j + 1].Is("INNER") || t[j + 1].Is("JOIN")))
        {
            j += t[j + 1].Is("INNER") ? 3 : 2;
            int on = FindTop(t, j, t.Count, x => x.Is("ON"));
            int whereEnd = where >= 0 ? where : t.Count;
            r.Add(new Token(K.Word, "FROM"));
            r.AddRange(t.GetRange(j, on - j));
            r.Add(new Token(K.Word, "WHERE")); r.Add(new Token(K.Op, "("));
            r.AddRange(t.GetRange(on + 1, whereEnd - on - 1));
            r.Add(new Token(K.Op, ")"));
            if (where >= 0)
            {
                r.Add(new Token(K.Word, "AND")); r.Add(new Token(K.Op, "("));
                r.AddRange(t.GetRange(where + 1, t.Count - where - 1));
                r.Add(new Token(K.Op, ")"));
            }
            return r;
        }
        r.AddRange(t.GetRange(from, t.Count - from));
        return r;
    }

    List<Token> Delete(List<Token> t)
    {
        var r = new List<Token>(t);
        if (!r[1].Is("FROM")) r.Insert(1, new Token(K.Word, "FROM"));
        // DELETE FROM t FROM t INNER JOIN m ON c WHERE w -> DELETE FROM t USING m WHERE c AND (w)
        if (r.Count > 5 && r[3].Is("FROM") && r[4].Text.Equals(r[2].Text, StringComparison.OrdinalIgnoreCase))
        {
            int j = r[5].Is("INNER") ? 7 : 6;
            int on = FindTop(r, j, r.Count, x => x.Is("ON"));
            int where = FindTop(r, j, r.Count, x => x.Is("WHERE"));
            var n = new List<Token>(r.GetRange(0, 3));
            n.Add(new Token(K.Word, "USING"));
            n.AddRange(r.GetRange(j, on - j));
            n.Add(new Token(K.Word, "WHERE")); n.Add(new Token(K.Op, "("));
            n.AddRange(r.GetRange(on + 1, (where >= 0 ? where : r.Count) - on - 1));
            n.Add(new Token(K.Op, ")"));
            if (where >= 0)
            {
                n.Add(new Token(K.Word, "AND")); n.Add(new Token(K.Op, "("));
                n.AddRange(r.GetRange(where + 1, r.Count - where - 1));
                n.Add(new Token(K.Op, ")"));
            }
            return n;
        }
        return r;
    }

    // a T-SQL type at t[i..]: returns the PostgreSQL type and moves i past it
    static string Type(List<Token> t, ref int i)
    {
        string w = t[i].Text.ToLowerInvariant();
        i++;
        // The length in parentheses is skipped, so varchar(10) becomes unbounded citext. A longer
        // value is stored whole here, where SQL Server refuses it with a truncation error.
        if (i < t.Count && t[i].IsOp("(")) i = Match(t, i) + 1;
        switch (w)
        {
            case "varchar": case "nvarchar": case "char": return "citext";
            case "datetime": return "timestamp(3)";
            default: return w;
        }
    }

    string ColumnDefs(List<Token> t, int from, int to, string table)
    {
        var sb = new StringBuilder();
        foreach (var (a, b) in ArgsRange(t, from, to))
        {
            if (sb.Length > 0) sb.Append(", ");
            int i = a;
            if (t[i].Is("CONSTRAINT") || t[i].Is("PRIMARY") || t[i].Is("FOREIGN") || t[i].Is("UNIQUE"))
            { sb.Append(Emit(t, a, b)); continue; }
            Defined.Add(t[i].Text);
            Defined.Add(table + "." + t[i].Text);
            sb.Append(Q(t[i].Text)).Append(' ');
            i++;
            sb.Append(Type(t, ref i));
            if (i < b) sb.Append(' ').Append(Emit(t, i, b));
        }
        return sb.ToString();
    }

    static List<(int, int)> ArgsRange(List<Token> t, int from, int to)
    {
        var r = new List<(int, int)>();
        int d = 0, st = from;
        for (int i = from; i < to; i++)
        {
            if (t[i].IsOp("(")) d++;
            else if (t[i].IsOp(")")) d--;
            else if (d == 0 && t[i].IsOp(",")) { r.Add((st, i)); st = i + 1; }
        }
        if (to > st) r.Add((st, to));
        return r;
    }

    string CreateTable(List<Token> t)
    {
        Defined.Add(t[2].Text);
        int open = 3, close = Match(t, open);
        return "CREATE TABLE " + Q(t[2].Text) + " (" + ColumnDefs(t, open + 1, close, t[2].Text) + ")";
    }

    string AlterTable(List<Token> t)
    {
        string table = Q(t[2].Text);
        int i = 3;
        if (t[i].Is("ADD"))
        {
            if (t[i + 1].Is("CONSTRAINT"))
            {
                string name = ShortName(t[i + 2].Text);
                return "ALTER TABLE " + table + " ADD CONSTRAINT " + Q(name) + " " + Emit(t, i + 3, t.Count);
            }
            return "ALTER TABLE " + table + " ADD " + ColumnDefs(t, i + 1, t.Count, t[2].Text);
        }
        if (t[i].Is("DROP"))
        {
            if (t[i + 1].Is("CONSTRAINT")) return "ALTER TABLE " + table + " DROP CONSTRAINT " + Q(ShortName(t[i + 2].Text));
            if (t[i + 1].Is("COLUMN")) i++;
            return "ALTER TABLE " + table + " DROP COLUMN " + Q(t[i + 1].Text);
        }
        if (t[i].Is("ALTER"))
        {
            if (t[i + 1].Is("COLUMN")) i++;
            string col = Q(t[i + 1].Text);
            int j = i + 2;
            string type = Type(t, ref j);
            string conv = type == "date" ? "tsql_date(" + col + ")" : type.StartsWith("timestamp") ? "tsql_datetime(" + col + ")" : col + "::" + type;
            var sb = new StringBuilder("ALTER TABLE " + table + " ALTER COLUMN " + col + " TYPE " + type + " USING " + conv);
            string rest = string.Join(" ", t.Skip(j).Select(x => x.Text.ToUpperInvariant()));
            if (rest == "NOT NULL") sb.Append(", ALTER COLUMN " + col + " SET NOT NULL");
            return sb.ToString();
        }
        return Emit(t, 0, t.Count);
    }

    static readonly HashSet<string> Funcs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "GETDATE", "ISNULL", "CONVERT", "CAST", "DATEDIFF", "QUOTENAME", "OBJECT_ID", "SUM" };

    // translates t[from..to) to PostgreSQL text
    public string Emit(List<Token> t, int from, int to)
    {
        var sb = new StringBuilder();
        string limit = null;
        for (int i = from; i < to; i++)
        {
            var k = t[i];
            string prev = i > from ? t[i - 1].Text : "";
            if (k.Kind == K.Word && i + 1 < to && t[i + 1].IsOp("(") && Funcs.Contains(k.Text))
            {
                int close = Match(t, i + 1);
                var a = Args(t, i + 1, close);
                string up = k.Text.ToUpperInvariant();
                string e(int n) => Emit(t, a[n].Item1, a[n].Item2);
                switch (up)
                {
                    case "GETDATE": Sp(sb).Append("localtimestamp(3)"); break;
                    case "ISNULL": Sp(sb).Append("coalesce(" + e(0) + ", " + e(1) + ")"); break;
                    case "SUM": Sp(sb).Append("tsql_sum(" + Emit(t, i + 2, close) + ")"); break;
                    // The result is always quoted with single quotes, and any second argument is
                    // ignored. SQL Server's QUOTENAME uses square brackets when no quote character
                    // is given.
                    case "QUOTENAME": Sp(sb).Append("('''' || replace(" + e(0) + ", '''', '''''') || '''')"); break; // QUOTENAME(s, '''')
                    case "OBJECT_ID": Sp(sb).Append("tsql_object_id(" + e(0) + ")"); break;
                    case "DATEDIFF": Sp(sb).Append("tsql_datediff('" + t[a[0].Item1].Text.ToLowerInvariant() + "', " + e(1) + ", " + e(2) + ")"); break;
                    case "CONVERT":
                        {
                            int ti = a[0].Item1;
                            Sp(sb).Append(Conv(t, ref ti, e(1), a.Count > 2 ? e(2) : "null"));
                            break;
                        }
                    case "CAST":
                        {
                            int asi = FindTop(t, i + 2, close, x => x.Is("AS"));
                            int ti = asi + 1;
                            Sp(sb).Append(Conv(t, ref ti, Emit(t, i + 2, asi), "null"));
                            break;
                        }
                }
                i = close;
                continue;
            }
            if (k.Is("TOP") && (prev.Equals("SELECT", StringComparison.OrdinalIgnoreCase) || prev.Equals("DISTINCT", StringComparison.OrdinalIgnoreCase)))
            {
                // TOP is read only in the form TOP (n), because Match looks for the parenthesis
                // after TOP. SQL Server also accepts TOP n without parentheses.
                int c = Match(t, i + 1); limit = Emit(t, i + 2, c); i = c;
                continue;
            }
            if (k.IsName && k.Text.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) && i + 2 < to && t[i + 1].IsOp("."))
            {
                Sp(sb).Append("public.tsql_" + t[i + 2].Text.ToLowerInvariant());
                i += 2;
                continue;
            }
            if (k.IsOp("("))
            {
                int c = Match(t, i);
                bool fn = i > from && (t[i - 1].Kind == K.Word || t[i - 1].Kind == K.Ident);
                if (!fn) Sp(sb);
                sb.Append("(").Append(Emit(t, i + 1, c)).Append(")");
                i = c;
                continue;
            }
            switch (k.Kind)
            {
                case K.Str:
                    if (i > from && t[i - 1].Is("AS")) { Sp(sb).Append(Q(k.Text)); Names[k.Text.ToLowerInvariant()] = k.Text; }
                    else if (!k.Keep && i > from && (t[i - 1].IsOp("=") || t[i - 1].IsOp("<>") || t[i - 1].IsOp("!="))) Sp(sb).Append(Lit(k.Text.TrimEnd(' ')));
                    else Sp(sb).Append(Lit(k.Text));
                    break;
                case K.Ident:
                    if (!(i + 1 < to && t[i + 1].IsOp("("))) Remember(k.Text, i > from && t[i - 1].Is("AS"));
                    if (i > from && t[i - 1].IsOp(".")) sb.Append(Q(k.Text)); else Sp(sb).Append(Q(k.Text));
                    break;
                case K.Word:
                    if (!(i + 1 < to && t[i + 1].IsOp("("))) Remember(k.Text, i > from && t[i - 1].Is("AS"));
                    if (i > from && t[i - 1].IsOp(".")) sb.Append(k.Text); else Sp(sb).Append(k.Text);
                    break;
                case K.Op:
                    if (k.Text == ".") sb.Append('.');
                    else Sp(sb).Append(k.Text);
                    break;
                default:
                    Sp(sb).Append(k.Text);
                    break;
            }
        }
        if (limit != null) sb.Append(" LIMIT ").Append(limit);
        return sb.ToString();
    }

    void Remember(string name, bool alias)
    {
        string l = name.ToLowerInvariant();
        if (alias || !Names.ContainsKey(l)) Names[l] = name;
    }

    static StringBuilder Sp(StringBuilder sb)
    {
        if (sb.Length > 0 && sb[sb.Length - 1] != '(' && sb[sb.Length - 1] != '.') sb.Append(' ');
        return sb;
    }

    // CONVERT(type, expr, style) / CAST(expr AS type)
    static string Conv(List<Token> t, ref int ti, string expr, string style)
    {
        string w = t[ti].Text.ToLowerInvariant();
        string size = "null";
        int j = ti + 1;
        if (j < t.Count && t[j].IsOp("(")) size = t[j + 1].Text;
        switch (w)
        {
            case "varchar": return "tsql_str(" + expr + ", " + style + ", " + size + ")";
            case "date": return "tsql_date(" + expr + ")";
            case "time": return "tsql_time(" + expr + ")";
            case "smalldatetime": return "tsql_smalldatetime(" + expr + ")";
            // Only varchar, date, time and smalldatetime are converted. SQL Server's CONVERT and
            // CAST also accept types such as int, nvarchar and datetime, which raise error 243
            // here.
            default: throw new TsqlError(243, "Type " + w + " is not a defined system type.");
        }
    }
}
