// Stand-in for Microsoft SQL Server: one client connection speaking TDS 7.4, as Mono's managed SqlClient uses it.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves one TDS connection: PRELOGIN (no encryption), LOGIN7, SQL batches, sp_executesql RPC calls,
    /// transaction manager requests (SqlTransaction) and attention. Each request is answered in full before the
    /// next is read.
    /// </summary>
    public sealed class TdsSession
    {
        const byte Batch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
        const byte DoneToken = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        /// <summary>
        /// Server collation Chinese_PRC_CI_AS (LCID 0x0804, code page 936), so that varchar parameters carry Chinese
        /// text (Mono's SqlClient encodes them with I18N.CJK). Result text is always sent as nvarchar.
        /// </summary>
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        static int lastSpid = 50;

        readonly NetworkStream net;
        readonly Database db;
        readonly ushort spid = (ushort)Interlocked.Increment(ref lastSpid);
        int packetSize = 4096, loginPacketSize = 4096;
        long transactionId;

        public TdsSession(TcpClient client, string dbPath)
        {
            net = client.GetStream();
            db = new Database(dbPath);
        }

        public void Run()
        {
            using (db)
            {
                while (ReadMessage(out byte type, out byte status, out byte[] data))
                {
                    // Only NOCOUNT is reset; SQL Server's connection reset also rolls back an open
                    // transaction and restores the other session settings, so a transaction left
                    // open here stays open for the next user of the pooled connection.
                    if ((status & 0x18) != 0) db.NoCount = false;      // pooled connection reset
                    var w = new TokenWriter();
                    var r = new Reader(data);
                    switch (type)
                    {
                        case PreLogin: Send(PreLoginReply()); continue;
                        case Login7: Login(data, w); break;
                        case Batch:
                            r.SkipHeaders();
                            SqlBatch(r.Utf16(r.Left / 2), w);
                            break;
                        case Rpc: RpcCalls(r, w); break;
                        case TransactionManager: Transaction(r, w); break;
                        case Attention:
                            if (Program.Verbose) Console.WriteLine("[" + spid + "] attention");
                            // Attention is read only after the previous request was answered in
                            // full, so nothing is cancelled; SQL Server stops the running request.
                            w.Done(DoneToken, DoneAttn, 0, 0);
                            break;
                        default: throw new InvalidDataException("TDS packet type " + type + " is not supported");
                    }
                    Send(w.ToArray());
                    if (type == Login7) packetSize = loginPacketSize;
                }
            }
        }

        #region Login

        static byte[] PreLoginReply()
        {
            // VERSION 11.0, ENCRYPTION = ENCRYPT_NOT_SUP, INSTOPT, THREADID, MARS off.
            var options = new (byte id, byte[] data)[]
            {
                (0, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 })
            };
            var ms = new MemoryStream();
            int offset = options.Length * 5 + 1;
            foreach (var (id, d) in options)
            {
                ms.WriteByte(id);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte(0); ms.WriteByte((byte)d.Length);
                offset += d.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var (_, d) in options) ms.Write(d);
            return ms.ToArray();
        }

        void Login(byte[] d, TokenWriter w)
        {
            int requested = BitConverter.ToInt32(d, 8);
            loginPacketSize = requested >= 512 && requested <= 32767 ? requested : 4096;
            int ib = BitConverter.ToUInt16(d, 68), cch = BitConverter.ToUInt16(d, 70);
            // The database name is only echoed back, and any login, password and database name is
            // accepted; SQL Server checks the login and fails on an unknown database.
            string database = cch > 0 ? Encoding.Unicode.GetString(d, ib, cch * 2) : "SEDB";

            w.EnvChange(1, database, "master");
            w.EnvChange(7, Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.Token(0xAD, t =>
            {
                t.B(1);                                         // interface: SQL_TSQL
                t.Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });   // TDS 7.4
                t.BVarChar("Microsoft SQL Server");
                t.Raw(new byte[] { 11, 0, 0x0C, 0x38 });         // 11.0.3128
            });
            w.EnvChange(4, loginPacketSize.ToString(), "4096");
            w.Done(DoneToken, 0, 0, 0);
        }

        #endregion

        #region Requests

        void SqlBatch(string sql, TokenWriter w)
        {
            if (Program.Verbose) Console.WriteLine("[" + spid + "] batch: " + sql);
            var results = new List<Result>();
            SqlError error = Execute(sql, null, results);
            for (int i = 0; i < results.Count; i++)
                WriteResult(w, results[i], DoneToken, i < results.Count - 1 || error != null);
            if (results.Count == 0 && error == null) w.Done(DoneToken, 0, 0, 0);
            if (error != null)
            {
                w.Error(error);
                w.Done(DoneToken, DoneError, 0, 0);
            }
        }

        /// <summary>RPC requests: sp_executesql with its statement, parameter declarations and parameters.</summary>
        void RpcCalls(Reader r, TokenWriter w)
        {
            r.SkipHeaders();
            while (r.Left > 0)
            {
                ushort nameLength = r.U16();
                string proc = nameLength == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Utf16(nameLength);
                r.U16();                                        // option flags
                var values = new List<(string name, object value)>();
                while (r.Left > 0 && r.Peek() != 0xFF && r.Peek() != 0x80) values.Add(ReadParameter(r));
                if (r.Left > 0) r.B();                          // batch separator
                bool more = r.Left > 0;

                var results = new List<Result>();
                SqlError error = null;
                // Any stored procedure other than sp_executesql gets error 2812, even one that SQL
                // Server would run.
                if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
                    error = new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
                else
                {
                    var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    // The parameter declaration string in values[1] is never read, so parameters
                    // are not checked against their declared types as SQL Server does.
                    foreach (var (name, value) in values.Skip(2))
                        parameters[name.StartsWith("@") ? name : "@" + name] = value;
                    string sql = values[0].value as string ?? "";
                    if (Program.Verbose) Console.WriteLine("[" + spid + "] rpc: " + sql + "  " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
                    error = Execute(sql, parameters, results);
                }
                foreach (var result in results) WriteResult(w, result, DoneInProc, true);
                if (error != null)
                {
                    w.Error(error);
                    w.Done(DoneProc, (ushort)(DoneError | (more ? DoneMore : 0)), 0, 0);
                    continue;
                }
                w.ReturnStatus(0);
                w.Done(DoneProc, more ? DoneMore : (ushort)0, 0, 0);
            }
        }

        SqlError Execute(string sql, IDictionary<string, object> parameters, List<Result> results)
        {
            try
            {
                db.ExecuteBatch(sql, parameters, results);
                return null;
            }
            catch (Exception e)
            {
                // Exceptions other than SqlError all become number 50000 with the exception's type
                // name in the text, where SQL Server sends the number of the particular error.
                var error = e as SqlError ?? new SqlError(50000, e.GetType().Name + ": " + e.Message);
                Console.Error.WriteLine("[" + spid + "] error " + error.Number + ": " + error.Message + "\n    in: " + sql.Trim());
                return error;
            }
        }

        void WriteResult(TokenWriter w, Result result, byte doneToken, bool more)
        {
            if (result.Columns != null)
            {
                w.ColMetadata(result.Columns, Collation);
                foreach (var row in result.Rows) w.Row(result.Columns, row);
            }
            bool count = result.Count >= 0 && !db.NoCount;
            w.Done(doneToken, (ushort)((more ? DoneMore : 0) | (count ? DoneCount : 0)), result.CurCmd, count ? result.Count : 0);
        }

        /// <summary>Transaction manager requests of SqlTransaction: begin, commit, rollback, save.</summary>
        void Transaction(Reader r, TokenWriter w)
        {
            r.SkipHeaders();
            ushort request = r.U16();
            try
            {
                switch (request)
                {
                    case 5:                                     // TM_BEGIN_XACT
                        // The isolation level in the request is not read; BEGIN IMMEDIATE takes
                        // SQLite's write lock at once whatever level the client asked for, where
                        // SQL Server honours the level.
                        db.Exec("BEGIN IMMEDIATE");
                        w.EnvChange(8, BitConverter.GetBytes(++transactionId), new byte[0]);
                        break;
                    case 7:                                     // TM_COMMIT_XACT
                        db.Exec("COMMIT");
                        w.EnvChange(9, new byte[0], BitConverter.GetBytes(transactionId));
                        break;
                    case 8:                                     // TM_ROLLBACK_XACT [to a savepoint]
                        string name = r.Utf16(r.B());
                        if (name.Length > 0) { db.Exec("ROLLBACK TO \"" + name + "\""); break; }
                        // Rolling back with no open transaction succeeds quietly here, where SQL
                        // Server reports an error.
                        if (db.InTransaction) db.Exec("ROLLBACK");
                        w.EnvChange(10, new byte[0], BitConverter.GetBytes(transactionId));
                        break;
                    case 9:                                     // TM_SAVE_XACT
                        db.Exec("SAVEPOINT \"" + r.Utf16(r.B()) + "\"");
                        break;
                    default:
                        throw new SqlError(50000, "Transaction request " + request + " is not supported by the SQL Server stand-in.");
                }
                w.Done(DoneToken, 0, 0, 0);
            }
            catch (SqlError e)
            {
                w.Error(e);
                w.Done(DoneToken, DoneError, 0, 0);
            }
        }

        #endregion

        #region Parameters

        /// <summary>Reads one RPC parameter: name, status, TYPE_INFO and value, as a .NET value (null for NULL).</summary>
        static (string, object) ReadParameter(Reader r)
        {
            string name = r.Utf16(r.B());
            r.B();                                              // status flags
            byte type = r.B();
            int size = 0;
            byte scale = 0;
            byte[] collation = null;
            switch (type)
            {
                case 0x30: case 0x32: size = 1; break;          // tinyint, bit
                case 0x34: size = 2; break;                     // smallint
                case 0x38: case 0x3A: case 0x3B: case 0x7A: size = 4; break;
                case 0x7F: case 0x3C: case 0x3D: case 0x3E: size = 8; break;
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: r.B(); break;
                case 0x6A: case 0x6C: r.B(); r.B(); scale = r.B(); break;
                case 0x28: break;                               // date
                case 0x29: case 0x2A: case 0x2B: scale = r.B(); break;
                case 0xA5: case 0xAD: size = r.U16() == 0xFFFF ? -1 : -2; break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: size = r.U16() == 0xFFFF ? -1 : -2; collation = r.Take(5); break;
                case 0x22: r.I32(); size = -3; break;            // image
                case 0x23: case 0x63: r.I32(); collation = r.Take(5); size = -3; break;
                case 0xF1: r.B(); size = -1; break;             // xml
                // Any other type, for example a table-valued parameter, ends the connection with
                // an exception, where SQL Server accepts it.
                default: throw new InvalidDataException("Parameter type 0x" + type.ToString("X2") + " is not supported");
            }
            byte[] data;
            if (size > 0) data = r.Take(size);
            else if (size == -1) data = r.Plp();
            else if (size == -2) { int n = r.U16(); data = n == 0xFFFF ? null : r.Take(n); }
            else if (size == -3) { int n = r.I32(); data = n == -1 ? null : r.Take(n); }
            else { int n = r.B(); data = n == 0 ? null : r.Take(n); }
            return (name, data == null ? null : Decode(type, data, scale, collation));
        }

        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

        static object Decode(byte type, byte[] d, byte scale, byte[] collation)
        {
            var s = d.AsSpan();
            switch (type)
            {
                case 0x30: case 0x34: case 0x38: case 0x7F: case 0x26:
                    return d.Length == 1 ? d[0] : d.Length == 2 ? BinaryPrimitives.ReadInt16LittleEndian(s)
                        : d.Length == 4 ? BinaryPrimitives.ReadInt32LittleEndian(s) : (object)BinaryPrimitives.ReadInt64LittleEndian(s);
                case 0x32: case 0x68: return d[0] != 0;
                case 0x3B: case 0x3E: case 0x6D:
                    return d.Length == 4 ? BitConverter.ToSingle(d) : BitConverter.ToDouble(d);
                case 0x3C: case 0x7A: case 0x6E:
                    return (d.Length == 4 ? BitConverter.ToInt32(d) : ((long)BitConverter.ToInt32(d) << 32) | BitConverter.ToUInt32(d, 4)) / 10000m;
                case 0x3D: case 0x3A: case 0x6F:
                    return d.Length == 4
                        ? Epoch1900.AddDays(BitConverter.ToUInt16(d)).AddMinutes(BitConverter.ToUInt16(d, 2))
                        : Epoch1900.AddDays(BitConverter.ToInt32(d)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, 4) * 10 / 3.0));
                case 0x28: return DateTime.MinValue.AddDays(UInt(s));
                case 0x29: return new TimeSpan(UInt(s) * Pow10(7 - scale));
                case 0x2A: case 0x2B:
                    int timeLength = d.Length - (type == 0x2A ? 3 : 5);
                    var value = DateTime.MinValue.AddDays(UInt(s.Slice(timeLength, 3))).AddTicks(UInt(s.Slice(0, timeLength)) * Pow10(7 - scale));
                    return type == 0x2A ? value : value.AddMinutes(BitConverter.ToInt16(d, d.Length - 2));
                case 0x24: return new Guid(d);
                case 0x6A: case 0x6C:
                    var magnitude = new BigInteger(s.Slice(1), isUnsigned: true);
                    return (decimal)magnitude / (decimal)Math.Pow(10, scale) * (d[0] == 1 ? 1 : -1);
                case 0xE7: case 0xEF: case 0x63: case 0xF1: return Encoding.Unicode.GetString(d);
                case 0xA7: case 0xAF: case 0x23: return CodePage(collation).GetString(d);
                default: return d;
            }
        }

        static long UInt(ReadOnlySpan<byte> s)
        {
            long v = 0;
            for (int i = s.Length - 1; i >= 0; i--) v = (v << 8) | s[i];
            return v;
        }

        static long Pow10(int n) => (long)Math.Pow(10, n);

        /// <summary>The code page of a varchar parameter's collation (its LCID; sort IDs are the Latin-1 ones).</summary>
        static Encoding CodePage(byte[] c)
        {
            int lcid = c[0] | (c[1] << 8) | ((c[2] & 0x0F) << 16);
            // Only these LCIDs get their own code page; any other, and any collation with a sort
            // ID, decodes as 1252, where SQL Server uses the code page of the parameter's actual
            // collation.
            int cp = c[4] != 0 ? 1252 : lcid switch
            {
                0x0804 or 0x1004 => 936, 0x0404 or 0x0C04 or 0x1404 => 950, 0x0411 => 932, 0x0412 => 949, _ => 1252
            };
            return Encoding.GetEncoding(cp);
        }

        #endregion

        #region Packets

        bool ReadMessage(out byte type, out byte status, out byte[] data)
        {
            var ms = new MemoryStream();
            var header = new byte[8];
            type = status = 0;
            data = null;
            do
            {
                try { net.ReadExactly(header); }
                catch (EndOfStreamException) { return false; }
                type = header[0];
                status = (byte)(status | header[1]);
                var body = new byte[((header[2] << 8) | header[3]) - 8];
                net.ReadExactly(body);
                ms.Write(body);
            } while ((header[1] & 1) == 0);
            data = ms.ToArray();
            return true;
        }

        /// <summary>Sends a reply message, cut into packets of the negotiated size.</summary>
        void Send(byte[] payload)
        {
            int max = packetSize - 8, offset = 0;
            byte id = 1;
            var buffer = new MemoryStream();
            do
            {
                int n = Math.Min(max, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                buffer.Write(new byte[] { Reply, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), (byte)(spid >> 8), (byte)spid, id++, 0 });
                buffer.Write(payload, offset, n);
                offset += n;
            } while (offset < payload.Length);
            net.Write(buffer.ToArray());
            net.Flush();
        }

        #endregion
    }

    /// <summary>Reads the little-endian fields of a request.</summary>
    sealed class Reader
    {
        readonly byte[] d;
        int p;
        public Reader(byte[] data) { d = data; }
        public int Left => d.Length - p;
        public byte Peek() => d[p];
        public byte B() => d[p++];
        public ushort U16() { p += 2; return BitConverter.ToUInt16(d, p - 2); }
        public int I32() { p += 4; return BitConverter.ToInt32(d, p - 4); }
        public byte[] Take(int n) { p += n; return d.AsSpan(p - n, n).ToArray(); }
        public string Utf16(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

        /// <summary>Skips ALL_HEADERS (transaction descriptor etc.) at the start of a request.</summary>
        public void SkipHeaders()
        {
            int total = BitConverter.ToInt32(d, p);
            if (total >= 4 && total <= Left) p += total;
        }

        /// <summary>A PLP value (length, chunks, terminator), or null for PLP NULL.</summary>
        public byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(d, p);
            p += 8;
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n = I32(); n > 0; n = I32()) ms.Write(Take(n));
            return ms.ToArray();
        }
    }
}
