// Stand-in for Microsoft SQL Server: one login's session. Runs batches and stored procedures
// (DECLARE/SET/IF/BEGIN/END/EXEC(@sql)) on PostgreSQL, one schema per catalog.
using System.Globalization;
using Npgsql;

class Var
{
    public string Type; // str, int, bigint, float, datetime, time
    public int Size;
    public object Value;
}

class Engine : IDisposable
{
    public static string ConnString = "Host=/var/run/postgresql;Database=biometric;Username=" + Environment.UserName;
    static readonly object initLock = new object();
    static bool initDone;
    static Dictionary<string, string> names = new Dictionary<string, string>();

    readonly NpgsqlConnection con;
    NpgsqlTransaction tx;
    static long txCounter;
    public long TransactionId;
    readonly string schema;

    public Engine(string catalog, bool create = false)
    {
        con = new NpgsqlConnection(ConnString);
        con.Open();
        Init(con);
        schema = catalog.ToLowerInvariant();
        if (create) Run("CREATE SCHEMA IF NOT EXISTS " + Q(schema));
        if (Scalar("SELECT count(*) FROM pg_namespace WHERE nspname = " + Lit(schema)) is long n && n == 0)
            throw new TsqlError(4060, "Cannot open database \"" + catalog + "\" requested by the login. The login failed.", 11);
        Run("SET search_path = " + Q(schema) + ", public");
        string tz = TimeZoneInfo.Local.Id;
        if (!string.IsNullOrEmpty(tz) && tz != "Local") Run("SET TimeZone = " + Lit(tz));
    }

    static void Init(NpgsqlConnection c)
    {
        lock (initLock)
        {
            if (initDone) return;
            using (var cmd = new NpgsqlCommand(Schema.Sql, c)) cmd.ExecuteNonQuery();
            initDone = true;
        }
    }

    public void Dispose()
    {
        try { tx?.Rollback(); } catch { }
        con.Dispose();
    }

    static string Q(string s) => "\"" + s.Replace("\"", "\"\"") + "\"";
    static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

    void Run(string sql) { using (var cmd = new NpgsqlCommand(sql, con, tx)) cmd.ExecuteNonQuery(); }
    object Scalar(string sql) { using (var cmd = new NpgsqlCommand(sql, con, tx)) return cmd.ExecuteScalar(); }

    public long Begin()
    {
        // SQL Server accepts a nested BEGIN TRANSACTION and only raises @@TRANCOUNT; this stub
        // holds one transaction per session and throws on a second BEGIN.
        if (tx != null) throw new TsqlError(8525, "A transaction is already open.");
        tx = con.BeginTransaction();
        TransactionId = Interlocked.Increment(ref txCounter);
        return TransactionId;
    }

    public void Commit()
    {
        if (tx == null) throw new TsqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        try { tx.Commit(); } finally { tx = null; }
    }

    public void Rollback()
    {
        if (tx == null) throw new TsqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        try { tx.Rollback(); } finally { tx = null; }
    }

    // ---------- batches ----------

    public List<Result> ExecuteBatch(string sql, Dictionary<string, object> prms)
    {
        var toks = Lexer.Lex(sql);
        var vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        if (prms != null)
            foreach (var p in prms) vars[p.Key] = new Var { Type = p.Value == null ? "null" : TypeOf(p.Value), Value = p.Value, Size = int.MaxValue };
        var results = new List<Result>();
        Block(toks, 0, toks.Count, vars, results);
        return results;
    }

    static string TypeOf(object v) => v is int || v is short || v is byte ? "int" : v is long ? "bigint"
        : v is double || v is float || v is decimal ? "float" : v is DateTime ? "datetime" : v is TimeSpan ? "time" : v is bool ? "int" : "str";

    void Block(List<Token> t, int from, int to, Dictionary<string, Var> vars, List<Result> results)
    {
        int i = from;
        while (i < to)
        {
            if (t[i].IsOp(";")) { i++; continue; }
            int end = StatementEnd(t, i, to);
            Statement(t, i, end, vars, results);
            i = end;
        }
    }

    static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END",
          "EXEC", "COMMIT", "ROLLBACK" };

    // end (exclusive) of the statement starting at t[i]
    static int StatementEnd(List<Token> t, int i, int to)
    {
        var first = t[i];
        if (first.Is("BEGIN") && !(i + 1 < to && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION"))))
        {
            int d = 0, cs = 0;
            for (int j = i; j < to; j++)
            {
                if (t[j].Is("CASE")) cs++;
                else if (t[j].Is("BEGIN")) d++;
                else if (t[j].Is("END")) { if (cs > 0) cs--; else if (--d == 0) return j + 1; }
            }
            return to;
        }
        if (first.Is("IF"))
        {
            int c = SimpleEnd(t, i, to); // condition
            int s = StatementEnd(t, c, to);
            while (s < to && t[s].IsOp(";")) s++;
            if (s < to && t[s].Is("ELSE")) s = StatementEnd(t, s + 1, to);
            return s;
        }
        if (first.Is("CREATE") && i + 1 < to && (t[i + 1].Is("PROCEDURE") || t[i + 1].Is("PROC"))) return to;
        return SimpleEnd(t, i, to);
    }

    static int SimpleEnd(List<Token> t, int i, int to)
    {
        var first = t[i];
        int d = 0, cs = 0;
        bool setSeen = false, valuesSeen = false;
        for (int j = i + 1; j < to; j++)
        {
            var k = t[j];
            if (k.IsOp("(")) { d++; continue; }
            if (k.IsOp(")")) { d--; continue; }
            if (d > 0) continue;
            if (k.IsOp(";")) return j;
            if (k.Kind != K.Word) continue;
            if (k.Is("CASE")) { cs++; continue; }
            if (k.Is("VALUES")) valuesSeen = true;
            if (!Starters.Contains(k.Text)) continue;
            var prev = t[j - 1];
            if (k.Is("END") || k.Is("ELSE")) { if (cs > 0) { if (k.Is("END")) cs--; continue; } return j; }
            if (k.Is("SELECT") && !first.Is("IF") && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT")
                || (first.Is("INSERT") && !valuesSeen))) continue;
            if (k.Is("SET") && first.Is("UPDATE") && !setSeen) { setSeen = true; continue; }
            if ((k.Is("DROP") || k.Is("ALTER")) && first.Is("ALTER")) continue;
            if ((k.Is("DELETE") || k.Is("UPDATE")) && prev.Is("ON")) continue;
            if (k.Is("IF") && (prev.Is("TABLE") || prev.Is("PROCEDURE") || prev.Is("VIEW"))) continue;
            return j;
        }
        return to;
    }

    void Statement(List<Token> t, int i, int end, Dictionary<string, Var> vars, List<Result> results)
    {
        var k = t[i];
        if (k.Is("BEGIN"))
        {
            if (i + 1 < end && (t[i + 1].Is("TRAN") || t[i + 1].Is("TRANSACTION"))) { Begin(); return; }
            Block(t, i + 1, end - 1, vars, results);
            return;
        }
        if (k.Is("IF"))
        {
            int c = SimpleEnd(t, i, end);
            bool ok = Condition(t, i + 1, c, vars);
            int s = StatementEnd(t, c, end);
            int e = s;
            while (e < end && t[e].IsOp(";")) e++;
            if (ok) Statement(t, c, s, vars, results);
            else if (e < end && t[e].Is("ELSE")) Statement(t, e + 1, end, vars, results);
            return;
        }
        if (k.Is("DECLARE")) { Declare(t, i + 1, end, vars); return; }
        if (k.Is("SET"))
        {
            if (i + 1 < end && t[i + 1].Kind == K.Var) { Set(t, i + 1, end, vars); return; }
            return; // SET NOCOUNT ON and other options
        }
        if (k.Is("COMMIT")) { Commit(); return; }
        if (k.Is("ROLLBACK")) { Rollback(); return; }
        if (k.Is("EXEC") && t[i + 1].IsOp("("))
        {
            int c = Translator.Match(t, i + 1);
            var v = Eval(t, i + 2, c, vars);
            if (v.Value is string s) results.AddRange(ExecuteBatch(s, null));
            return;
        }
        if (k.Is("CREATE") && (t[i + 1].Is("PROCEDURE") || t[i + 1].Is("PROC"))) { CreateProcedure(t, i, end); return; }
        if (k.Is("DROP") && (t[i + 1].Is("PROCEDURE") || t[i + 1].Is("PROC")))
        {
            string name = ProcName(t, i + 2, out _);
            if (Scalar("DELETE FROM public.tsql_procs WHERE schema = " + Lit(schema) + " AND name = " + Lit(name) + " RETURNING 1") == null)
                throw new TsqlError(3701, "Cannot drop the procedure '" + name + "', because it does not exist or you do not have permission.", 11);
            return;
        }
        Sql(Substitute(t, i, end, vars), results);
    }

    // replaces @variables by literals
    List<Token> Substitute(List<Token> t, int from, int to, Dictionary<string, Var> vars)
    {
        var r = new List<Token>();
        for (int i = from; i < to; i++)
        {
            if (t[i].Kind == K.Var && !t[i].Text.StartsWith("@@"))
            {
                if (!vars.TryGetValue(t[i].Text, out var v)) throw new TsqlError(137, "Must declare the scalar variable \"" + t[i].Text + "\".", 15);
                r.Add(Literal(v));
            }
            else r.Add(t[i]);
        }
        return r;
    }

    // a token that the translator emits as a typed PostgreSQL literal
    static Token Literal(Var v)
    {
        object x = v.Value;
        if (x == null || x is DBNull)
            return new Token(K.Num, v.Type == "str" ? "NULL::citext" : v.Type == "int" ? "NULL::int" : v.Type == "datetime" ? "NULL::timestamp" : "NULL");
        switch (x)
        {
            case string s: return new Token(K.Str, s);
            case DateTime d: return new Token(K.Num, "timestamp '" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'");
            default:
                var n = Convert.ToString(x, CultureInfo.InvariantCulture);
                return new Token(K.Num, n.StartsWith("-") ? "(" + n + ")" : n);
        }
    }

    // an expression of variables: string variables take part as citext, so that = ignores case
    List<Token> Expression(List<Token> t, int from, int to, Dictionary<string, Var> vars)
    {
        var toks = new List<Token>();
        for (int i = from; i < to; i++)
        {
            if (t[i].Kind == K.Var && vars.TryGetValue(t[i].Text, out var v) && v.Type == "str" && v.Value is string s)
                toks.Add(new Token(K.Num, Lit(s) + "::citext"));
            else toks.Add(t[i]);
        }
        return Substitute(toks, 0, toks.Count, vars);
    }

    Var Eval(List<Token> t, int from, int to, Dictionary<string, Var> vars)
    {
        var tr = new Translator();
        var toks = Expression(t, from, to, vars);
        string sql = "SELECT " + tr.Emit(toks, 0, toks.Count);
        var r = Query(sql);
        object v = r.Rows.Count > 0 ? r.Rows[0][0] : null;
        return new Var { Type = TypeOf(v), Value = v is DBNull ? null : v };
    }

    bool Condition(List<Token> t, int from, int to, Dictionary<string, Var> vars)
    {
        var tr = new Translator();
        var toks = Expression(t, from, to, vars);
        var r = Query("SELECT CASE WHEN " + tr.Emit(toks, 0, toks.Count) + " THEN 1 ELSE 0 END");
        return Convert.ToInt32(r.Rows[0][0]) == 1;
    }

    static Var NewVar(List<Token> t, ref int i)
    {
        string w = t[i].Text.ToLowerInvariant();
        i++;
        // A varchar declared without a length gets 30 characters here; SQL Server gives a declared
        // variable 1 character, and 30 only in CAST and CONVERT.
        int size = 30;
        if (i < t.Count && t[i].IsOp("("))
        {
            int c = Translator.Match(t, i);
            size = t[i + 1].Is("MAX") ? int.MaxValue : int.Parse(t[i + 1].Text);
            i = c + 1;
        }
        // Only varchar, int and datetime can be declared; any other type, such as nvarchar,
        // bigint, bit or a table variable, fails with 2715, though SQL Server supports them.
        string type = w switch
        {
            "varchar" => "str",
            "int" => "int",
            "datetime" => "datetime",
            _ => throw new TsqlError(2715, "Column, parameter, or variable: Cannot find data type " + w + ".")
        };
        return new Var { Type = type, Size = size };
    }

    void Declare(List<Token> t, int from, int to, Dictionary<string, Var> vars)
    {
        int i = from;
        while (i < to)
        {
            string name = t[i++].Text;
            if (t[i].Is("AS")) i++;
            var v = NewVar(t, ref i);
            vars[name] = v;
            if (i < to && t[i].IsOp("="))
            {
                int e = i + 1, d = 0;
                while (e < to && !(d == 0 && t[e].IsOp(","))) { if (t[e].IsOp("(")) d++; else if (t[e].IsOp(")")) d--; e++; }
                Assign(v, Eval(t, i + 1, e, vars).Value);
                i = e;
            }
            if (i < to && t[i].IsOp(",")) i++;
        }
    }

    void Set(List<Token> t, int from, int to, Dictionary<string, Var> vars)
    {
        string name = t[from].Text;
        if (!vars.TryGetValue(name, out var v)) throw new TsqlError(137, "Must declare the scalar variable \"" + name + "\".", 15);
        var op = t[from + 1];
        if (op.IsOp("=")) Assign(v, Eval(t, from + 2, to, vars).Value);
        else if (op.IsOp("+="))
        {
            var toks = new List<Token> { t[from], new Token(K.Op, "+"), new Token(K.Op, "(") };
            toks.AddRange(t.GetRange(from + 2, to - from - 2));
            toks.Add(new Token(K.Op, ")"));
            Assign(v, Eval(toks, 0, toks.Count, vars).Value);
        }
        else throw new TsqlError(102, "Incorrect syntax near '" + op.Text + "'.", 15);
    }

    void Assign(Var v, object x)
    {
        if (x == null || x is DBNull) { v.Value = null; return; }
        switch (v.Type)
        {
            case "str":
                string s = x is DateTime d ? d.ToString("MMM d yyyy h:mmtt", CultureInfo.InvariantCulture) : Convert.ToString(x, CultureInfo.InvariantCulture);
                v.Value = s.Length > v.Size ? s.Substring(0, v.Size) : s;
                break;
            // Numbers are converted with .NET rounding, so a float 2.7 gives 3, while SQL Server
            // truncates it to 2 when converting to int.
            case "int": v.Value = x is string si ? Convert.ToInt32(Scalar("SELECT tsql_int(" + Lit(si) + ")")) : Convert.ToInt32(x); break;
            case "datetime":
                v.Value = x is string sd ? (DateTime)Scalar("SELECT tsql_datetime(" + Lit(sd) + ")") : x is DateTime ? x : Convert.ToDateTime(x);
                break;
        }
    }

    // ---------- procedures ----------

    static string ProcName(List<Token> t, int i, out int next)
    {
        // [dbo].[X] or dbo.X or X
        string name = t[i].Text;
        next = i + 1;
        // Only the last dotted part is kept, so dbo.X and any other schema's X name the same
        // procedure, unlike SQL Server, which keeps procedures apart by schema.
        while (next + 1 < t.Count && t[next].IsOp(".")) { name = t[next + 1].Text; next += 2; }
        return name;
    }

    void CreateProcedure(List<Token> t, int i, int end)
    {
        string name = ProcName(t, i + 2, out _);
        // keep the text as written, from CREATE to the end of the batch
        var body = string.Join(" ", t.GetRange(i, end - i).Select(x => x.Kind == K.Str ? x.ToString() : x.Kind == K.Ident ? "[" + x.Text + "]" : x.Text));
        if (Scalar("SELECT 1 FROM public.tsql_procs WHERE schema = " + Lit(schema) + " AND name = " + Lit(name)) != null)
            throw new TsqlError(2714, "There is already an object named '" + name + "' in the database.");
        using (var cmd = new NpgsqlCommand("INSERT INTO public.tsql_procs(schema, name, body) VALUES (@s, @n, @b)", con, tx))
        {
            cmd.Parameters.AddWithValue("s", schema);
            cmd.Parameters.AddWithValue("n", name);
            cmd.Parameters.AddWithValue("b", body);
            cmd.ExecuteNonQuery();
        }
    }

    public List<Result> ExecuteProcedure(string name, Dictionary<string, object> prms)
    {
        var results = new List<Result>();
        var t = Lexer.Lex(name);
        RunProcedure(ProcName(t, 0, out _), prms, results);
        return results;
    }

    void RunProcedure(string name, Dictionary<string, object> named, List<Result> results)
    {
        string body;
        using (var cmd = new NpgsqlCommand("SELECT body FROM public.tsql_procs WHERE schema = @s AND name = @n::citext", con, tx))
        {
            cmd.Parameters.AddWithValue("s", schema);
            cmd.Parameters.AddWithValue("n", name);
            body = cmd.ExecuteScalar() as string;
        }
        if (body == null) throw new TsqlError(2812, "Could not find stored procedure '" + name + "'.");
        var t = Lexer.Lex(body);
        ProcName(t, 2, out int i);
        bool paren = t[i].IsOp("(");
        if (paren) i++;
        var vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        while (t[i].Kind == K.Var)
        {
            string pn = t[i++].Text;
            if (t[i].Is("AS")) i++;
            var v = NewVar(t, ref i);
            bool hasDefault = false;
            object def = null;
            if (t[i].IsOp("="))
            {
                int e = i + 1;
                while (!t[e].IsOp(",") && !t[e].IsOp(")") && !t[e].Is("AS")) e++;
                def = Eval(t, i + 1, e, vars).Value;
                hasDefault = true;
                i = e;
            }
            // Named values that match no declared parameter are ignored here; SQL Server fails
            // such a call with an error that the name is not a parameter of the procedure.
            if (named.TryGetValue(pn, out var given)) Assign(v, given);
            else if (hasDefault) Assign(v, def);
            else throw new TsqlError(201, "Procedure or function '" + name + "' expects parameter '" + pn + "', which was not supplied.");
            vars[pn] = v;
            if (t[i].IsOp(",")) i++;
        }
        if (paren && t[i].IsOp(")")) i++;
        if (t[i].Is("AS")) i++;
        Block(t, i, t.Count, vars, results);
    }

    // ---------- plain SQL ----------

    void Sql(List<Token> toks, List<Result> results)
    {
        var tr = new Translator();
        string pg = tr.Statement(toks);
        if (pg.Trim() == "") return;
        if (tr.Defined.Count > 0) RememberNames(tr.Defined);
        var r = Query(pg, tr.Names);
        results.Add(r);
    }

    void RememberNames(List<string> defined)
    {
        foreach (var d in defined)
        {
            // "Table" or "Table.Column": the lower-case key keeps the spelling after the dot
            string n = d.Substring(d.IndexOf('.') + 1), l = d.ToLowerInvariant();
            using (var cmd = new NpgsqlCommand("INSERT INTO public.tsql_names VALUES (@l, @n) ON CONFLICT (lname) DO UPDATE SET name = EXCLUDED.name WHERE tsql_names.lname LIKE '%.%'", con, tx))
            {
                cmd.Parameters.AddWithValue("l", l);
                cmd.Parameters.AddWithValue("n", n);
                cmd.ExecuteNonQuery();
            }
            lock (initLock) if (!names.ContainsKey(l) || l.Contains('.')) names[l] = n;
        }
    }

    // a result column's name: as the statement writes it, else as its table's DDL wrote it, else none
    string NameOf(string pgName, Dictionary<string, string> written, string table)
    {
        if (written.TryGetValue(pgName, out var w)) return w;
        string qualified = (table ?? "") + "." + pgName;
        for (int pass = 0; pass < 2; pass++)
        {
            lock (initLock)
            {
                if (names.TryGetValue(qualified, out var q)) return q;
                if (names.TryGetValue(pgName, out var n)) return n;
            }
            if (pass == 1) break;
            var map = new Dictionary<string, string>();
            using (var cmd = new NpgsqlCommand("SELECT lname, name FROM public.tsql_names", con, tx))
            using (var rd = cmd.ExecuteReader())
                while (rd.Read()) map[rd.GetString(0)] = rd.GetString(1);
            lock (initLock) names = map;
        }
        return "";
    }

    Result Query(string pg, Dictionary<string, string> written = null)
    {
        bool sp = tx != null;
        if (sp) tx.Save("tsql_stmt");
        try
        {
            var r = new Result();
            using (var cmd = new NpgsqlCommand(pg, con, tx))
            using (var rd = cmd.ExecuteReader())
            {
                if (rd.FieldCount > 0)
                {
                    r.Columns = new List<Column>();
                    for (int c = 0; c < rd.FieldCount; c++)
                    {
                        string dt = rd.GetDataTypeName(c);
                        string kind = dt switch
                        {
                            "integer" => "int",
                            "bigint" => "bigint",
                            "smallint" => "smallint",
                            "boolean" => "bit",
                            "numeric" or "double precision" or "real" or "money" => "float",
                            "date" => "date",
                            "time without time zone" => "time",
                            _ when dt.StartsWith("timestamp") => "datetime",
                            _ => "nvarchar"
                        };
                        r.Columns.Add(new Column { Name = rd.GetName(c), Kind = kind });
                    }
                    if (written != null)
                    {
                        System.Collections.ObjectModel.ReadOnlyCollection<Npgsql.Schema.NpgsqlDbColumn> schema = null;
                        for (int c = 0; c < rd.FieldCount; c++)
                            if (!written.ContainsKey(r.Columns[c].Name)) { schema ??= rd.GetColumnSchema(); r.Columns[c].Table = schema[c].TableOID.ToString(); }
                    }
                    while (rd.Read())
                    {
                        var row = new object[rd.FieldCount];
                        for (int c = 0; c < row.Length; c++)
                        {
                            if (rd.IsDBNull(c)) { row[c] = null; continue; }
                            string kind = r.Columns[c].Kind;
                            if (kind == "nvarchar") row[c] = rd.GetValue(c) is object o && o is string s ? s : Convert.ToString(rd.GetValue(c), CultureInfo.InvariantCulture);
                            else if (kind == "date") row[c] = rd.GetFieldValue<DateTime>(c);
                            else if (kind == "datetime") { var d = rd.GetFieldValue<DateTime>(c); row[c] = d.Kind == DateTimeKind.Utc ? d.ToLocalTime() : d; }
                            else row[c] = rd.GetValue(c);
                        }
                        r.Rows.Add(row);
                    }
                }
                r.Count = rd.RecordsAffected;
            }
            if (r.Columns != null && written != null)
                foreach (var c in r.Columns)
                {
                    if (c.Table != null && c.Table != "0")
                        using (var cmd = new NpgsqlCommand("SELECT relname FROM pg_class WHERE oid = " + c.Table, con, tx))
                            c.Table = cmd.ExecuteScalar() as string;
                    c.Name = NameOf(c.Name, written, c.Table);
                }
            if (sp) tx.Release("tsql_stmt");
            return r;
        }
        catch (PostgresException e)
        {
            if (sp) tx.Rollback("tsql_stmt");
            throw new TsqlError(Number(e), Message(e));
        }
        catch (Exception e) when (!(e is TsqlError))
        {
            Console.Error.WriteLine(e);
            try { if (sp) tx.Rollback("tsql_stmt"); } catch { }
            throw new TsqlError(50000, e.Message);
        }
    }

    // SQL Server's wording for the errors a caller may show
    string Message(PostgresException e)
    {
        var m = System.Text.RegularExpressions.Regex.Match(e.MessageText, "\"([^\"]*)\"");
        string name = m.Success ? m.Groups[1].Value : "";
        lock (initLock) if (names.TryGetValue(name, out var written)) name = written;
        // SQL Server words its syntax errors as "Incorrect syntax near '...'"; here the PostgreSQL
        // text follows instead.
        return e.SqlState switch
        {
            "42P01" => "Invalid object name '" + name + "'.",
            "42703" => "Invalid column name '" + name + "'.",
            "42P07" => "There is already an object named '" + name + "' in the database.",
            "42601" => "Incorrect syntax: " + e.MessageText + ".",
            _ => e.MessageText
        };
    }

    /// <summary>
    /// A PostgreSQL state without a match, such as a check violation or division by zero, gives
    /// 50000 rather than the number SQL Server would raise.
    /// </summary>
    static int Number(PostgresException e) => e.SqlState switch
    {
        "42P01" => 208,   // invalid object name
        "42703" => 207,   // invalid column name
        "42601" => 102,   // syntax
        "23505" => 2627,  // unique key
        "23503" => 547,   // foreign key
        "23502" => 515,   // null
        "42P07" => 2714,  // already exists
        "42701" => 2705,  // column already exists
        "22007" or "22008" => 241,
        "22P02" => 245,
        _ => 50000
    };

    // ---------- script mode ----------

    public static int ExecFiles(string catalog, IEnumerable<string> files)
    {
        int errors = 0;
        using (var e = new Engine(catalog, true))
        {
            foreach (var f in files)
            {
                var text = File.ReadAllText(f);
                // Only a line holding GO alone splits batches; sqlcmd also takes GO with a repeat
                // count, which is not a separator here and stays inside the batch.
                var batches = System.Text.RegularExpressions.Regex.Split(text, @"^\s*GO\s*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                int n = 0;
                foreach (var b in batches)
                {
                    n++;
                    if (b.Trim() == "") continue;
                    try { e.ExecuteBatch(b, null); }
                    catch (TsqlError x) { errors++; Console.Error.WriteLine(f + ", batch " + n + ": " + x.Message); }
                }
            }
        }
        return errors == 0 ? 0 : 1;
    }
}
