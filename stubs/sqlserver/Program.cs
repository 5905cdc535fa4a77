// 替身 (stand-in) for Microsoft SQL Server: a minimal TDS 7.4 server for the unchanged
// System.Data.SqlClient of Mono. Every statement is translated (only the T-SQL this project uses)
// and run by SQLite; one SQLite file per database: <data folder>/<Initial Catalog>.db.
// Usage: dotnet sqlserver.dll <data folder> [127.0.0.1:1433]
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
Directory.CreateDirectory(args[0]);
var listener = new TcpListener(IPEndPoint.Parse(args.Length > 1 ? args[1] : "127.0.0.1:1433"));
listener.Start();
Console.WriteLine("sqlserver stand-in listening on " + listener.LocalEndpoint + ", data in " + Path.GetFullPath(args[0]));
while (true)
{
    var client = listener.AcceptTcpClient();
    client.NoDelay = true;   // 包头和包体分两次写, 不等 Nagle
    new Thread(() => new Session(client, args[0]).Run()) { IsBackground = true }.Start();
}

class Session(TcpClient client, string dataDir)
{
    static readonly Encoding Gbk = Encoding.GetEncoding(936);   // collation Chinese_PRC => VarChar/Text values are GBK
    static readonly byte[] Collation = [0x04, 0x08, 0xD0, 0x00, 0x00];
    static long tranIds;
    readonly Stream net = client.GetStream();
    SqliteConnection db;

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, d) = Read();
                var w = new BinaryWriter(new MemoryStream());
                switch (type)
                {
                    case 0x12: Prelogin(w); break;
                    case 0x10: Login(w, d); break;
                    case 0x01: Execute(w, Encoding.Unicode.GetString(d, BitConverter.ToInt32(d, 0), d.Length - BitConverter.ToInt32(d, 0)), [], false); break;
                    case 0x03: Rpc(w, d); break;
                    case 0x0E: Transaction(w, d); break;
                    case 0x06: Done(w, 0xFD, 0x20, 0, 0); break;   // attention: acknowledge
                    default: return;
                }
                Send(((MemoryStream)w.BaseStream).ToArray());
            }
        }
        catch (Exception e) { if (e is not (EndOfStreamException or IOException)) Console.Error.WriteLine(e); }
        finally { db?.Dispose(); client.Close(); }
    }

    // ---- packets: 8-byte header, message ends at the packet with status bit 0x01 ----
    (byte, byte[]) Read()
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        while (true)
        {
            net.ReadExactly(h);
            var b = new byte[(h[2] << 8 | h[3]) - 8];
            net.ReadExactly(b);
            ms.Write(b);
            if ((h[1] & 1) != 0) return (h[0], ms.ToArray());
        }
    }

    void Send(byte[] msg)
    {
        int pos = 0, id = 1;
        do
        {
            int n = Math.Min(4088, msg.Length - pos);
            net.Write([4, (byte)(pos + n == msg.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0]);
            net.Write(msg, pos, n);
            pos += n;
        } while (pos < msg.Length);
    }

    // ---- login ----
    static void Prelogin(BinaryWriter w) => w.Write(new byte[] {
        0, 0, 26, 0, 6,  1, 0, 32, 0, 1,  2, 0, 33, 0, 1,  3, 0, 34, 0, 0,  4, 0, 34, 0, 1,  0xFF,
        15, 0, 0x07, 0xD0, 0, 0,   // VERSION
        2,                         // ENCRYPTION: not supported
        0, 0 });                   // INSTOPT, MARS

    void Login(BinaryWriter w, byte[] d)
    {
        string name = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        if (name == "") name = "master";
        db = new SqliteConnection("Data Source=" + Path.Combine(dataDir, name + ".db") + ";Pooling=False");
        db.Open();
        EnvChange(w, 1, BVar(name), BVar("master"));
        var prog = BVar("Microsoft SQL Server");
        w.Write((byte)0xAD); w.Write((ushort)(9 + prog.Length));
        w.Write(new byte[] { 1, 0x74, 0, 0, 4 }); w.Write(prog); w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        EnvChange(w, 4, BVar("4096"), BVar("4096"));
        EnvChange(w, 7, [5, .. Collation], [0]);
        Done(w, 0xFD, 0, 0, 0);
    }

    // ---- transaction manager request: 5 begin, 7 commit, 8 rollback ----
    void Transaction(BinaryWriter w, byte[] d)
    {
        int req = BitConverter.ToUInt16(d, BitConverter.ToInt32(d, 0));
        var id = BitConverter.GetBytes(Interlocked.Increment(ref tranIds));
        try
        {
            if (req == 5) { Sql("BEGIN IMMEDIATE"); EnvChange(w, 8, [8, .. id], [0]); }
            else if (req == 7) { Sql("COMMIT"); EnvChange(w, 9, [0], [8, .. id]); }
            else { try { Sql("ROLLBACK"); } catch (SqliteException) { } EnvChange(w, 10, [0], [8, .. id]); }
            Done(w, 0xFD, 0, 0, 0);
        }
        catch (Exception e) { Error(w, e.Message); Done(w, 0xFD, 2, 0, 0); }
    }

    void Sql(string s) { using var c = db.CreateCommand(); c.CommandText = s; c.ExecuteNonQuery(); }

    // ---- RPC: sp_executesql @stmt, @params, values ----
    void Rpc(BinaryWriter w, byte[] d)
    {
        int p = BitConverter.ToInt32(d, 0);
        int nameLen = BitConverter.ToUInt16(d, p);
        p += 2 + (nameLen == 0xFFFF ? 2 : nameLen * 2) + 2;   // proc id or name, option flags
        var ps = new List<(string, object)>();
        string stmt = null;
        for (int i = 0; p < d.Length; i++)
        {
            string name = Encoding.Unicode.GetString(d, p + 1, d[p] * 2);
            p += 1 + d[p] * 2 + 1;                            // name, status flags
            byte t = d[p++];
            object v = DBNull.Value;
            switch (t)
            {
                case 0x26: case 0x68: case 0x6F: case 0x6D:       // INTN, BITN, DATETIMN, FLTN
                    int l = d[p + 1]; p += 2;
                    if (l > 0) v = t switch
                    {
                        0x68 => d[p] != 0 ? 1L : 0L,
                        0x6F => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, p)).AddMilliseconds(BitConverter.ToUInt32(d, p + 4) * 10 / 3.0).ToString("yyyy-MM-dd HH:mm:ss"),
                        0x6D => l == 8 ? BitConverter.ToDouble(d, p) : BitConverter.ToSingle(d, p),
                        _ => l == 8 ? BitConverter.ToInt64(d, p) : l == 4 ? BitConverter.ToInt32(d, p) : l == 2 ? BitConverter.ToInt16(d, p) : d[p],
                    };
                    p += l;
                    break;
                case 0xA7: case 0xE7:                             // VARCHAR (GBK), NVARCHAR; max length 0xFFFF = PLP
                    var enc = t == 0xA7 ? Gbk : Encoding.Unicode;
                    bool plp = BitConverter.ToUInt16(d, p) == 0xFFFF;
                    p += 7;
                    if (!plp)
                    {
                        int n = BitConverter.ToUInt16(d, p); p += 2;
                        if (n != 0xFFFF) { v = enc.GetString(d, p, n); p += n; }
                    }
                    else if (BitConverter.ToUInt64(d, p) == ulong.MaxValue) p += 8;
                    else
                    {
                        var ms = new MemoryStream();
                        for (p += 8; ; )
                        {
                            int n = BitConverter.ToInt32(d, p); p += 4;
                            if (n == 0) break;
                            ms.Write(d, p, n); p += n;
                        }
                        v = enc.GetString(ms.ToArray());
                    }
                    break;
                case 0x23:                                        // TEXT (GBK)
                    int len = BitConverter.ToInt32(d, p + 9); p += 13;
                    if (len >= 0) { v = Gbk.GetString(d, p, len); p += len; }
                    break;
                default: throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
            }
            if (i == 0) stmt = (string)v; else if (i > 1) ps.Add((name, v));
        }
        Execute(w, stmt, ps, true);
    }

    // ---- run a batch: one DONE(INPROC) per statement; errors => ERROR + DONE status 0x02 ----
    void Execute(BinaryWriter w, string batch, List<(string, object)> ps, bool rpc)
    {
        bool failed = false;
        try
        {
            var stmts = Translate(batch);
            for (int i = 0; i < stmts.Count; i++) Run(w, stmts[i], ps, rpc ? (byte)0xFF : (byte)0xFD, rpc || i < stmts.Count - 1);
            if (stmts.Count == 0 && !rpc) Done(w, 0xFD, 0, 0, 0);
        }
        catch (Exception e) { Error(w, e.Message); failed = true; if (!rpc) Done(w, 0xFD, 2, 0, 0); }
        if (rpc) { w.Write((byte)0x79); w.Write(0); Done(w, 0xFE, (ushort)(failed ? 2 : 0), 0xE0, 0); }
    }

    void Run(BinaryWriter w, string sql, List<(string, object)> ps, byte doneToken, bool more)
    {
        var backup = Regex.Match(sql, "^VACUUM INTO '(.*)'$");
        if (backup.Success) File.Delete(backup.Groups[1].Value.Replace("''", "'"));   // BACKUP to an existing file succeeds too
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (n, v) in ps) cmd.Parameters.AddWithValue(n, v);
        using var r = cmd.ExecuteReader();
        ushort status = (ushort)(more ? 1 : 0);
        if (r.FieldCount == 0)
        {
            string verb = Regex.Match(sql, @"^\w+").Value.ToLowerInvariant();
            ushort code = verb switch { "insert" => 0xC3, "update" => 0xC5, "delete" => 0xC4, _ => 0 };
            Done(w, doneToken, (ushort)(status | (code != 0 ? 0x10 : 0)), code, code != 0 ? r.RecordsAffected : 0);
            return;
        }
        // Column types: declared type of a table column, else the type of the first non-null value.
        int nc = r.FieldCount;
        var types = new string[nc];
        for (int i = 0; i < nc; i++) types[i] = r.GetDataTypeName(i).ToLowerInvariant();
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[nc];
            r.GetValues(row);
            rows.Add(row);
            for (int i = 0; i < nc; i++) if (types[i] == "blob" && row[i] is not DBNull) types[i] = r.GetDataTypeName(i).ToLowerInvariant();
        }
        var kinds = new char[nc];
        for (int i = 0; i < nc; i++)
        {
            string t = types[i];
            kinds[i] = t.Contains("int") ? 'I' : t == "bit" ? 'B' : t.Contains("date") || t.Contains("time") ? 'D'
                : t is "float" or "real" or "double" or "decimal" or "numeric" or "money" ? 'F' : 'S';
            foreach (var row in rows) row[i] = Value(row[i], kinds[i]);
            if (kinds[i] == 'I' && rows.Any(x => x[i] is long l && (l > int.MaxValue || l < int.MinValue))) kinds[i] = 'L';
        }
        // COLMETADATA
        w.Write((byte)0x81); w.Write((ushort)nc);
        for (int i = 0; i < nc; i++)
        {
            w.Write(0); w.Write((ushort)1);   // user type, flags: nullable
            switch (kinds[i])
            {
                case 'I': w.Write(new byte[] { 0x26, 4 }); break;
                case 'L': w.Write(new byte[] { 0x26, 8 }); break;
                case 'B': w.Write(new byte[] { 0x68, 1 }); break;
                case 'D': w.Write(new byte[] { 0x6F, 8 }); break;
                case 'F': w.Write(new byte[] { 0x6D, 8 }); break;
                default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;   // NVARCHAR(MAX), PLP
            }
            var name = r.GetName(i);
            w.Write(BVar(name.Length > 128 ? name[..128] : name));
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < nc; i++)
            {
                object v = row[i];
                if (kinds[i] == 'S')
                {
                    if (v == null) { w.Write(ulong.MaxValue); continue; }
                    var b = Encoding.Unicode.GetBytes((string)v);
                    w.Write((ulong)b.Length);
                    if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                    w.Write(0);
                }
                else if (v == null) w.Write((byte)0);
                else if (kinds[i] == 'I') { w.Write((byte)4); w.Write((int)(long)v); }
                else if (kinds[i] == 'L') { w.Write((byte)8); w.Write((long)v); }
                else if (kinds[i] == 'B') { w.Write((byte)1); w.Write((byte)((bool)v ? 1 : 0)); }
                else if (kinds[i] == 'F') { w.Write((byte)8); w.Write((double)v); }
                else
                {
                    var dt = (DateTime)v;
                    w.Write((byte)8);
                    w.Write((dt.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(dt.TimeOfDay.Ticks * 3 / 100000.0));   // 1/300 second
                }
            }
        }
        Done(w, doneToken, (ushort)(status | 0x10), 0xC1, rows.Count);
    }

    // SQLite value -> .NET value of the TDS column kind (null for NULL or what SQL Server could not convert)
    static object Value(object v, char k)
    {
        if (v is DBNull) return null;
        var s = v as string;
        return k switch
        {
            'I' => s == null ? Convert.ToInt64(v) : long.TryParse(s, out var l) ? l : s.Trim() == "" ? 0L : null,
            'B' => s == null ? Convert.ToDouble(v) != 0 : s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase),
            'D' => DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt) ? dt : null,
            'F' => s == null ? Convert.ToDouble(v) : double.TryParse(s, CultureInfo.InvariantCulture, out var f) ? f : null,
            _ => Convert.ToString(v, CultureInfo.InvariantCulture),
        };
    }

    // ---- T-SQL -> SQLite, only the forms this project uses (notes/schema.md section 3) ----
    static readonly Regex Literal = new("'(?:[^']|'')*'|--[^\r\n]*");
    static readonly Regex DateLiteral = new(@"^'(\d{4}[-/]\d{1,2}[-/]\d{1,2}|\d{1,2}/\d{1,2}/\d{4})(\s+\d{1,2}:\d{2}(:\d{2}(\.\d+)?)?(\s*[AP]M)?)?'$", RegexOptions.IgnoreCase);

    public static List<string> Translate(string batch)
    {
        // Work on a skeleton with string literals replaced by \x01n\x02 so that nothing inside them is touched
        // (and -- comments dropped).
        var lits = new List<string>();
        string sk = Literal.Replace(batch, m => { if (m.Value[0] == '-') return " "; lits.Add(m.Value); return "\x01" + (lits.Count - 1) + "\x02"; });
        var result = new List<string>();
        foreach (var part in sk.Split(';'))
        {
            string s = part.Trim(), limit = null;
            if (s == "") continue;
            if (Regex.IsMatch(s, @"\bin\s*\(\s*\)", RegexOptions.IgnoreCase)) throw new FormatException("Incorrect syntax near ')'.");   // SQLite accepts "in ()"
            s = Regex.Replace(s, @"^select\s+top\s+(\d+)\s*", m => { limit = m.Groups[1].Value; return "select "; }, RegexOptions.IgnoreCase);
            s = Sub(s, @"\bcharindex\s*\(\s*([^,()]+?)\s*,\s*([^,()]+?)\s*\)", "instr($2,$1)");
            s = Sub(s, @"\+(?=\s*\x01)|(?<=\x02\s*)\+", "||");                           // string + string
            s = Sub(s, @"\bgetdate\s*\(\s*\)", "datetime('now','localtime')");
            s = Sub(s, @"@@identity|\bscope_identity\s*\(\s*\)", "last_insert_rowid()");
            s = Sub(s, @"\[?\bint\]?\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+not\s+null)?\s+primary\s+key", "INTEGER PRIMARY KEY AUTOINCREMENT");
            s = Sub(s, @"\bfrom\s+sysobjects\s+where\s+xtype\s*=\s*\x01\d+\x02", "from sqlite_master where type='table' and name not like 'sqlite%'");
            s = Sub(s, @"^backup\s+database\s+(\[(?:[^\]]|\]\])*\]|\S+)\s+to\s+disk\s*=\s*", "VACUUM INTO ");
            if (limit != null) s += " LIMIT " + limit;
            result.Add(Regex.Replace(s, "\x01(\\d+)\x02", m => DateText(lits[int.Parse(m.Groups[1].Value)])));
        }
        return result;
    }

    static string Sub(string s, string pattern, string replacement) => Regex.Replace(s, pattern, replacement, RegexOptions.IgnoreCase);

    // Date literals ('2024-5-1', DateTime.Now.ToString()) become the stored form 'yyyy-MM-dd HH:mm:ss';
    // an impossible date ('2024-2-31') fails as it does on SQL Server.
    static string DateText(string lit)
    {
        if (!DateLiteral.IsMatch(lit)) return lit;
        if (!DateTime.TryParse(lit.Trim('\''), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
            throw new FormatException("Conversion failed when converting date and/or time from character string.");
        return "'" + d.ToString("yyyy-MM-dd HH:mm:ss") + "'";
    }

    // ---- tokens ----
    static byte[] BVar(string s) => [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];

    static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3); w.Write((ushort)(1 + newValue.Length + oldValue.Length));
        w.Write(type); w.Write(newValue); w.Write(oldValue);
    }

    static void Done(BinaryWriter w, byte token, ushort status, ushort cmd, long count)
    {
        w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
    }

    static void Error(BinaryWriter w, string msg)
    {
        var m = Encoding.Unicode.GetBytes(msg);
        var server = BVar("sqlserver");
        w.Write((byte)0xAA); w.Write((ushort)(4 + 1 + 1 + 2 + m.Length + server.Length + 1 + 4));
        w.Write(50000); w.Write((byte)1); w.Write((byte)16);
        w.Write((ushort)msg.Length); w.Write(m); w.Write(server); w.Write((byte)0); w.Write(1);
    }
}
