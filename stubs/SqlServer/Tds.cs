// Stand-in for SQL Server's network side: the TDS 7.4 protocol as System.Data.SqlClient speaks it (Mono's
// SqlClient is the managed one): PRELOGIN without encryption, LOGIN7, SQL batches, RPC sp_executesql with
// typed parameters, transaction manager requests, result sets (COLMETADATA/ROW/DONE) and ERROR tokens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>Little-endian writer for a TDS message body.</summary>
    class TdsOut
    {
        readonly MemoryStream ms = new MemoryStream();
        public void U8(int v) { ms.WriteByte((byte)v); }
        public void U16(int v) { U8(v); U8(v >> 8); }
        public void U16BE(int v) { U8(v >> 8); U8(v); }
        public void I32(int v) { U16(v); U16(v >> 16); }
        public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void BVarChar(string s) { s = s ?? ""; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s = s ?? ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public int Length { get { return (int)ms.Length; } }
        public byte[] ToArray() { return ms.ToArray(); }
    }

    /// <summary>Little-endian reader over a received TDS message.</summary>
    class TdsIn
    {
        readonly byte[] b;
        public int Pos;
        public TdsIn(byte[] data) { b = data; }
        public bool More { get { return Pos < b.Length; } }
        public int Remaining { get { return b.Length - Pos; } }
        public byte U8() { return b[Pos++]; }
        public ushort U16() { int v = b[Pos] | (b[Pos + 1] << 8); Pos += 2; return (ushort)v; }
        public int I32() { int v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
        public uint U32() { uint v = BitConverter.ToUInt32(b, Pos); Pos += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, Pos, r, 0, n); Pos += n; return r; }
        public string Ucs2(int chars) { string s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() { return Ucs2(U8()); }
    }

    class Session
    {
        const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF, Error = 0xAA, EnvChange = 0xE3, LoginAck = 0xAD, ReturnStatus = 0x79;
        const int DoneMore = 0x01, DoneError = 0x02, DoneInXact = 0x04, DoneCount = 0x10, DoneAttn = 0x20;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
        static int nextSpid = 51;

        readonly NetworkStream net;
        readonly string dbFile;
        readonly int spid;
        Store store;
        int packetSize = 4096;
        long transactionId;
        string database = "master";

        public Session(TcpClient client, string dbFile)
        {
            net = client.GetStream();
            this.dbFile = dbFile;
            spid = System.Threading.Interlocked.Increment(ref nextSpid);
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte status;
                    byte type;
                    byte[] msg = ReadMessage(out type, out status);
                    if (msg == null) break;
                    // Only the open transaction is rolled back, while SQL Server's connection
                    // reset also restores session settings and drops temporary tables.
                    if ((status & 0x08) != 0 && store != null) store.Rollback();   // RESETCONNECTION of a pooled connection
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: Login(msg); break;
                        case 0x01: Batch(new TdsIn(msg)); break;
                        case 0x03: Rpc(new TdsIn(msg)); break;
                        case 0x0E: TransactionRequest(new TdsIn(msg)); break;
                        // Attention gets only its DONE acknowledgement, because each request has
                        // run to its end before the next message is read. SQL Server cancels the
                        // running request.
                        case 0x06: var o = new TdsOut(); DoneToken(o, Done, DoneAttn, 0, 0); Send(o); break;
                        default: throw new IOException("unsupported TDS packet type " + type);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("session " + spid + ": " + e); }
            finally
            {
                if (store != null) store.Dispose();
                net.Dispose();
            }
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            var body = new MemoryStream();
            type = 0; status = 0;
            bool first = true;
            while (true)
            {
                var head = new byte[8];
                if (!ReadFull(head, 8)) return null;
                if (first) { type = head[0]; status = head[1]; first = false; }
                int len = (head[2] << 8) | head[3];
                var data = new byte[len - 8];
                if (!ReadFull(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((head[1] & 0x01) != 0) return body.ToArray();
            }
        }

        bool ReadFull(byte[] buf, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = net.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void Send(TdsOut o, byte type = 0x04)
        {
            byte[] data = o.ToArray();
            int max = packetSize - 8, off = 0, id = 1;
            do
            {
                int n = Math.Min(max, data.Length - off);
                var pkt = new byte[n + 8];
                pkt[0] = type;
                pkt[1] = (byte)(off + n >= data.Length ? 0x01 : 0x00);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                pkt[4] = (byte)(spid >> 8); pkt[5] = (byte)spid;
                pkt[6] = (byte)id++;
                Array.Copy(data, off, pkt, 8, n);
                net.Write(pkt, 0, pkt.Length);
                off += n;
            } while (off < data.Length);
            net.Flush();
        }

        // ---- PRELOGIN / LOGIN7 ----

        void PreLogin()
        {
            // options: VERSION, ENCRYPTION (2 = not supported: nothing is encrypted), INSTOPT, THREADID, MARS
            var opts = new List<(byte token, byte[] data)>
            {
                (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, new byte[0]),
                (4, new byte[] { 0 }),
            };
            // Encryption is never offered, so a client that demands it cannot connect, while SQL
            // Server can encrypt the login and the session.
            var o = new TdsOut();
            int offset = opts.Count * 5 + 1;
            foreach (var op in opts) { o.U8(op.token); o.U16BE(offset); o.U16BE(op.data.Length); offset += op.data.Length; }
            o.U8(0xFF);
            foreach (var op in opts) o.Bytes(op.data);
            Send(o);
        }

        void Login(byte[] msg)
        {
            var r = new TdsIn(msg);
            r.Pos = 8;
            int requested = r.I32();
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            // offset/length pairs after the 36-byte fixed part: HostName, UserName, Password, AppName,
            // ServerName, Extension, CltIntName, Language, Database
            r.Pos = 36 + 8 * 4;
            int dbOff = r.U16(), dbLen = r.U16();
            if (dbLen > 0) { r.Pos = dbOff; database = r.Ucs2(dbLen); }
            store = new Store(dbFile);

            var o = new TdsOut();
            EnvChangeString(o, 1, database, "master");
            EnvChangeString(o, 2, "us_english", "");
            o.U8(EnvChange); o.U16(1 + 1 + Collation.Length + 1); o.U8(7); o.U8(Collation.Length); o.Bytes(Collation); o.U8(0);
            EnvChangeString(o, 4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            string prog = "Microsoft SQL Server";
            o.U8(LoginAck);
            o.U16(1 + 4 + 1 + prog.Length * 2 + 4);
            o.U8(1);                                         // SQL_TSQL
            o.U8(0x74); o.U8(0x00); o.U8(0x00); o.U8(0x04);  // TDS 7.4
            o.BVarChar(prog);
            o.U8(15); o.U8(0); o.U8(0x07); o.U8(0xD0);       // server version 15.0.2000
            DoneToken(o, Done, 0, 0, 0);
            Send(o);
        }

        static void EnvChangeString(TdsOut o, int type, string nv, string ov)
        {
            o.U8(EnvChange);
            o.U16(1 + 1 + nv.Length * 2 + 1 + ov.Length * 2);
            o.U8(type);
            o.BVarChar(nv);
            o.BVarChar(ov);
        }

        // ---- requests ----

        static void SkipAllHeaders(TdsIn r)
        {
            int total = r.I32();
            r.Pos += total - 4;
        }

        void Batch(TdsIn r)
        {
            SkipAllHeaders(r);
            string text = r.Ucs2(r.Remaining / 2);
            var o = new TdsOut();
            Execute(o, text, new Dictionary<string, object>(), false);
            Send(o);
        }

        void Rpc(TdsIn r)
        {
            SkipAllHeaders(r);
            int nameLen = r.U16();
            // Only sp_executesql, by name or by procedure id 10, is run. Any other procedure gets
            // error 2812, where SQL Server would execute it.
            string proc = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Ucs2(nameLen);
            r.U16();   // option flags
            var o = new TdsOut();
            if (!string.Equals(proc, "sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                ErrorToken(o, 2812, "Could not find stored procedure '" + proc + "'.");
                DoneToken(o, DoneProc, DoneError, 0, 0);
                Send(o);
                return;
            }
            string stmt = null;
            var ps = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var missing = new List<string>();
            int index = 0;
            while (r.More)
            {
                string name = r.BVarChar();
                byte flags = r.U8();
                object value = ReadValue(r);
                // The second parameter, the declaration string, is skipped, so the passed
                // parameters are never checked against the declared names and types as SQL Server
                // does.
                if (index == 0) stmt = value as string;
                else if (index > 1)
                {
                    if ((flags & 0x02) != 0) missing.Add(name);   // sent as "default": no value supplied
                    ps[name] = value;
                }
                index++;
            }
            if (missing.Count > 0)
            {
                ErrorToken(o, 8178, "The parameterized query '" + Trunc(stmt) + "' expects the parameter '" + missing[0] + "', which was not supplied.");
                DoneToken(o, DoneProc, DoneError, 0, 0);
            }
            else
            {
                bool ok = Execute(o, stmt ?? "", ps, true);
                if (ok) { o.U8(ReturnStatus); o.I32(0); }
                DoneToken(o, DoneProc, ok ? 0 : DoneError, 0, 0);
            }
            Send(o);
        }

        static string Trunc(string s) { s = s ?? ""; return s.Length > 200 ? s.Substring(0, 200) : s; }

        /// <summary>Runs each statement of the text; writes the results. False after an error.</summary>
        bool Execute(TdsOut o, string text, Dictionary<string, object> ps, bool inProc)
        {
            byte done = inProc ? DoneInProc : Done;
            List<string> stmts;
            try { stmts = TSql.TranslateBatch(text); }
            catch (Exception e) { ErrorToken(o, 102, "Incorrect syntax: " + e.Message); DoneToken(o, done, DoneError, 0, 0); return false; }
            if (stmts.Count == 0) { if (!inProc) DoneToken(o, Done, 0, 0, 0); return true; }
            for (int i = 0; i < stmts.Count; i++)
            {
                bool last = i == stmts.Count - 1;
                int xact = store.InTransaction ? DoneInXact : 0;
                try
                {
                    // SET statements do nothing here, so options such as NOCOUNT or XACT_ABORT do
                    // not change the replies or error handling as they would in SQL Server.
                    Result res = stmts[i].StartsWith("SET ", StringComparison.OrdinalIgnoreCase) ? new Result() : store.Run(stmts[i], ps);
                    if (res.Columns != null) WriteResult(o, res);
                    int status = (last && !inProc ? 0 : DoneMore) | (res.Count >= 0 ? DoneCount : 0) | xact;
                    DoneToken(o, done, status, res.CurCmd, res.Count < 0 ? 0 : res.Count);
                }
                catch (Exception e)
                {
                    int number = e is SqlError se ? se.Number : 50000;
                    if (!(e is SqlError)) Console.Error.WriteLine("statement failed: " + e);
                    ErrorToken(o, number, e.Message);
                    DoneToken(o, done, DoneError | (inProc ? DoneMore : 0) | xact, 0, 0);
                    // The first failing statement ends the batch, while SQL Server goes on with
                    // the next statement after many errors of this class.
                    return false;
                }
            }
            return true;
        }

        void TransactionRequest(TdsIn r)
        {
            SkipAllHeaders(r);
            int request = r.U16();
            var o = new TdsOut();
            try
            {
                // Only begin, commit and rollback are served. The isolation level and transaction
                // name these requests carry are never read, so a rollback always undoes the whole
                // transaction, unlike SQL Server with savepoints.
                switch (request)
                {
                    case 5:   // TM_BEGIN_XACT
                        store.Begin();
                        transactionId++;
                        TranEnv(o, 8, true);
                        break;
                    case 7:   // TM_COMMIT_XACT
                        store.Commit();
                        TranEnv(o, 9, false);
                        break;
                    case 8:   // TM_ROLLBACK_XACT
                        store.Rollback();
                        TranEnv(o, 10, false);
                        break;
                    default:
                        ErrorToken(o, 50000, "transaction request " + request + " is not supported");
                        DoneToken(o, Done, DoneError, 0, 0);
                        Send(o);
                        return;
                }
                DoneToken(o, Done, 0, 0, 0);
            }
            catch (Exception e)
            {
                ErrorToken(o, 50000, e.Message);
                DoneToken(o, Done, DoneError, 0, 0);
            }
            Send(o);
        }

        void TranEnv(TdsOut o, int type, bool begin)
        {
            o.U8(EnvChange);
            o.U16(1 + 1 + 8 + 1);
            o.U8(type);
            if (begin) { o.U8(8); o.I64(transactionId); o.U8(0); }
            else { o.U8(0); o.U8(8); o.I64(transactionId); }
        }

        // ---- RPC parameter values (TYPE_INFO + value) ----

        static object ReadValue(TdsIn r)
        {
            byte type = r.U8();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:   // INTN BITN FLTN MONEYN DATETIMN
                    {
                        r.U8();
                        int len = r.U8();
                        if (len == 0) return null;
                        var b = r.Bytes(len);
                        switch (type)
                        {
                            case 0x26: return len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b, 0) : len == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                            case 0x68: return b[0] != 0;
                            case 0x6D: return len == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                            case 0x6E: return len == 4 ? BitConverter.ToInt32(b, 0) / 10000m : (((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
                            default:
                                if (len == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10.0 / 3.0));
                        }
                    }
                case 0x30: return r.U8();
                case 0x32: return r.U8() != 0;
                case 0x34: return (short)r.U16();
                case 0x38: return r.I32();
                case 0x7F: return r.I64();
                case 0x3E: return BitConverter.ToDouble(r.Bytes(8), 0);
                case 0x3B: return BitConverter.ToSingle(r.Bytes(4), 0);
                case 0x6A: case 0x6C:   // DECIMALN NUMERICN
                    {
                        r.U8(); r.U8();
                        int scale = r.U8();
                        int len = r.U8();
                        if (len == 0) return null;
                        int sign = r.U8();
                        var mag = new BigInteger(r.Bytes(len - 1).Concat(new byte[] { 0 }).ToArray());
                        decimal d = (decimal)mag;
                        for (int i = 0; i < scale; i++) d /= 10m;
                        return sign == 1 ? d : -d;
                    }
                case 0x24:   // GUID
                    {
                        r.U8();
                        int len = r.U8();
                        return len == 0 ? null : (object)new Guid(r.Bytes(16));
                    }
                case 0x28:   // DATEN
                    {
                        int len = r.U8();
                        return len == 0 ? null : (object)DateFromDays(r.Bytes(3));
                    }
                case 0x29: case 0x2A: case 0x2B:   // TIMEN DATETIME2N DATETIMEOFFSETN
                    {
                        int scale = r.U8();
                        int len = r.U8();
                        if (len == 0) return null;
                        int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        var tb = r.Bytes(tlen).Concat(new byte[8 - tlen]).ToArray();
                        long units = BitConverter.ToInt64(tb, 0);
                        for (int i = scale; i < 7; i++) units *= 10;
                        var time = new TimeSpan(units);
                        if (type == 0x29) return time;
                        DateTime date = DateFromDays(r.Bytes(3));
                        if (type == 0x2B) r.U16();
                        return date + time;
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:   // (N)VARCHAR (N)CHAR VARBINARY BINARY
                    {
                        int max = r.U16();
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text) r.Bytes(5);
                        byte[] data;
                        if (max == 0xFFFF) data = ReadPlp(r);
                        else
                        {
                            int len = r.U16();
                            data = len == 0xFFFF ? null : r.Bytes(len);
                        }
                        if (data == null) return null;
                        if (!text) return data;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.UTF8.GetString(data);
                    }
                case 0x63: case 0x23: case 0x22:   // NTEXT TEXT IMAGE
                    {
                        r.I32();
                        if (type != 0x22) r.Bytes(5);
                        int len = r.I32();
                        if (len == -1) return null;
                        var data = r.Bytes(len);
                        return type == 0x63 ? Encoding.Unicode.GetString(data) : type == 0x23 ? Encoding.UTF8.GetString(data) : (object)data;
                    }
                default:
                    throw new SqlError(8009, "parameter type 0x" + type.ToString("X2") + " is not supported");
            }
        }

        static DateTime DateFromDays(byte[] b) { return new DateTime(1, 1, 1).AddDays(b[0] | (b[1] << 8) | (b[2] << 16)); }

        static byte[] ReadPlp(TdsIn r)
        {
            ulong total = (ulong)r.I64();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = r.I32();
                if (chunk == 0) break;
                var b = r.Bytes(chunk);
                ms.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }

        // ---- result tokens ----

        static void WriteResult(TdsOut o, Result res)
        {
            o.U8(ColMetadata);
            o.U16(res.Columns.Count);
            foreach (var c in res.Columns)
            {
                o.I32(0);      // user type
                // Every column is declared nullable whatever the table says, unlike SQL Server.
                o.U16(0x01);   // nullable
                switch (c.Type)
                {
                    case ColType.Int: o.U8(0x26); o.U8(4); break;
                    case ColType.BigInt: o.U8(0x26); o.U8(8); break;
                    case ColType.Bit: o.U8(0x68); o.U8(1); break;
                    case ColType.Float: o.U8(0x6D); o.U8(8); break;
                    case ColType.DateTime: o.U8(0x6F); o.U8(8); break;
                    case ColType.Decimal: o.U8(0x6A); o.U8(DecimalLength(c.Precision)); o.U8(c.Precision); o.U8(c.Scale); break;
                    case ColType.VarBinary: o.U8(0xA5); o.U16(c.Max ? 0xFFFF : 8000); break;
                    default: o.U8(0xE7); o.U16(c.Max ? 0xFFFF : 8000); o.Bytes(Collation); break;
                }
                string name = c.Name ?? "";
                o.BVarChar(name.Length > 128 ? name.Substring(0, 128) : name);
            }
            foreach (var row in res.Rows)
            {
                o.U8(Row);
                for (int i = 0; i < res.Columns.Count; i++) WriteValue(o, res.Columns[i], row[i]);
            }
        }

        static int DecimalLength(int precision) { return precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17; }

        static void WriteValue(TdsOut o, Column c, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (c.Type)
            {
                case ColType.Int: if (isNull) o.U8(0); else { o.U8(4); o.I32((int)v); } break;
                case ColType.BigInt: if (isNull) o.U8(0); else { o.U8(8); o.I64((long)v); } break;
                case ColType.Bit: if (isNull) o.U8(0); else { o.U8(1); o.U8((bool)v ? 1 : 0); } break;
                case ColType.Float: if (isNull) o.U8(0); else { o.U8(8); o.Bytes(BitConverter.GetBytes((double)v)); } break;
                case ColType.DateTime:
                    if (isNull) { o.U8(0); break; }
                    var dt = (DateTime)v;
                    o.U8(8);
                    o.I32((dt.Date - new DateTime(1900, 1, 1)).Days);
                    o.I32((int)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case ColType.Decimal:
                    {
                        if (isNull) { o.U8(0); break; }
                        decimal d = (decimal)v;
                        decimal scaled = Math.Abs(d);
                        for (int i = 0; i < c.Scale; i++) scaled *= 10m;
                        var mag = new BigInteger(decimal.Truncate(scaled)).ToByteArray();
                        int len = DecimalLength(c.Precision);
                        var bytes = new byte[len - 1];
                        Array.Copy(mag, bytes, Math.Min(mag.Length, bytes.Length));
                        o.U8(len);
                        o.U8(d < 0 ? 0 : 1);
                        o.Bytes(bytes);
                        break;
                    }
                default:
                    {
                        byte[] data = isNull ? null : v is byte[] b ? b : Encoding.Unicode.GetBytes((string)v);
                        if (c.Max)
                        {
                            if (data == null) { o.I64(-1); break; }
                            o.I64(data.Length);
                            if (data.Length > 0) { o.I32(data.Length); o.Bytes(data); }
                            o.I32(0);
                        }
                        else if (data == null) o.U16(0xFFFF);
                        else { o.U16(data.Length); o.Bytes(data); }
                        break;
                    }
            }
        }

        static void DoneToken(TdsOut o, byte token, int status, int curCmd, long count)
        {
            o.U8(token);
            o.U16(status);
            o.U16(curCmd);
            o.I64(count);
        }

        static void ErrorToken(TdsOut o, int number, string message)
        {
            message = message ?? "";
            if (message.Length > 2000) message = message.Substring(0, 2000);
            string server = "SqlServerStandIn";
            o.U8(Error);
            o.U16(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
            o.I32(number);
            o.U8(1);    // state
            o.U8(16);   // class: raises SqlException
            o.UsVarChar(message);
            o.BVarChar(server);
            o.BVarChar("");
            o.I32(1);   // line
        }
    }
}
