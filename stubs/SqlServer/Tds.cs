// Stand-in for SQL Server: speaks TDS 7.4 over TCP to SqlClient and hands each call to MariaDB.
// This file: reading and writing TDS bytes, and the TDS data types (TYPE_INFO and values) both ways.
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace FentaTix.Stubs.SqlServer
{
    // Builds the bytes of a TDS message (little-endian, as TDS wants outside the packet header).
    class TdsWriter
    {
        readonly MemoryStream ms = new MemoryStream();

        public long Length { get { return ms.Length; } }
        public void Truncate(long length) { ms.SetLength(length); }
        public byte[] ToArray() { return ms.ToArray(); }

        public void Byte(int b) { ms.WriteByte((byte)b); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }

        // B_VARCHAR: length in characters as one byte, then UCS-2.
        public void BVarChar(string s)
        {
            Byte(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        // US_VARCHAR: length in characters as two bytes, then UCS-2.
        public void UsVarChar(string s)
        {
            UShort(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }
    }

    // Reads the payload of one TDS message.
    class TdsReader
    {
        readonly byte[] buf;
        int pos;

        public TdsReader(byte[] data) { buf = data; }

        public bool End { get { return pos >= buf.Length; } }
        public int Peek() { return buf[pos]; }
        public int Pos { get { return pos; } set { pos = value; } }

        public byte Byte() { return buf[pos++]; }
        public byte[] Bytes(int n)
        {
            byte[] b = new byte[n];
            Array.Copy(buf, pos, b, 0, n);
            pos += n;
            return b;
        }
        public int UShort() { int v = BitConverter.ToUInt16(buf, pos); pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(buf, pos); pos += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(buf, pos); pos += 8; return v; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(buf, pos, n * 2); pos += n * 2; return s; }
        public string BVarChar() { return Chars(Byte()); }

        // ALL_HEADERS (TDS 7.2+): skip them; the transaction descriptor in them is not needed.
        public void SkipAllHeaders()
        {
            int total = BitConverter.ToInt32(buf, pos);
            pos += total;
        }

        // A PLP value (nvarchar(max)): total length, then chunks up to a zero chunk.
        public byte[] Plp()
        {
            long total = Long();
            if (total == -1) return null;
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                int n = Int();
                if (n == 0) break;
                ms.Write(buf, pos, n);
                pos += n;
            }
            return ms.ToArray();
        }
    }

    // A TDS data type as it appears in TYPE_INFO: the nullable forms SqlClient sends for the
    // program's values, and that MariaDB's columns are sent back as.
    class TdsType
    {
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DecimalN = 0x6A, NumericN = 0x6C,
            DateTimeN = 0x6F, NVarChar = 0xE7;

        public byte Code;
        public int Len;     // length byte, or max length (0xFFFF = PLP) of nvarchar
        public byte Prec, Scale;

        public TdsType(byte code, int len) { Code = code; Len = len; }

        bool Plp { get { return Code == NVarChar && Len == 0xFFFF; } }

        /// <summary>
        /// Every nvarchar column is described with this one fixed collation, whereas SQL Server
        /// sends each column's own collation.
        /// </summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General, CI_AS
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        public static TdsType Read(TdsReader r)
        {
            byte code = r.Byte();
            TdsType t;
            switch (code)
            {
                case IntN: case BitN: case FltN: case DateTimeN:
                    t = new TdsType(code, r.Byte()); break;
                case DecimalN: case NumericN:
                    t = new TdsType(code, r.Byte());
                    t.Prec = r.Byte();
                    t.Scale = r.Byte();
                    break;
                case NVarChar:
                    t = new TdsType(code, r.UShort());
                    r.Bytes(5);
                    break;
                default:
                    // Only the seven type codes above are read; other types SqlClient can send,
                    // such as varchar, datetime2 or uniqueidentifier, are refused here, while SQL
                    // Server accepts them.
                    throw new NotSupportedException("TDS type 0x" + code.ToString("X2") + " is not supported by the stand-in");
            }
            return t;
        }

        public object ReadValue(TdsReader r)
        {
            byte[] b;
            if (Plp) b = r.Plp();
            else if (Code == NVarChar) { int n = r.UShort(); b = n == 0xFFFF ? null : r.Bytes(n); }
            else { int n = r.Byte(); b = n == 0 ? null : r.Bytes(n); }
            if (b == null) return null;
            switch (Code)
            {
                case NVarChar: return Encoding.Unicode.GetString(b);
                case IntN: return b.Length == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                case BitN: return b[0] != 0;
                case FltN: return b.Length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case DateTimeN:
                    return Base1900.AddDays(BitConverter.ToInt32(b, 0))
                        .AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                default:
                    {
                        byte[] mag = new byte[b.Length - 1];
                        Array.Copy(b, 1, mag, 0, mag.Length);
                        decimal d = (decimal)new BigInteger(mag, true, false);
                        for (int i = 0; i < Scale; i++) d /= 10;
                        return b[0] == 1 ? d : -d;
                    }
            }
        }

        public void WriteInfo(TdsWriter w)
        {
            w.Byte(Code);
            switch (Code)
            {
                case DecimalN: case NumericN: w.Byte(Len); w.Byte(Prec); w.Byte(Scale); break;
                case NVarChar: w.UShort(Len); w.Bytes(Collation); break;
                default: w.Byte(Len); break;
            }
        }

        public void WriteValue(TdsWriter w, object v)
        {
            if (v is DBNull) v = null;
            if (Code == NVarChar)
            {
                byte[] b = v == null ? null : Encoding.Unicode.GetBytes(AsText(v));
                if (Plp)
                {
                    if (b == null) { w.Long(-1); return; }
                    w.Long(b.Length);
                    if (b.Length > 0) { w.Int(b.Length); w.Bytes(b); }
                    w.Int(0);
                    return;
                }
                if (b == null) { w.UShort(0xFFFF); return; }
                if (b.Length > Len) Array.Resize(ref b, Len - Len % 2);
                w.UShort(b.Length);
                w.Bytes(b);
                return;
            }
            if (v == null) { w.Byte(0); return; }
            switch (Code)
            {
                case IntN:
                    {
                        byte[] b = BitConverter.GetBytes(Convert.ToInt64(v, CultureInfo.InvariantCulture));
                        w.Byte(Len);
                        for (int i = 0; i < Len; i++) w.Byte(b[i]);
                        return;
                    }
                case BitN:
                    w.Byte(1);
                    w.Byte(Convert.ToBoolean(v, CultureInfo.InvariantCulture) ? 1 : 0);
                    return;
                case FltN:
                    {
                        double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                        w.Byte(Len);
                        if (Len == 4) w.Bytes(BitConverter.GetBytes((float)d)); else w.Bytes(BitConverter.GetBytes(d));
                        return;
                    }
                case DateTimeN:
                    {
                        DateTime d = Convert.ToDateTime(v, CultureInfo.InvariantCulture);
                        // Earlier values are raised to the lowest value datetime holds, whereas
                        // SQL Server rejects an out-of-range datetime with an error.
                        if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                        int days = (d.Date - Base1900).Days;
                        long t300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (t300 >= 300L * 86400) { days++; t300 = 0; }
                        w.Byte(8);
                        w.Int(days);
                        w.Int((int)t300);
                        return;
                    }
                default:
                    {
                        decimal d = Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                        int[] bits = decimal.GetBits(d);
                        int scale = (bits[3] >> 16) & 0xFF;
                        byte[] raw = new byte[12];
                        Buffer.BlockCopy(bits, 0, raw, 0, 12);
                        BigInteger m = new BigInteger(raw, true, false);
                        if (scale < Scale) m *= BigInteger.Pow(10, Scale - scale);
                        else if (scale > Scale) m /= BigInteger.Pow(10, scale - Scale);
                        byte[] mag = m.ToByteArray(true, false);
                        w.Byte(Len);
                        w.Byte(d < 0 ? 0 : 1);
                        for (int i = 0; i < Len - 1; i++) w.Byte(i < mag.Length ? mag[i] : 0);
                        return;
                    }
            }
        }

        public static string AsText(object v)
        {
            IFormattable f = v as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        // The TDS type a MariaDB result column is sent as.
        public static TdsType ForColumn(Type clr, int? size, int? scale)
        {
            if (clr == typeof(bool)) return new TdsType(BitN, 1);
            if (clr == typeof(int)) return new TdsType(IntN, 4);
            if (clr == typeof(long) || clr == typeof(ulong)) return new TdsType(IntN, 8);
            if (clr == typeof(double)) return new TdsType(FltN, 8);
            if (clr == typeof(DateTime)) return new TdsType(DateTimeN, 8);
            if (clr == typeof(decimal))
            {
                // Every decimal column is described as precision 38 in 17 bytes, whatever its real
                // precision, while SQL Server reports the declared precision.
                TdsType t = new TdsType(DecimalN, 17);
                t.Prec = 38;
                t.Scale = (byte)Math.Min(38, Math.Max(0, scale ?? 0));
                return t;
            }
            // Any other CLR type, such as short or float, falls through to nvarchar and is sent as
            // text, whereas SQL Server would send smallint or real.
            int n = size ?? 0;
            return new TdsType(NVarChar, n > 0 && n <= 4000 ? n * 2 : 0xFFFF);
        }
    }
}
