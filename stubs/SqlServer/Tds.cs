// Stand-in for SQL Server: the TDS 7.4 wire format as System.Data.SqlClient speaks it (packets,
// tokens, and the column and parameter types that the project's data uses).
using System.Numerics;
using System.Text;

namespace SqlServer;

static class Tds
{
    public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, BulkLoad = 7, TransactionManager = 14,
        Login7 = 16, PreLogin = 18;
    public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    public const int More = 0x01, Error = 0x02, Count = 0x10, Attn = 0x20;
    public const int SelectCmd = 0xC1, OtherCmd = 0xC3;
    public const int PacketSize = 4096;

    // The server collation is Chinese_PRC_CI_AS, so varchar values travel in code page 936.
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    public static readonly Encoding Ansi;

    static Tds()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Ansi = Encoding.GetEncoding(936);
    }

    // One message: the packets up to the one marked end of message. Null when the client has gone.
    public static Message Read(Stream s)
    {
        var data = new MemoryStream();
        var head = new byte[8];
        byte type, status;
        do
        {
            if (!Fill(s, head)) return null;
            type = head[0]; status = head[1];
            var body = new byte[(head[2] << 8 | head[3]) - 8];
            if (!Fill(s, body)) return null;
            data.Write(body);
        } while ((status & 1) == 0);
        return new Message { Type = type, Status = status, Data = data.ToArray() };
    }

    static bool Fill(Stream s, byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = s.Read(b, n, b.Length - n)) == 0) return false;
        return true;
    }
}

class Message
{
    public byte Type, Status;
    public byte[] Data;
}

class TdsReader
{
    readonly byte[] b;
    public int Pos;

    public TdsReader(byte[] data) { b = data; }
    public bool More => Pos < b.Length;
    public byte Peek => b[Pos];
    public byte U8() => b[Pos++];
    public ushort U16() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
    public int I32() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
    public long I64() { Pos += 8; return BitConverter.ToInt64(b, Pos - 8); }
    public byte[] Bytes(int n) { Pos += n; return b[(Pos - n)..Pos]; }
    public string Ucs2(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string BVarChar() => Ucs2(U8());
    public string UsVarChar() => Ucs2(U16());
    public void SkipAllHeaders() => Pos += I32();
}

class TdsWriter
{
    readonly MemoryStream m = new();

    public void U8(int v) => m.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) { U16(v); U16(v >> 16); }
    public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
    public void Bytes(byte[] v) => m.Write(v);
    public void Append(TdsWriter other) => other.m.WriteTo(m);
    public void Ucs2(string s) => Bytes(Encoding.Unicode.GetBytes(s));
    public void BVarChar(string s) { U8(s.Length); Ucs2(s); }
    public void UsVarChar(string s) { U16(s.Length); Ucs2(s); }

    // A token whose body starts with its length in two bytes.
    public void Token(byte token, Action<TdsWriter> body)
    {
        var t = new TdsWriter();
        body(t);
        U8(token); U16((int)t.m.Length); Bytes(t.m.ToArray());
    }

    public void Done(byte token, int status, int curCmd, long count) { U8(token); U16(status); U16(curCmd); I64(count); }

    public void Message(bool error, int number, int cls, string text) => Token(error ? (byte)0xAA : (byte)0xAB, t =>
    {
        // The procedure name is always empty and the line number always 1, where SQL Server
        // reports where the error arose.
        t.I32(number); t.U8(1); t.U8(cls); t.UsVarChar(text); t.BVarChar("SqlServer"); t.BVarChar(""); t.I32(1);
    });

    public void EnvChange(int type, Action<TdsWriter> values) => Token(0xE3, t => { t.U8(type); values(t); });

    // Sends what was written as one message of packets no larger than the agreed size.
    public void Send(Stream s, byte type = Tds.Reply)
    {
        byte[] all = m.ToArray();
        m.SetLength(0);
        int id = 1, max = Tds.PacketSize - 8, off = 0;
        do
        {
            int n = Math.Min(max, all.Length - off);
            bool last = off + n == all.Length;
            // The SPID field is always 0 here; SQL Server puts the session's id in every reply
            // header.
            s.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0 });
            s.Write(all, off, n);
            off += n;
        } while (off < all.Length);
        s.Flush();
    }
}

// TYPE_INFO of a column or parameter, and its values.
class TdsType
{
    public byte Type, Prec, Scale;
    public int Len;
    public byte[] Collation = Tds.Collation;
    // A NOT NULL int, bit, float, datetime or money column travels as its fixed-length type.
    public bool Fixed;
    static readonly byte[] FixedCodes = { 0x30, 0x34, 0x38, 0x7F, 0x32, 0x3B, 0x3E, 0x3A, 0x3D, 0x7A, 0x3C };
    static readonly (byte Type, int Len)[] FixedTypes =
        { (0x26, 1), (0x26, 2), (0x26, 4), (0x26, 8), (0x68, 1), (0x6D, 4), (0x6D, 8), (0x6F, 4), (0x6F, 8), (0x6E, 4), (0x6E, 8) };

    bool Chars => Type is 0xA7 or 0xAF or 0xE7 or 0xEF or 0x23 or 0x63;
    bool Unicode => Type is 0xE7 or 0xEF or 0x63;
    bool VarLen => Type is 0xA7 or 0xAF or 0xE7 or 0xEF or 0xA5 or 0xAD;
    bool Long => Type is 0x22 or 0x23 or 0x63;
    bool Plp => VarLen && Len == 0xFFFF;

    public static TdsType Of(byte type, int len, byte prec = 0, byte scale = 0) =>
        new TdsType { Type = type, Len = len, Prec = prec, Scale = scale };

    // The type a MariaDB result column is sent as. Integers that MariaDB computes (count(*), literals,
    // sums of ints) come as bigint; T-SQL gives int there, and the code casts them with (int).
    public static TdsType ForColumn(Type t, System.Data.Common.DbColumn c)
    {
        bool computed = string.IsNullOrEmpty(c.BaseColumnName);
        int size = c.ColumnSize ?? 0;
        if (t == typeof(bool)) return Of(0x68, 1);
        if (t == typeof(byte)) return Of(0x26, 1);
        if (t == typeof(sbyte) || t == typeof(short)) return Of(0x26, 2);
        if (t == typeof(int) || t == typeof(ushort) || (t == typeof(long) && computed)) return Of(0x26, 4);
        if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong)) return Of(0x26, 8);
        if (t == typeof(float)) return Of(0x6D, 4);
        if (t == typeof(double)) return Of(0x6D, 8);
        if (t == typeof(decimal)) return Of(0x6A, 17, (byte)Math.Min(38, c.NumericPrecision ?? 38), (byte)(c.NumericScale ?? 0));
        if (t == typeof(DateTime)) return Of(0x6F, 8);
        if (t == typeof(Guid)) return Of(0x24, 16);
        if (t == typeof(byte[])) return Of(0xA5, size > 0 && size <= 8000 ? size : 0xFFFF);
        return Of(0xE7, size > 0 && size <= 4000 ? size * 2 : 0xFFFF);
    }

    public TdsType NotNull()
    {
        Fixed = Array.IndexOf(FixedTypes, (Type, Len)) >= 0;
        return this;
    }

    public static TdsType Read(TdsReader r)
    {
        var t = new TdsType { Type = r.U8() };
        int f = Array.IndexOf(FixedCodes, t.Type);
        if (f >= 0) return new TdsType { Type = FixedTypes[f].Type, Len = FixedTypes[f].Len, Fixed = true };
        switch (t.Type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: t.Len = r.U8(); break;
            case 0x6A: case 0x6C: t.Len = r.U8(); t.Prec = r.U8(); t.Scale = r.U8(); break;
            case 0xA5: case 0xAD: t.Len = r.U16(); break;
            case 0x22: t.Len = r.I32(); break;
            default:
                // Date, time, datetime2, datetimeoffset and xml are among the types that end here,
                // though SQL Server takes them.
                if (!t.Chars) throw new NotSupportedException($"TDS type 0x{t.Type:X2} is not served by the stand-in");
                t.Len = t.Long ? r.I32() : r.U16();
                t.Collation = r.Bytes(5);
                break;
        }
        return t;
    }

    public void Write(TdsWriter w)
    {
        if (Fixed) { w.U8(FixedCodes[Array.IndexOf(FixedTypes, (Type, Len))]); return; }
        w.U8(Type);
        if (Long) w.I32(Len);
        else if (VarLen) w.U16(Len);
        else w.U8(Len);
        if (Type is 0x6A or 0x6C) { w.U8(Prec); w.U8(Scale); }
        if (Chars) w.Bytes(Collation);
    }

    public object ReadValue(TdsReader r)
    {
        if (Fixed) return Decode(r.Bytes(Len));
        if (Plp)
        {
            if (r.I64() == -1) return null;
            var all = new MemoryStream();
            for (int n; (n = r.I32()) != 0;) all.Write(r.Bytes(n));
            return Decode(all.ToArray());
        }
        int len = Long ? r.I32() : VarLen ? (r.U16() is var u && u == 0xFFFF ? -1 : u) : r.U8();
        if (len == -1 || (len == 0 && !VarLen && !Long)) return null;
        return Decode(r.Bytes(len));
    }

    object Decode(byte[] v)
    {
        switch (Type)
        {
            case 0x26:
                return v.Length switch { 1 => v[0], 2 => BitConverter.ToInt16(v), 4 => BitConverter.ToInt32(v), _ => (object)BitConverter.ToInt64(v) };
            case 0x68: return v[0] != 0;
            case 0x6D: return v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
            case 0x6F:
                return v.Length == 4
                    ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v)).AddMinutes(BitConverter.ToUInt16(v, 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v)).AddTicks(BitConverter.ToUInt32(v, 4) * 100000L / 3);
            case 0x6E:
                return (v.Length == 4 ? BitConverter.ToInt32(v) : (long)BitConverter.ToInt32(v) << 32 | BitConverter.ToUInt32(v, 4)) / 10000m;
            case 0x6A: case 0x6C:
                decimal d = (decimal)new BigInteger(v.AsSpan(1), true) / (decimal)BigInteger.Pow(10, Scale);
                return v[0] == 1 ? d : -d;
            case 0x24: return new Guid(v);
            case 0xA5: case 0xAD: case 0x22: return v;
            // Non-Unicode text always uses code page 936, even when the collation read with the
            // type names another; SQL Server decodes it by that collation.
            default: return (Unicode ? Encoding.Unicode : Tds.Ansi).GetString(v);
        }
    }

    public void WriteValue(TdsWriter w, object v)
    {
        byte[] b = v == null || v is DBNull ? null : Encode(v);
        if (Fixed) { w.Bytes(b); return; }
        if (Plp)
        {
            if (b == null) { w.I64(-1); return; }
            w.I64(b.Length);
            if (b.Length > 0) { w.I32(b.Length); w.Bytes(b); }
            w.I32(0);
            return;
        }
        if (Long) w.I32(b == null ? -1 : b.Length);
        else if (VarLen) w.U16(b == null ? 0xFFFF : b.Length);
        else w.U8(b == null ? 0 : b.Length);
        if (b != null) w.Bytes(b);
    }

    byte[] Encode(object v)
    {
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        switch (Type)
        {
            case 0x26:
                return Len switch
                {
                    1 => new[] { Convert.ToByte(v) },
                    2 => BitConverter.GetBytes(Convert.ToInt16(v)),
                    4 => BitConverter.GetBytes(Convert.ToInt32(v)),
                    _ => BitConverter.GetBytes(Convert.ToInt64(v)),
                };
            case 0x68: return new[] { (byte)(Convert.ToBoolean(v) ? 1 : 0) };
            case 0x6D: return Len == 4 ? BitConverter.GetBytes(Convert.ToSingle(v)) : BitConverter.GetBytes(Convert.ToDouble(v));
            case 0x6F:
                var t = Convert.ToDateTime(v);
                if (Len == 4)
                    return [.. BitConverter.GetBytes((ushort)(t.Date - new DateTime(1900, 1, 1)).Days), .. BitConverter.GetBytes((ushort)t.TimeOfDay.TotalMinutes)];
                long ticks = (t.TimeOfDay.Ticks * 3 + 50000) / 100000;
                return [.. BitConverter.GetBytes((t.Date - new DateTime(1900, 1, 1)).Days), .. BitConverter.GetBytes((uint)ticks)];
            case 0x6E:
                long money = (long)Math.Round(Convert.ToDecimal(v) * 10000);
                return Len == 4 ? BitConverter.GetBytes((int)money) : [.. BitConverter.GetBytes((int)(money >> 32)), .. BitConverter.GetBytes((uint)money)];
            case 0x6A: case 0x6C:
                decimal d = Convert.ToDecimal(v);
                var n = new BigInteger(Math.Round(Math.Abs(d) * (decimal)Math.Pow(10, Scale)));
                var digits = new byte[Len - 1];
                n.TryWriteBytes(digits, out _, true);
                return [(byte)(d < 0 ? 0 : 1), .. digits];
            case 0x24: return (v is Guid g ? g : Guid.Parse(v.ToString())).ToByteArray();
            case 0xA5: case 0xAD: case 0x22: return (byte[])v;
            default:
                string s = v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss", inv) : Convert.ToString(v, inv);
                return (Unicode ? Encoding.Unicode : Tds.Ansi).GetBytes(s);
        }
    }
}
