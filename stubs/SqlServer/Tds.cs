// Stand-in for Microsoft SQL Server: the TDS 7.4 side (PRELOGIN, LOGIN7, SQL batch, RPC, transaction manager)
// that System.Data.SqlClient under Mono speaks. The statements themselves run on PostgreSQL (Engine.cs).
using System.Net.Sockets;
using System.Text;

class Column
{
    public string Name;
    public string Kind; // int, bigint, smallint, bit, float, datetime, date, time, nvarchar
    public string Table; // the PostgreSQL table a column comes from, when the statement does not name it
}

class Result
{
    public List<Column> Columns; // null for a row count only
    public List<object[]> Rows = new List<object[]>();
    public long Count;
}

class TsqlError : Exception
{
    public int Number;
    public byte Class;
    public TsqlError(int number, string message, byte cls = 16) : base(message) { Number = number; Class = cls; }
}

class TdsConnection
{
    readonly NetworkStream stream;
    int packetSize = 4096;
    Engine engine;

    public TdsConnection(TcpClient client) { stream = client.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = ReadMessage();
                if (type == 0) break;
                switch (type)
                {
                    case 0x12: SendPreLogin(); break;
                    case 0x10: if (!Login(data)) return; break;
                    case 0x01: Batch(data); break;
                    case 0x03: Rpc(data); break;
                    case 0x0E: TransactionManager(data); break;
                    // An attention (cancel) message, or any other type not listed, ends the
                    // connection here, where SQL Server answers an attention with a DONE that
                    // carries the attention flag.
                    default: throw new Exception("packet type " + type);
                }
            }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine("connection: " + e); }
        finally { engine?.Dispose(); stream.Dispose(); }
    }

    (byte, byte[]) ReadMessage()
    {
        var ms = new MemoryStream();
        byte type = 0;
        var head = new byte[8];
        while (true)
        {
            if (!ReadFull(head, 8)) return (0, null);
            type = head[0];
            int len = (head[2] << 8) | head[3];
            var body = new byte[len - 8];
            if (!ReadFull(body, body.Length)) return (0, null);
            ms.Write(body, 0, body.Length);
            if ((head[1] & 1) != 0) break;
        }
        return (type, ms.ToArray());
    }

    bool ReadFull(byte[] buf, int n)
    {
        int off = 0;
        while (off < n)
        {
            int r = stream.Read(buf, off, n - off);
            if (r <= 0) return false;
            off += r;
        }
        return true;
    }

    void Send(Tok tok) { Send(0x04, tok.ToArray()); }

    void Send(byte type, byte[] payload)
    {
        int max = packetSize - 8, off = 0, id = 1;
        do
        {
            int n = Math.Min(max, payload.Length - off);
            var head = new byte[8];
            head[0] = type;
            head[1] = (byte)(off + n >= payload.Length ? 1 : 0);
            head[2] = (byte)((n + 8) >> 8); head[3] = (byte)(n + 8);
            head[6] = (byte)id++;
            stream.Write(head, 0, 8);
            stream.Write(payload, off, n);
            off += n;
        } while (off < payload.Length);
        stream.Flush();
    }

    void SendPreLogin()
    {
        // VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS
        var opts = new (byte, byte[])[] {
            (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }),
            (3, new byte[0]), (4, new byte[] { 0 }) };
        var ms = new MemoryStream();
        int off = opts.Length * 5 + 1;
        foreach (var (t, d) in opts)
        {
            ms.WriteByte(t); ms.WriteByte((byte)(off >> 8)); ms.WriteByte((byte)off);
            ms.WriteByte((byte)(d.Length >> 8)); ms.WriteByte((byte)d.Length);
            off += d.Length;
        }
        ms.WriteByte(0xFF);
        foreach (var (t, d) in opts) ms.Write(d, 0, d.Length);
        Send(0x04, ms.ToArray());
    }

    static string LoginString(byte[] d, int at)
    {
        int off = BitConverter.ToUInt16(d, at), len = BitConverter.ToUInt16(d, at + 2);
        return Encoding.Unicode.GetString(d, off, len * 2);
    }

    /// <summary>
    /// Neither the user name nor the password is checked here, unlike SQL Server; a login fails
    /// only when the Engine constructor throws a TsqlError for the requested database.
    /// </summary>
    bool Login(byte[] d)
    {
        int size = BitConverter.ToInt32(d, 8);
        string user = LoginString(d, 40), database = LoginString(d, 68);
        var w = new Tok();
        if (database == "") database = "master";
        try
        {
            engine = new Engine(database);
        }
        catch (TsqlError e)
        {
            w.Error(e.Number, e.Message, e.Class);
            w.Error(18456, "Login failed for user '" + user + "'.", 14);
            w.Done(0x0002, 0, 0xFD);
            Send(w);
            return false;
        }
        w.EnvChange(1, database, "master");
        w.EnvCollation();
        w.EnvChange(2, "us_english", "");
        if (size >= 512 && size <= 32767) packetSize = size;
        w.EnvChange(4, packetSize.ToString(), "4096");
        // LOGINACK
        var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.B(0xAD); w.U16(1 + 4 + 1 + prog.Length + 4); w.B(1);
        w.B(0x74); w.B(0); w.B(0); w.B(4);
        w.B((byte)(prog.Length / 2)); w.Bytes(prog);
        w.B(15); w.B(0); w.B(0x07); w.B(0xD0);
        w.Done(0, 0, 0xFD);
        Send(w);
        return true;
    }

    static int SkipAllHeaders(byte[] d) { return BitConverter.ToInt32(d, 0); }

    void Batch(byte[] d)
    {
        int p = SkipAllHeaders(d);
        string sql = Encoding.Unicode.GetString(d, p, d.Length - p);
        var w = new Tok();
        try
        {
            var results = engine.ExecuteBatch(sql, null);
            for (int i = 0; i < results.Count; i++) w.Result(results[i], i == results.Count - 1 ? 0 : 1, 0xFD);
            if (results.Count == 0) w.Done(0, 0, 0xFD);
        }
        catch (TsqlError e)
        {
            Console.Error.WriteLine("error " + e.Number + ": " + e.Message + " | " + sql);
            w.Error(e.Number, e.Message, e.Class);
            w.Done(0x0002, 0, 0xFD);
        }
        Send(w);
    }

    void Rpc(byte[] d)
    {
        int p = SkipAllHeaders(d);
        string proc;
        int nameLen = BitConverter.ToUInt16(d, p); p += 2;
        if (nameLen == 0xFFFF)
        {
            int id = BitConverter.ToUInt16(d, p); p += 2;
            // RPC procedure ids other than 10 do not run SQL Server's built-in procedures such as
            // sp_prepare; they become a plain procedure name that ExecuteProcedure looks up.
            proc = id == 10 ? "sp_executesql" : "proc" + id;
        }
        else { proc = Encoding.Unicode.GetString(d, p, nameLen * 2); p += nameLen * 2; }
        p += 2; // option flags
        var names = new List<string>();
        var values = new List<object>();
        while (p < d.Length && d[p] != 0xFF && d[p] != 0x80)
        {
            int nl = d[p++];
            names.Add(Encoding.Unicode.GetString(d, p, nl * 2)); p += nl * 2;
            // Status flags are skipped, so output parameters are read as inputs and no RETURNVALUE
            // token is sent back, unlike SQL Server.
            p++; // status flags
            values.Add(ReadParam(d, ref p));
        }
        var w = new Tok();
        try
        {
            List<Result> results;
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string stmt = (string)values[0];
                var prms = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                // The parameter declaration string in the second value is ignored, so values keep
                // the types they were sent with rather than the declared ones.
                for (int i = 2; i < values.Count; i++) prms[names[i]] = values[i];
                results = engine.ExecuteBatch(stmt, prms);
            }
            else
            {
                var prms = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < values.Count; i++) prms[names[i]] = values[i];
                results = engine.ExecuteProcedure(proc, prms);
            }
            foreach (var r in results) w.Result(r, 1, 0xFF);
            // The RETURNSTATUS token always carries 0, even where a SQL Server procedure would
            // return another value.
            w.B(0x79); w.I32(0);
            w.Done(0, 0, 0xFE);
        }
        catch (TsqlError e)
        {
            Console.Error.WriteLine("error " + e.Number + ": " + e.Message + " | " + proc + " " + (values.Count > 0 ? values[0] : ""));
            w.Error(e.Number, e.Message, e.Class);
            w.Done(0x0002, 0, 0xFE);
        }
        Send(w);
    }

    // the parameter types the programs send: nvarchar, int, bigint, datetime
    static object ReadParam(byte[] d, ref int p)
    {
        byte t = d[p++];
        switch (t)
        {
            case 0xE7:
                {
                    p += 2 + 5; // max length, collation
                    int len = BitConverter.ToUInt16(d, p); p += 2;
                    if (len == 0xFFFF) return null;
                    var s = Encoding.Unicode.GetString(d, p, len); p += len;
                    return s;
                }
            case 0x26: case 0x6F:
                {
                    p++; // max length
                    int len = d[p++];
                    if (len == 0) return null;
                    object v;
                    if (t == 0x26) v = len == 4 ? BitConverter.ToInt32(d, p) : (object)BitConverter.ToInt64(d, p);
                    else v = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, p)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, p + 4) * 10 / 3.0));
                    p += len; return v;
                }
            // Types such as varchar, bit, float, decimal or binary are refused with error 8016,
            // where SQL Server accepts them.
            default: throw new TsqlError(8016, "Unsupported parameter type 0x" + t.ToString("X2"));
        }
    }

    void TransactionManager(byte[] d)
    {
        int p = SkipAllHeaders(d);
        int req = BitConverter.ToUInt16(d, p);
        var w = new Tok();
        try
        {
            // Only begin (5), commit (7) and rollback (8) act here. Other requests, such as
            // savepoints, get a plain DONE with nothing done, and the isolation level and
            // transaction name sent with a begin are ignored.
            if (req == 5)
            {
                long id = engine.Begin();
                w.B(0xE3); w.U16(3 + 8); w.B(8); w.B(8); w.I64(id); w.B(0);
            }
            else if (req == 7 || req == 8)
            {
                long id = engine.TransactionId;
                if (req == 7) engine.Commit(); else engine.Rollback();
                w.B(0xE3); w.U16(3 + 8); w.B((byte)(req == 7 ? 9 : 10)); w.B(0); w.B(8); w.I64(id);
            }
            w.Done(0, 0, 0xFD);
        }
        catch (TsqlError e)
        {
            w.Error(e.Number, e.Message, e.Class);
            w.Done(0x0002, 0, 0xFD);
        }
        Send(w);
    }
}

class Tok
{
    readonly MemoryStream ms = new MemoryStream();
    public byte[] ToArray() => ms.ToArray();
    public void B(byte b) => ms.WriteByte(b);
    public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
    public void U16(int v) { B((byte)v); B((byte)(v >> 8)); }
    public void I32(int v) => Bytes(BitConverter.GetBytes(v));
    public void I64(long v) => Bytes(BitConverter.GetBytes(v));
    public void BVarchar(string s) { B((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarchar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public void EnvChange(byte type, string nv, string ov)
    {
        B(0xE3); U16(1 + 1 + nv.Length * 2 + 1 + ov.Length * 2); B(type); BVarchar(nv); BVarchar(ov);
    }

    public void EnvCollation() { B(0xE3); U16(1 + 1 + 5 + 1); B(7); B(5); Bytes(collation); B(0); }

    public void Done(int status, long count, byte token)
    {
        B(token); U16(status); U16(0xC1); I64(count);
    }

    public void Error(int number, string msg, byte cls)
    {
        // The server name is fixed, the procedure name is empty and the line number is 1 in every
        // error, where SQL Server reports the real ones.
        string server = "BIOMETRIC";
        B(0xAA); U16(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4);
        I32(number); B(1); B(cls); UsVarchar(msg); BVarchar(server); BVarchar(""); I32(1);
    }

    public void Result(Result r, int more, byte doneToken)
    {
        if (r.Columns == null) { Done((r.Count >= 0 ? 0x10 : 0) | more, Math.Max(r.Count, 0), doneToken); return; }
        var plp = new bool[r.Columns.Count];
        for (int c = 0; c < plp.Length; c++)
            if (r.Columns[c].Kind == "nvarchar")
                foreach (var row in r.Rows) if (row[c] is string s && s.Length > 4000) plp[c] = true;
        B(0x81); U16(r.Columns.Count);
        for (int c = 0; c < r.Columns.Count; c++)
        {
            var col = r.Columns[c];
            I32(0); U16(0x0009); // nullable, updatable-unknown
            switch (col.Kind)
            {
                case "int": B(0x26); B(4); break;
                case "bigint": B(0x26); B(8); break;
                case "smallint": B(0x26); B(2); break;
                case "bit": B(0x68); B(1); break;
                case "float": B(0x6D); B(8); break;
                case "datetime": B(0x6F); B(8); break;
                case "date": B(0x28); break;
                case "time": B(0x29); B(7); break;
                default: B(0xE7); U16(plp[c] ? 0xFFFF : 8000); Bytes(collation); break;
            }
            BVarchar(col.Name);
        }
        foreach (var row in r.Rows)
        {
            B(0xD1);
            for (int c = 0; c < r.Columns.Count; c++)
            {
                object v = row[c];
                string kind = r.Columns[c].Kind;
                if (v == null || v is DBNull)
                {
                    if (kind == "nvarchar") { if (plp[c]) I64(-1); else U16(0xFFFF); }
                    else B(0);
                    continue;
                }
                switch (kind)
                {
                    case "int": B(4); I32(Convert.ToInt32(v)); break;
                    case "bigint": B(8); I64(Convert.ToInt64(v)); break;
                    case "smallint": B(2); U16(Convert.ToInt16(v)); break;
                    case "bit": B(1); B((byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
                    case "float": B(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                    case "datetime":
                        {
                            var dt = (DateTime)v;
                            var basis = new DateTime(1900, 1, 1);
                            int days = (int)(dt.Date - basis).TotalDays;
                            uint ticks = (uint)Math.Round((dt - dt.Date).TotalMilliseconds * 0.3);
                            B(8); I32(days); Bytes(BitConverter.GetBytes(ticks));
                            break;
                        }
                    case "date":
                        {
                            int days = (int)(((DateTime)v).Date - new DateTime(1, 1, 1)).TotalDays;
                            B(3); B((byte)days); B((byte)(days >> 8)); B((byte)(days >> 16));
                            break;
                        }
                    case "time":
                        {
                            long ticks = ((TimeSpan)v).Ticks;
                            B(5); for (int i = 0; i < 5; i++) B((byte)(ticks >> (8 * i)));
                            break;
                        }
                    default:
                        {
                            var bytes = Encoding.Unicode.GetBytes(Convert.ToString(v));
                            if (plp[c]) { I64(bytes.Length); if (bytes.Length > 0) { I32(bytes.Length); Bytes(bytes); } I32(0); }
                            else { U16(bytes.Length); Bytes(bytes); }
                            break;
                        }
                }
            }
        }
        Done(0x10 | more, r.Rows.Count, doneToken);
    }
}
