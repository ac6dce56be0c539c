// Stand-in for Microsoft SQL Server: writes the TDS tokens of a reply (little-endian).
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>Builds a TDS reply: ENVCHANGE, LOGINACK, COLMETADATA, ROW, DONE, ERROR, RETURNSTATUS tokens.</summary>
    public sealed class TokenWriter
    {
        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);
        readonly MemoryStream ms = new MemoryStream();

        public byte[] ToArray() => ms.ToArray();

        #region Fields

        public void B(byte v) => ms.WriteByte(v);
        public void U16(int v) { B((byte)v); B((byte)(v >> 8)); }
        public void I32(int v) => ms.Write(BitConverter.GetBytes(v));
        public void I64(long v) => ms.Write(BitConverter.GetBytes(v));
        public void Raw(byte[] v) => ms.Write(v);

        /// <summary>B_VARCHAR: a length in characters (one byte) and UTF-16 text.</summary>
        public void BVarChar(string s) { B((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        /// <summary>US_VARCHAR: a length in characters (two bytes) and UTF-16 text.</summary>
        public void UsVarChar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

        /// <summary>A token with a two-byte length before its body.</summary>
        public void Token(byte token, Action<TokenWriter> body)
        {
            var inner = new TokenWriter();
            body(inner);
            var bytes = inner.ToArray();
            B(token);
            U16(bytes.Length);
            Raw(bytes);
        }

        #endregion

        #region Tokens

        public void EnvChange(byte type, string newValue, string oldValue) =>
            Token(0xE3, t => { t.B(type); t.BVarChar(newValue); t.BVarChar(oldValue); });

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue) =>
            Token(0xE3, t => { t.B(type); t.B((byte)newValue.Length); t.Raw(newValue); t.B((byte)oldValue.Length); t.Raw(oldValue); });

        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            B(token);
            U16(status);
            U16(curCmd);
            I64(count);
        }

        public void ReturnStatus(int value) { B(0x79); I32(value); }

        /// <summary>An ERROR token of class 16, which the client raises as a SqlException.</summary>
        public void Error(SqlError e) => Token(0xAA, t =>
        {
            t.I32(e.Number);
            t.B(1);                                             // state
            t.B(16);                                            // class
            t.UsVarChar(e.Message);
            t.BVarChar("SEDB");                                 // server
            t.BVarChar("");                                     // procedure
            t.I32(1);                                           // line
        });

        public void ColMetadata(List<Column> columns, byte[] collation)
        {
            B(0x81);
            U16(columns.Count);
            foreach (var c in columns)
            {
                I32(0);                                         // user type
                // Every column is reported as nullable; SQL Server reports NOT NULL columns as not
                // nullable.
                U16(0x0009);                                    // nullable, updatable unknown
                switch (c.Type)
                {
                    case SqlType.Int: B(0x26); B((byte)c.Size); break;
                    case SqlType.Bit: B(0x68); B(1); break;
                    case SqlType.Decimal: B(0x6A); B(DecimalLength(c.Precision)); B(c.Precision); B(c.Scale); break;
                    case SqlType.Money: B(0x6E); B(8); break;
                    case SqlType.Float: B(0x6D); B((byte)c.Size); break;
                    case SqlType.NVarChar: B(0xE7); U16(c.Size < 0 ? 0xFFFF : c.Size * 2); Raw(collation); break;
                    case SqlType.DateTime: B(0x6F); B(8); break;
                    case SqlType.SmallDateTime: B(0x6F); B(4); break;
                    case SqlType.Date: B(0x28); break;
                    // datetime2 columns are always described with scale 7 and sent with a 5-byte
                    // time part; SQL Server uses the column's declared scale, which shortens the
                    // time part for scales below 5.
                    case SqlType.DateTime2: B(0x2A); B(7); break;
                    case SqlType.Guid: B(0x24); B(16); break;
                    case SqlType.VarBinary: B(0xA5); U16(c.Size < 0 ? 0xFFFF : c.Size); break;
                }
                BVarChar(c.Name);
            }
        }

        /// <summary>A ROW token; NULL is the zero length of each nullable type (or the PLP / 0xFFFF null).</summary>
        public void Row(List<Column> columns, object[] values)
        {
            B(0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                var c = columns[i];
                object v = values[i];
                if (c.Type == SqlType.NVarChar || c.Type == SqlType.VarBinary)
                {
                    var bytes = v == null ? null : v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                    VarData(bytes, c.Size < 0);
                    continue;
                }
                if (v == null) { B(0); continue; }
                switch (c.Type)
                {
                    case SqlType.Int:
                        B((byte)c.Size);
                        Raw(BitConverter.GetBytes((long)v).AsSpan(0, c.Size).ToArray());
                        break;
                    case SqlType.Bit: B(1); B((bool)v ? (byte)1 : (byte)0); break;
                    case SqlType.Decimal: Decimal((decimal)v, c.Precision, c.Scale); break;
                    case SqlType.Money:
                        long m = (long)Math.Round((decimal)v * 10000m);
                        B(8); I32((int)(m >> 32)); I32((int)m);
                        break;
                    case SqlType.Float:
                        B((byte)c.Size);
                        Raw(c.Size == 4 ? BitConverter.GetBytes((float)(double)v) : BitConverter.GetBytes((double)v));
                        break;
                    case SqlType.Guid: B(16); Raw(((Guid)v).ToByteArray()); break;
                    default: Date(c.Type, (DateTime)v); break;
                }
            }
        }

        #endregion

        #region Values

        static byte DecimalLength(byte precision) => (byte)(precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17);

        void Decimal(decimal v, byte precision, byte scale)
        {
            int s = Math.Min((int)scale, 28);
            int[] bits = decimal.GetBits(Math.Round(v, s, MidpointRounding.AwayFromZero));
            var mantissa = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
            int e = (bits[3] >> 16) & 0xFF;
            mantissa *= BigInteger.Pow(10, scale - e);
            int length = DecimalLength(precision);
            var data = new byte[length - 1];
            mantissa.ToByteArray(true).AsSpan(0, Math.Min(length - 1, mantissa.GetByteCount(true))).CopyTo(data);
            B((byte)length);
            B(bits[3] < 0 ? (byte)0 : (byte)1);
            Raw(data);
        }

        void Date(SqlType type, DateTime d)
        {
            int days = (d.Date - Epoch1900).Days;
            switch (type)
            {
                case SqlType.DateTime:
                    long ticks = (long)Math.Round(d.TimeOfDay.Ticks / 10000.0 * 0.3);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    B(8); I32(days); I32((int)ticks);
                    break;
                case SqlType.SmallDateTime:
                    B(4); U16(days); U16((int)Math.Round(d.TimeOfDay.TotalMinutes));
                    break;
                case SqlType.Date:
                    B(3); Raw(BitConverter.GetBytes((d.Date - DateTime.MinValue).Days).AsSpan(0, 3).ToArray());
                    break;
                default:                                        // datetime2(7): 5 bytes of 100 ns, 3 bytes of days
                    B(8);
                    Raw(BitConverter.GetBytes(d.TimeOfDay.Ticks).AsSpan(0, 5).ToArray());
                    Raw(BitConverter.GetBytes((d.Date - DateTime.MinValue).Days).AsSpan(0, 3).ToArray());
                    break;
            }
        }

        /// <summary>Variable-length data: two-byte length (0xFFFF for NULL), or PLP for (max) columns.</summary>
        void VarData(byte[] bytes, bool plp)
        {
            if (!plp)
            {
                U16(bytes == null ? 0xFFFF : bytes.Length);
                if (bytes != null) Raw(bytes);
                return;
            }
            if (bytes == null) { I64(-1); return; }
            I64(bytes.Length);
            if (bytes.Length > 0) { I32(bytes.Length); Raw(bytes); }
            I32(0);
        }

        #endregion
    }
}
