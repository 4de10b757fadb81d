// Part of the SQL Server stand-in (see Program.cs): reading and writing TDS messages.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace TdsServer;

/// <summary>The SQL Server types that result columns are reported as.</summary>
enum SqlKind { Int, BigInt, Bit, Float, Decimal, DateTime, NVarChar, VarBinary }

/// <summary>A result column's TDS type. Length is in characters for nvarchar, -1 for max.</summary>
sealed record ColumnType(SqlKind Kind, int Length = -1, byte Precision = 18, byte Scale = 0)
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public static readonly DateTime Epoch1900 = new(1900, 1, 1);
    static readonly Regex Declared = new(@"^\s*([a-z_ ]+?)\s*(?:\(\s*(-?\d+|max)\s*(?:,\s*(\d+)\s*)?\))?\s*$",
        RegexOptions.IgnoreCase);

    /// <summary>Maps a declared column type such as "decimal(18,2)" or "nvarchar(-1)".</summary>
    public static ColumnType FromDeclared(string declared)
    {
        var m = Declared.Match(declared);
        string name = m.Success ? m.Groups[1].Value.ToLowerInvariant() : "";
        int? a = int.TryParse(m.Groups[2].Value, out int x) ? x : null;
        int? b = int.TryParse(m.Groups[3].Value, out int y) ? y : null;
        // Types are matched by name alone. varchar, char, text and any other unlisted name become
        // nvarchar, money becomes decimal(19,4), and a length over 4000 becomes max. SQL Server
        // reports varchar columns as varchar and money columns as money.
        return name switch
        {
            "int" or "integer" or "smallint" or "tinyint" => new(SqlKind.Int),
            "bigint" => new(SqlKind.BigInt),
            "bit" => new(SqlKind.Bit),
            "float" or "real" or "double" or "double precision" => new(SqlKind.Float),
            "decimal" or "numeric" => new(SqlKind.Decimal, Precision: (byte)Math.Clamp(a ?? 18, 1, 38), Scale: (byte)(b ?? 0)),
            "money" => new(SqlKind.Decimal, Precision: 19, Scale: 4),
            "smallmoney" => new(SqlKind.Decimal, Precision: 10, Scale: 4),
            "datetime" or "datetime2" or "smalldatetime" or "date" => new(SqlKind.DateTime),
            "varbinary" or "binary" or "image" or "blob" => new(SqlKind.VarBinary),
            _ => new(SqlKind.NVarChar, a is > 0 and <= 4000 ? a.Value : -1),
        };
    }

    /// <summary>Picks a type for a column without a declared type from the values it holds.</summary>
    public static ColumnType FromValues(IEnumerable<object> values)
    {
        var present = values.Where(v => v is not DBNull).ToList();
        if (present.Count > 0 && present.All(v => v is long))
            return present.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? new(SqlKind.Int) : new(SqlKind.BigInt);
        if (present.Count > 0 && present.All(v => v is long or double))
            return new(SqlKind.Float);
        if (present.Count > 0 && present.All(v => v is byte[]))
            return new(SqlKind.VarBinary);
        return new(SqlKind.NVarChar, present.All(v => System.Convert.ToString(v, Inv).Length <= 4000) ? 4000 : -1);
    }

    bool IsMax => Kind == SqlKind.VarBinary || Kind == SqlKind.NVarChar && Length < 0;

    int DecimalBytes => Precision <= 9 ? 4 : Precision <= 19 ? 8 : Precision <= 28 ? 12 : 16;

    /// <summary>Converts a value read from SQLite to the .NET value of this type (DBNull stays DBNull).</summary>
    public object Convert(object v) => v is DBNull ? v : Kind switch
    {
        SqlKind.Int => System.Convert.ToInt32(v, Inv),
        SqlKind.BigInt => System.Convert.ToInt64(v, Inv),
        SqlKind.Bit => v is string s ? ParseBit(s) : System.Convert.ToDouble(v, Inv) != 0,
        SqlKind.Float => System.Convert.ToDouble(v, Inv),
        SqlKind.Decimal => Math.Round(v is string s ? decimal.Parse(s, NumberStyles.Float, Inv) : System.Convert.ToDecimal(v, Inv),
            Scale, MidpointRounding.AwayFromZero),
        SqlKind.DateTime => v is string s ? ParseDateTime(s) : System.Convert.ToDateTime(v, Inv),
        SqlKind.VarBinary => v as byte[] ?? Encoding.UTF8.GetBytes(System.Convert.ToString(v, Inv)),
        _ => System.Convert.ToString(v, Inv),
    };

    public static bool ParseBit(string s) => s.Trim().ToLowerInvariant() switch
    {
        "1" or "true" => true,
        "0" or "false" => false,
        _ => throw new FormatException($"Conversion failed when converting the value '{s}' to data type bit."),
    };

    public static DateTime ParseDateTime(string s) =>
        DateTime.TryParse(s, Inv, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AdjustToUniversal, out var d)
            ? d
            : throw new FormatException("Conversion failed when converting date and/or time from character string.");

    public void WriteTypeInfo(TdsWriter w)
    {
        switch (Kind)
        {
            // tinyint and smallint columns reach here as Int and are sent as 4-byte INTN. SQL
            // Server sends them with lengths 1 and 2, so SqlClient gives byte and short for them
            // rather than int.
            case SqlKind.Int: w.U8(0x26); w.U8(4); break;
            case SqlKind.BigInt: w.U8(0x26); w.U8(8); break;
            case SqlKind.Bit: w.U8(0x68); w.U8(1); break;
            case SqlKind.Float: w.U8(0x6D); w.U8(8); break;
            case SqlKind.Decimal: w.U8(0x6A); w.U8((byte)(DecimalBytes + 1)); w.U8(Precision); w.U8(Scale); break;
            // date, datetime2 and smalldatetime columns are all sent as 8-byte datetime with
            // 1/300-second ticks. SQL Server sends each as its own type, so datetime2 values lose
            // precision here.
            case SqlKind.DateTime: w.U8(0x6F); w.U8(8); break;
            case SqlKind.NVarChar: w.U8(0xE7); w.U16(IsMax ? 0xFFFF : Length * 2); w.Bytes(TdsWriter.Collation); break;
            // binary(n) and image columns are also reported as varbinary(max), not with their
            // fixed length or as image.
            case SqlKind.VarBinary: w.U8(0xA5); w.U16(0xFFFF); break;
        }
    }

    /// <summary>Writes a value produced by Convert.</summary>
    public void WriteValue(TdsWriter w, object v)
    {
        if (v is DBNull)
        {
            if (IsMax) w.U64(ulong.MaxValue);
            else if (Kind == SqlKind.NVarChar) w.U16(0xFFFF);
            else w.U8(0);
            return;
        }
        switch (Kind)
        {
            case SqlKind.Int: w.U8(4); w.I32((int)v); break;
            case SqlKind.BigInt: w.U8(8); w.I64((long)v); break;
            case SqlKind.Bit: w.U8(1); w.U8((bool)v ? (byte)1 : (byte)0); break;
            case SqlKind.Float: w.U8(8); w.I64(BitConverter.DoubleToInt64Bits((double)v)); break;
            case SqlKind.Decimal: WriteDecimal(w, (decimal)v); break;
            case SqlKind.DateTime: WriteDateTime(w, (DateTime)v); break;
            case SqlKind.NVarChar when IsMax: WritePlp(w, Encoding.Unicode.GetBytes((string)v)); break;
            case SqlKind.NVarChar: var text = Encoding.Unicode.GetBytes((string)v); w.U16(text.Length); w.Bytes(text); break;
            case SqlKind.VarBinary: WritePlp(w, (byte[])v); break;
        }
    }

    void WriteDecimal(TdsWriter w, decimal d)
    {
        decimal scaled = Math.Abs(d);
        for (int i = 0; i < Scale; i++) scaled *= 10;
        int[] bits = decimal.GetBits(decimal.Truncate(scaled));
        w.U8((byte)(DecimalBytes + 1));
        w.U8(d < 0 ? (byte)0 : (byte)1);
        for (int i = 0; i < DecimalBytes / 4; i++) w.I32(i < 3 ? bits[i] : 0);
    }

    static void WriteDateTime(TdsWriter w, DateTime d)
    {
        int days = (d.Date - Epoch1900).Days;
        long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
        if (ticks >= 300L * 86400) { days++; ticks = 0; }
        w.U8(8);
        w.I32(days);
        w.I32((int)ticks);
    }

    static void WritePlp(TdsWriter w, byte[] data)
    {
        w.U64((ulong)data.Length);
        if (data.Length > 0) { w.I32(data.Length); w.Bytes(data); }
        w.I32(0);
    }

    /// <summary>The value written to SQLite for a DateTime, sortable as text.</summary>
    public static string Canonical(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
}

/// <summary>
/// A result column: its name, type and, for a table column, where it comes from. Every column is reported
/// nullable, as SqlClient reads a NOT NULL int, bit, float or datetime column as a fixed-length type.
/// </summary>
sealed record Column(string Name, ColumnType Type, string BaseTable, string BaseColumn, bool IsKey);

/// <summary>
/// Builds a response token stream. A DONE token is held back until the next token (then it gets DONE_MORE)
/// or the end of the response (then it is the final one).
/// </summary>
sealed class TdsWriter
{
    public const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
    public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
    /// <summary>
    /// Every nvarchar column and the login's collation change carry this one collation, whatever
    /// collation SQL Server would report for that column or database.
    /// </summary>
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    const string ServerName = "TdsServer";

    readonly MemoryStream _out = new();
    (byte Token, ushort Status, ushort Command, long Count)? _pendingDone;

    public void U8(byte v) => _out.WriteByte(v);
    public void U16(int v) { U8((byte)v); U8((byte)(v >> 8)); }
    public void I32(int v) { U16(v); U16(v >> 16); }
    public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
    public void U64(ulong v) => I64((long)v);
    public void Bytes(byte[] v) => _out.Write(v);
    public void BVarChar(string s) { U8((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public byte[] ToArray()
    {
        FlushDone(final: true);
        return _out.ToArray();
    }

    void Token(byte token)
    {
        FlushDone(final: false);
        U8(token);
    }

    void FlushDone(bool final)
    {
        if (_pendingDone is not { } d) return;
        _pendingDone = null;
        U8(d.Token);
        U16(final ? d.Status : d.Status | DoneMore);
        U16(d.Command);
        I64(d.Count);
    }

    /// <summary>Writes a token whose body starts with its USHORT length.</summary>
    void Sized(byte token, Action<TdsWriter> body)
    {
        var b = new TdsWriter();
        body(b);
        Token(token);
        byte[] bytes = b.ToArray();
        U16(bytes.Length);
        Bytes(bytes);
    }

    public void DoneToken(byte token, ushort status, ushort command = 0, long count = 0)
    {
        FlushDone(final: false);
        _pendingDone = (token, status, command, count);
    }

    public void EnvChange(byte type, string newValue, string oldValue) =>
        Sized(0xE3, b => { b.U8(type); b.BVarChar(newValue); b.BVarChar(oldValue); });

    public void EnvChangeCollation() =>
        Sized(0xE3, b => { b.U8(7); b.U8((byte)Collation.Length); b.Bytes(Collation); b.U8(0); });

    public void LoginAck() => Sized(0xAD, b =>
    {
        b.U8(1);                                  // SQL_TSQL
        b.Bytes(new byte[] { 0x74, 0, 0, 0x04 }); // TDS 7.4
        b.BVarChar("Microsoft SQL Server");
        b.Bytes(new byte[] { 15, 0, 0x07, 0xD0 }); // 15.0.2000
    });

    public void Error(int number, string message) => Sized(0xAA, b =>
    {
        b.I32(number);
        b.U8(1);  // state
        b.U8(16); // class
        b.UsVarChar(message);
        b.BVarChar(ServerName);
        b.BVarChar("");
        b.I32(1); // line
    });

    public void ReturnStatus(int status)
    {
        Token(0x79);
        I32(status);
    }

    public void ColMetadata(IReadOnlyList<Column> columns)
    {
        Token(0x81);
        U16(columns.Count);
        foreach (var c in columns)
        {
            I32(0);                                 // user type
            U16(c.BaseTable != null ? 0x09 : 0x01); // nullable, updatable
            c.Type.WriteTypeInfo(this);
            BVarChar(c.Name);
        }
    }

    /// <summary>Browse-mode TABNAME and COLINFO: the base table and column of each result column.</summary>
    public void BrowseInfo(IReadOnlyList<Column> columns)
    {
        var tables = columns.Select(c => c.BaseTable).Where(t => t != null).Distinct().ToList();
        Sized(0xA4, b => tables.ForEach(t => { b.U8(1); b.UsVarChar(t); }));
        Sized(0xA5, b =>
        {
            for (int i = 0; i < columns.Count; i++)
            {
                var c = columns[i];
                bool renamed = c.BaseColumn != null && c.BaseColumn != c.Name;
                b.U8((byte)(i + 1));
                b.U8((byte)(tables.IndexOf(c.BaseTable) + 1));
                b.U8((byte)((c.BaseTable == null ? 0x04 : 0) | (c.IsKey ? 0x08 : 0) | (renamed ? 0x20 : 0)));
                if (renamed) b.BVarChar(c.BaseColumn);
            }
        });
    }

    public void Row(IReadOnlyList<Column> columns, object[] values)
    {
        Token(0xD1);
        for (int i = 0; i < columns.Count; i++) columns[i].Type.WriteValue(this, values[i]);
    }
}

/// <summary>Reads the little-endian fields of a client message.</summary>
sealed class TdsReader(byte[] data, int position = 0)
{
    static readonly Encoding Cp1252 = CodePagesEncodingProvider.Instance.GetEncoding(1252);

    public int Position { get; set; } = position;
    public bool AtEnd => Position >= data.Length;
    public byte Peek => data[Position];

    public byte U8() => data[Position++];
    public int U16() => U8() | U8() << 8;
    public int I32() => U16() | U16() << 16;
    public long I64() => (uint)I32() | (long)I32() << 32;
    public string UcsString(int chars) => Encoding.Unicode.GetString(Take(chars * 2));
    public string BVarChar() => UcsString(U8());

    public byte[] Take(int count)
    {
        var bytes = data.AsSpan(Position, count).ToArray();
        Position += count;
        return bytes;
    }

    /// <summary>Skips ALL_HEADERS at the start of a SQL batch or RPC request.</summary>
    public void SkipAllHeaders() => Position += I32();

    /// <summary>Reads TYPE_INFO and the value of an RPC parameter as a .NET value (null for NULL).</summary>
    public object ReadParameterValue()
    {
        byte type = U8();
        switch (type)
        {
            case 0x26 or 0x68 or 0x6D or 0x6F or 0x6E or 0x24: // intn, bitn, fltn, datetimn, moneyn, guid
            {
                U8();
                int len = U8();
                return len == 0 ? null : ReadFixed(type, len);
            }
            case 0x6A or 0x6C: // decimal, numeric
            {
                U8();
                U8();
                byte scale = U8();
                int len = U8();
                if (len == 0) return null;
                bool positive = U8() == 1;
                var mag = Take(len - 1);
                Array.Resize(ref mag, 16);
                return new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8),
                    !positive, scale);
            }
            case 0x28: // date
                return U8() == 0 ? null : ReadDate();
            case 0x29 or 0x2A or 0x2B: // time, datetime2, datetimeoffset
            {
                byte scale = U8();
                int len = U8();
                if (len == 0) return null;
                int timeLen = type == 0x29 ? len : type == 0x2A ? len - 3 : len - 5;
                var mag = Take(timeLen);
                Array.Resize(ref mag, 8);
                var time = TimeSpan.FromTicks(BitConverter.ToInt64(mag) * (long)Math.Pow(10, 7 - scale));
                if (type == 0x29) return time;
                var value = ReadDate() + time;
                // A datetimeoffset comes back as its local date and time with the offset dropped,
                // unlike SQL Server, which keeps the offset.
                return type == 0x2A ? value : value.AddMinutes((short)U16());
            }
            case 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD: // nvarchar, nchar, varchar, char, varbinary, binary
            {
                bool max = U16() == 0xFFFF;
                bool text = type is not (0xA5 or 0xAD);
                if (text) Take(5); // collation
                var bytes = max ? ReadPlp() : ReadUShortBytes();
                if (bytes == null || !text) return bytes;
                return (type is 0xE7 or 0xEF ? Encoding.Unicode : Cp1252).GetString(bytes);
            }
            default:
                // Parameter types not listed above end here with an error, such as xml,
                // sql_variant or table-valued parameters, although SQL Server accepts them.
                throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported.");
        }
    }

    object ReadFixed(byte type, int len)
    {
        switch (type)
        {
            case 0x26: return len switch { 1 => U8(), 2 => (long)(short)U16(), 4 => I32(), _ => I64() };
            case 0x68: return U8() != 0;
            case 0x6D: return len == 4 ? BitConverter.Int32BitsToSingle(I32()) : BitConverter.Int64BitsToDouble(I64());
            case 0x6E: return len == 4 ? I32() / 10000m : ((long)I32() << 32 | (uint)I32()) / 10000m;
            case 0x24: return new Guid(Take(16));
            default: // datetimn
                if (len == 4) return ColumnType.Epoch1900.AddDays(U16()).AddMinutes(U16());
                int days = I32();
                uint ticks = (uint)I32();
                return ColumnType.Epoch1900.AddDays(days).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
        }
    }

    DateTime ReadDate() => DateTime.MinValue.AddDays(U16() | U8() << 16);

    byte[] ReadUShortBytes()
    {
        int len = U16();
        return len == 0xFFFF ? null : Take(len);
    }

    byte[] ReadPlp()
    {
        if ((ulong)I64() == ulong.MaxValue) return null;
        var result = new MemoryStream();
        for (int chunk = I32(); chunk != 0; chunk = I32()) result.Write(Take(chunk));
        return result.ToArray();
    }
}
