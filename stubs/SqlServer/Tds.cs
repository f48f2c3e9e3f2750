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
            s = s ?? "";
            Byte(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        // US_VARCHAR: length in characters as two bytes, then UCS-2.
        public void UsVarChar(string s)
        {
            s = s ?? "";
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
        public string Rest() { return Chars((buf.Length - pos) / 2); }

        // ALL_HEADERS (TDS 7.2+): skip them; the transaction descriptor in them is not needed.
        public void SkipAllHeaders()
        {
            int total = BitConverter.ToInt32(buf, pos);
            pos += total;
        }

        // A PLP value (varchar(max) and the like): total length, then chunks up to a zero chunk.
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

    // A TDS data type as it appears in TYPE_INFO.
    class TdsType
    {
        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DecimalN = 0x6A, NumericN = 0x6C,
            MoneyN = 0x6E, DateTimeN = 0x6F, DateN = 0x28, TimeN = 0x29, DateTime2N = 0x2A,
            DateTimeOffsetN = 0x2B, Guid = 0x24, NVarChar = 0xE7, NChar = 0xEF, VarChar = 0xA7,
            Char = 0xAF, VarBinary = 0xA5, Binary = 0xAD, Text = 0x23, NText = 0x63, Image = 0x22,
            Xml = 0xF1;

        public byte Code;   // the type written back (fixed-length types are turned into their nullable forms)
        public byte Wire;   // the type as it was read
        public int Len;     // length byte, or max length (0xFFFF = PLP) of variable types
        public byte Prec, Scale;

        public TdsType(byte code, int len) { Code = code; Wire = code; Len = len; }

        public bool Plp { get { return Len == 0xFFFF && (Code == NVarChar || Code == NChar || Code == VarChar || Code == Char || Code == VarBinary || Code == Binary); } }

        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General, CI_AS
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        public static TdsType Read(TdsReader r)
        {
            byte wire = r.Byte();
            TdsType t;
            switch (wire)
            {
                case 0x30: t = new TdsType(IntN, 1); break;       // tinyint
                case 0x34: t = new TdsType(IntN, 2); break;       // smallint
                case 0x38: t = new TdsType(IntN, 4); break;       // int
                case 0x7F: t = new TdsType(IntN, 8); break;       // bigint
                case 0x32: t = new TdsType(BitN, 1); break;       // bit
                case 0x3B: t = new TdsType(FltN, 4); break;       // real
                case 0x3E: t = new TdsType(FltN, 8); break;       // float
                case 0x3A: t = new TdsType(DateTimeN, 4); break;  // smalldatetime
                case 0x3D: t = new TdsType(DateTimeN, 8); break;  // datetime
                case 0x7A: t = new TdsType(MoneyN, 4); break;     // smallmoney
                case 0x3C: t = new TdsType(MoneyN, 8); break;     // money
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid:
                    t = new TdsType(wire, r.Byte()); break;
                case DecimalN: case NumericN:
                    t = new TdsType(wire, r.Byte());
                    t.Prec = r.Byte();
                    t.Scale = r.Byte();
                    break;
                case DateN:
                    t = new TdsType(wire, 3); break;
                case TimeN: case DateTime2N: case DateTimeOffsetN:
                    t = new TdsType(wire, 0);
                    t.Scale = r.Byte();
                    break;
                case NVarChar: case NChar: case VarChar: case Char:
                    t = new TdsType(wire, r.UShort());
                    r.Bytes(5);
                    break;
                case VarBinary: case Binary:
                    t = new TdsType(wire, r.UShort()); break;
                case Text: case NText:
                    r.Int(); r.Bytes(5);
                    t = new TdsType(wire == Text ? VarChar : NVarChar, 0xFFFF); break;
                case Image:
                    r.Int();
                    t = new TdsType(VarBinary, 0xFFFF); break;
                case Xml:
                    if (r.Byte() != 0) { r.BVarChar(); r.BVarChar(); r.Chars(r.UShort()); }
                    t = new TdsType(NVarChar, 0xFFFF); break;
                default:
                    throw new NotSupportedException("TDS type 0x" + wire.ToString("X2") + " is not supported by the stand-in");
            }
            t.Wire = wire;
            return t;
        }

        public object ReadValue(TdsReader r)
        {
            byte[] b;
            switch (Wire)
            {
                case NVarChar: case NChar: case VarChar: case Char: case VarBinary: case Binary:
                    if (Len == 0xFFFF) b = r.Plp();
                    else { int n = r.UShort(); b = n == 0xFFFF ? null : r.Bytes(n); }
                    break;
                case Xml:
                    b = r.Plp();
                    break;
                case Text: case NText: case Image:
                    {
                        int n = r.Int();      // parameters carry a 4-byte length, -1 for NULL
                        b = n < 0 ? null : r.Bytes(n);
                        break;
                    }
                case 0x30: b = r.Bytes(1); break;
                case 0x32: b = r.Bytes(1); break;
                case 0x34: b = r.Bytes(2); break;
                case 0x38: case 0x3B: case 0x3A: case 0x7A: b = r.Bytes(4); break;
                case 0x7F: case 0x3E: case 0x3D: case 0x3C: b = r.Bytes(8); break;
                default:
                    {
                        int n = r.Byte();
                        if (n == 0) return null;
                        b = r.Bytes(n);
                        break;
                    }
            }
            if (b == null) return null;
            switch (Code)
            {
                case NVarChar: case NChar: return Encoding.Unicode.GetString(b);
                case VarChar: case Char: return Encoding.Latin1.GetString(b);
                case VarBinary: case Binary: return b;
                case IntN:
                    switch (b.Length)
                    {
                        case 1: return (int)b[0];
                        case 2: return (int)BitConverter.ToInt16(b, 0);
                        case 4: return BitConverter.ToInt32(b, 0);
                        default: return BitConverter.ToInt64(b, 0);
                    }
                case BitN: return b[0] != 0;
                case FltN: return b.Length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case MoneyN:
                    if (b.Length == 4) return BitConverter.ToInt32(b, 0) / 10000m;
                    return (((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
                case DateTimeN:
                    if (b.Length == 4) return Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return Base1900.AddDays(BitConverter.ToInt32(b, 0))
                        .AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                case DecimalN: case NumericN:
                    {
                        byte[] mag = new byte[b.Length - 1];
                        Array.Copy(b, 1, mag, 0, mag.Length);
                        decimal d = (decimal)new BigInteger(mag, true, false);
                        d /= Pow10(Scale);
                        return b[0] == 1 ? d : -d;
                    }
                case Guid: return new Guid(b);
                case DateN: return new DateTime(1, 1, 1).AddDays(Int24(b, 0));
                case TimeN: return new TimeSpan(TimeTicks(b, 0, b.Length));
                case DateTime2N:
                    return new DateTime(1, 1, 1).AddDays(Int24(b, b.Length - 3)).AddTicks(TimeTicks(b, 0, b.Length - 3));
                case DateTimeOffsetN:
                    {
                        int offset = BitConverter.ToInt16(b, b.Length - 2);
                        DateTime utc = new DateTime(1, 1, 1).AddDays(Int24(b, b.Length - 5)).AddTicks(TimeTicks(b, 0, b.Length - 5));
                        return utc.AddMinutes(offset);
                    }
            }
            throw new NotSupportedException("TDS type 0x" + Code.ToString("X2"));
        }

        public void WriteInfo(TdsWriter w)
        {
            w.Byte(Code);
            switch (Code)
            {
                case DecimalN: case NumericN: w.Byte(Len); w.Byte(Prec); w.Byte(Scale); break;
                case DateN: break;
                case TimeN: case DateTime2N: case DateTimeOffsetN: w.Byte(Scale); break;
                case NVarChar: case NChar: case VarChar: case Char: w.UShort(Len); w.Bytes(Collation); break;
                case VarBinary: case Binary: w.UShort(Len); break;
                default: w.Byte(Len); break;
            }
        }

        public void WriteValue(TdsWriter w, object v)
        {
            if (v is DBNull) v = null;
            switch (Code)
            {
                case NVarChar: case NChar: case VarChar: case Char: case VarBinary: case Binary:
                    {
                        byte[] b = null;
                        if (v != null)
                        {
                            if (Code == VarBinary || Code == Binary) b = v as byte[] ?? Encoding.UTF8.GetBytes(AsText(v));
                            else if (Code == VarChar || Code == Char) b = Encoding.Latin1.GetBytes(AsText(v));
                            else b = Encoding.Unicode.GetBytes(AsText(v));
                        }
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
            }
            if (v == null) { w.Byte(0); return; }
            switch (Code)
            {
                case IntN:
                    {
                        long x = v is bool ? ((bool)v ? 1 : 0) : Convert.ToInt64(v, CultureInfo.InvariantCulture);
                        byte[] b = BitConverter.GetBytes(x);
                        w.Byte(Len);
                        for (int i = 0; i < Len; i++) w.Byte(b[i]);
                        return;
                    }
                case BitN:
                    w.Byte(1);
                    w.Byte(ToBool(v) ? 1 : 0);
                    return;
                case FltN:
                    {
                        double d = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                        w.Byte(Len);
                        if (Len == 4) w.Bytes(BitConverter.GetBytes((float)d)); else w.Bytes(BitConverter.GetBytes(d));
                        return;
                    }
                case MoneyN:
                    {
                        long x = (long)Math.Round(Convert.ToDecimal(v, CultureInfo.InvariantCulture) * 10000m);
                        w.Byte(Len);
                        if (Len == 4) w.Int((int)x); else { w.Int((int)(x >> 32)); w.Int((int)x); }
                        return;
                    }
                case DateTimeN:
                    {
                        DateTime d = ToDateTime(v);
                        if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                        int days = (d.Date - Base1900).Days;
                        long t300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        if (t300 >= 300L * 86400) { days++; t300 = 0; }
                        w.Byte(Len);
                        if (Len == 4) { w.UShort(days); w.UShort((int)(t300 / 300 / 60)); }
                        else { w.Int(days); w.Int((int)t300); }
                        return;
                    }
                case DecimalN: case NumericN:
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
                case Guid:
                    w.Byte(16);
                    w.Bytes((v is Guid ? (Guid)v : System.Guid.Parse(AsText(v))).ToByteArray());
                    return;
                case DateN:
                    w.Byte(3);
                    WriteInt24(w, (ToDateTime(v).Date - DateTime.MinValue).Days);
                    return;
                case TimeN:
                    {
                        TimeSpan ts = v is TimeSpan ? (TimeSpan)v : ToDateTime(v).TimeOfDay;
                        w.Byte(TimeLen());
                        WriteTime(w, ts.Ticks);
                        return;
                    }
                case DateTime2N:
                    {
                        DateTime d = ToDateTime(v);
                        w.Byte(TimeLen() + 3);
                        WriteTime(w, d.TimeOfDay.Ticks);
                        WriteInt24(w, (d.Date - DateTime.MinValue).Days);
                        return;
                    }
                case DateTimeOffsetN:
                    {
                        DateTime d = ToDateTime(v);
                        w.Byte(TimeLen() + 5);
                        WriteTime(w, d.TimeOfDay.Ticks);
                        WriteInt24(w, (d.Date - DateTime.MinValue).Days);
                        w.UShort(0);
                        return;
                    }
            }
            throw new NotSupportedException("TDS type 0x" + Code.ToString("X2"));
        }

        int TimeLen() { return Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5; }

        void WriteTime(TdsWriter w, long ticks)
        {
            long units = ticks / (long)Math.Pow(10, 7 - Scale);
            for (int i = 0; i < TimeLen(); i++) w.Byte((int)(units >> (8 * i)));
        }

        long TimeTicks(byte[] b, int at, int n)
        {
            long units = 0;
            for (int i = n - 1; i >= 0; i--) units = (units << 8) | b[at + i];
            return units * (long)Math.Pow(10, 7 - Scale);
        }

        static int Int24(byte[] b, int at) { return b[at] | (b[at + 1] << 8) | (b[at + 2] << 16); }
        static void WriteInt24(TdsWriter w, int v) { w.Byte(v); w.Byte(v >> 8); w.Byte(v >> 16); }
        static decimal Pow10(int n) { decimal d = 1; for (int i = 0; i < n; i++) d *= 10; return d; }

        public static string AsText(object v)
        {
            if (v is string) return (string)v;
            if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
            if (v is bool) return (bool)v ? "1" : "0";
            if (v is DateTime)
            {
                DateTime d = (DateTime)v;
                return d.ToString(d.Ticks % TimeSpan.TicksPerSecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
            }
            IFormattable f = v as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        static bool ToBool(object v)
        {
            if (v is string || v is byte[])
            {
                string s = AsText(v).Trim();
                return !(s == "" || s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase));
            }
            return Convert.ToBoolean(v, CultureInfo.InvariantCulture);
        }

        static DateTime ToDateTime(object v)
        {
            if (v is DateTime) return (DateTime)v;
            if (v is DateTimeOffset) return ((DateTimeOffset)v).DateTime;
            return DateTime.Parse(AsText(v), CultureInfo.InvariantCulture);
        }

        // The TDS type a MariaDB result column is sent as.
        public static TdsType ForColumn(Type clr, int? size, int? scale)
        {
            if (clr == typeof(bool)) return new TdsType(BitN, 1);
            if (clr == typeof(byte)) return new TdsType(IntN, 1);
            if (clr == typeof(sbyte) || clr == typeof(short)) return new TdsType(IntN, 2);
            if (clr == typeof(ushort) || clr == typeof(int)) return new TdsType(IntN, 4);
            if (clr == typeof(uint) || clr == typeof(long) || clr == typeof(ulong)) return new TdsType(IntN, 8);
            if (clr == typeof(float)) return new TdsType(FltN, 4);
            if (clr == typeof(double)) return new TdsType(FltN, 8);
            if (clr == typeof(DateTime) || clr == typeof(DateTimeOffset))
            {
                if ((scale ?? 0) == 0) return new TdsType(DateTimeN, 8);
                TdsType t = new TdsType(DateTime2N, 0);   // DATETIME(n) with fractions of a second
                t.Scale = 7;
                return t;
            }
            if (clr == typeof(Guid)) return new TdsType(Guid, 16);
            if (clr == typeof(TimeSpan)) { TdsType t = new TdsType(TimeN, 0); t.Scale = 7; return t; }
            if (clr == typeof(byte[])) return new TdsType(VarBinary, 0xFFFF);
            if (clr == typeof(decimal))
            {
                TdsType t = new TdsType(DecimalN, 17);
                t.Prec = 38;
                t.Scale = (byte)Math.Min(38, Math.Max(0, scale ?? 0));
                return t;
            }
            int n = size ?? 0;
            return new TdsType(NVarChar, n > 0 && n <= 4000 ? n * 2 : 0xFFFF);
        }
    }
}
