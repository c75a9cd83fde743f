// Stands in for SQL Server: the TDS 7.x wire format (packets, tokens, data types) as SqlClient speaks it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace BELTARIA.Agent.Stubs.SqlServer
{
    static class PacketType
    {
        public const byte SqlBatch = 1, Rpc = 3, TabularResult = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
    }

    /// <summary>Reads and writes whole TDS messages (one or more packets each).</summary>
    class TdsStream
    {
        readonly Stream stream;
        public int PacketSize = 4096;

        public TdsStream(Stream stream) { this.stream = stream; }

        /// <summary>Reads one message; returns null when the client has closed the connection.</summary>
        public byte[] Read(out byte type, out byte firstStatus)
        {
            type = 0; firstStatus = 0;
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadExactly(header, 8)) return null;
                int length = (header[2] << 8) | header[3];
                if (first) { type = header[0]; firstStatus = header[1]; first = false; }
                byte[] payload = new byte[length - 8];
                if (!ReadExactly(payload, payload.Length)) return null;
                message.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadExactly(byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int n = stream.Read(buffer, offset, count - offset);
                if (n <= 0) return false;
                offset += n;
            }
            return true;
        }

        public void Write(byte type, byte[] data, int spid)
        {
            int chunk = PacketSize - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(chunk, data.Length - offset);
                bool last = offset + n >= data.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[4] = (byte)(spid >> 8);
                packet[5] = (byte)spid;
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
            stream.Flush();
        }
    }

    /// <summary>The column types the stand-in answers with.</summary>
    enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Float, Decimal, DateTime, NVarChar, VarBinary }

    class Column
    {
        public string Name;
        public SqlType Type;
        public bool Max;       // nvarchar(max) / varbinary(max)
        public byte Scale;     // decimal
        public Column(string name, SqlType type) { Name = name; Type = type; }
    }

    class ResultSet
    {
        public List<Column> Columns = new List<Column>();
        public List<object[]> Rows = new List<object[]>();

        public ResultSet Add(string name, SqlType type) { Columns.Add(new Column(name, type)); return this; }
        public ResultSet Row(params object[] values) { Rows.Add(values); return this; }
    }

    static class Done
    {
        public const ushort Final = 0, More = 0x1, Error = 0x2, InTransaction = 0x4, Count = 0x10, Attention = 0x20;
        public const byte TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF;
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5, CmdNone = 0;
    }

    /// <summary>Builds a token stream (the payload of a tabular result message).</summary>
    class TokenWriter
    {
        readonly MemoryStream buffer = new MemoryStream();
        readonly BinaryWriter w;
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        public TokenWriter() { w = new BinaryWriter(buffer, Encoding.Unicode); }

        public byte[] ToArray() { return buffer.ToArray(); }
        public long Length { get { return buffer.Length; } }

        void BVarChar(string s)
        {
            s = s ?? "";
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        void UsVarChar(string s)
        {
            s = s ?? "";
            w.Write((ushort)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            byte[] n = Encoding.Unicode.GetBytes(newValue ?? ""), o = Encoding.Unicode.GetBytes(oldValue ?? "");
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + n.Length + 1 + o.Length));
            w.Write(type);
            w.Write((byte)(n.Length / 2)); w.Write(n);
            w.Write((byte)(o.Length / 2)); w.Write(o);
        }

        public void EnvChangeBinary(byte type, byte[] newValue, byte[] oldValue)
        {
            newValue = newValue ?? new byte[0]; oldValue = oldValue ?? new byte[0];
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + newValue.Length + 1 + oldValue.Length));
            w.Write(type);
            w.Write((byte)newValue.Length); w.Write(newValue);
            w.Write((byte)oldValue.Length); w.Write(oldValue);
        }

        public void Message(bool error, int number, byte state, byte severity, string text, string server, string proc, int line)
        {
            byte[] t = Encoding.Unicode.GetBytes(text ?? ""), s = Encoding.Unicode.GetBytes(server ?? ""), p = Encoding.Unicode.GetBytes(proc ?? "");
            w.Write((byte)(error ? 0xAA : 0xAB));
            w.Write((ushort)(4 + 1 + 1 + 2 + t.Length + 1 + s.Length + 1 + p.Length + 4));
            w.Write(number); w.Write(state); w.Write(severity);
            w.Write((ushort)(t.Length / 2)); w.Write(t);
            w.Write((byte)(s.Length / 2)); w.Write(s);
            w.Write((byte)(p.Length / 2)); w.Write(p);
            w.Write(line);
        }

        public void LoginAck(uint tdsVersion, string progName, byte major, byte minor, ushort build)
        {
            byte[] name = Encoding.Unicode.GetBytes(progName);
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            w.Write((byte)1);
            w.Write((byte)(tdsVersion >> 24)); w.Write((byte)(tdsVersion >> 16)); w.Write((byte)(tdsVersion >> 8)); w.Write((byte)tdsVersion);
            w.Write((byte)(name.Length / 2)); w.Write(name);
            w.Write(major); w.Write(minor); w.Write((byte)(build >> 8)); w.Write((byte)build);
        }

        public void DoneToken(byte token, ushort status, ushort curCmd, long rowCount)
        {
            w.Write(token); w.Write(status); w.Write(curCmd); w.Write(rowCount);
        }

        public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

        public void ColMetadata(List<Column> columns)
        {
            w.Write((byte)0x81);
            w.Write((ushort)columns.Count);
            foreach (Column c in columns)
            {
                w.Write((uint)0);          // user type
                // Every column is flagged nullable here, whatever its rows hold, whereas SQL
                // Server reports each column's real nullability.
                w.Write((ushort)0x0001);   // nullable
                TypeInfo(c);
                BVarChar(c.Name);
            }
        }

        /// <summary>RETURNVALUE: the value of an output parameter.</summary>
        public void ReturnValue(ushort ordinal, Column c, object value)
        {
            w.Write((byte)0xAC);
            w.Write(ordinal);
            BVarChar(c.Name);
            w.Write((byte)0x01);       // output parameter
            w.Write((uint)0);
            w.Write((ushort)0x0001);
            TypeInfo(c);
            Values(new List<Column> { c }, new[] { value });
        }

        void TypeInfo(Column c)
        {
            switch (c.Type)
            {
                case SqlType.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                case SqlType.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                case SqlType.SmallInt: w.Write((byte)0x26); w.Write((byte)2); break;
                case SqlType.TinyInt: w.Write((byte)0x26); w.Write((byte)1); break;
                case SqlType.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case SqlType.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                // Decimal columns always go out with length 17 and precision 38, and only the
                // scale comes from the column. SQL Server sends the declared precision and the
                // shorter length (5, 9, 13 or 17) that this precision needs.
                case SqlType.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write((byte)38); w.Write(c.Scale); break;
                case SqlType.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                // Non-max text and binary columns are always declared 8000 bytes long, and every
                // text column carries the one fixed collation above. SQL Server sends each
                // column's declared length and its own collation.
                case SqlType.NVarChar: w.Write((byte)0xE7); w.Write((ushort)(c.Max ? 0xFFFF : 8000)); w.Write(Collation); break;
                case SqlType.VarBinary: w.Write((byte)0xA5); w.Write((ushort)(c.Max ? 0xFFFF : 8000)); break;
            }
        }

        public void Row(List<Column> columns, object[] values)
        {
            w.Write((byte)0xD1);
            Values(columns, values);
        }

        void Values(List<Column> columns, object[] values)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                Column c = columns[i];
                object v = i < values.Length ? values[i] : null;
                if (v is DBNull) v = null;
                switch (c.Type)
                {
                    case SqlType.Int: if (v == null) w.Write((byte)0); else { w.Write((byte)4); w.Write(Convert.ToInt32(v)); } break;
                    case SqlType.BigInt: if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToInt64(v)); } break;
                    case SqlType.SmallInt: if (v == null) w.Write((byte)0); else { w.Write((byte)2); w.Write(Convert.ToInt16(v)); } break;
                    case SqlType.TinyInt: if (v == null) w.Write((byte)0); else { w.Write((byte)1); w.Write(Convert.ToByte(v)); } break;
                    case SqlType.Bit: if (v == null) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)(ToBool(v) ? 1 : 0)); } break;
                    case SqlType.Float: if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(v)); } break;
                    case SqlType.Decimal:
                        if (v == null) { w.Write((byte)0); break; }
                        decimal d = Convert.ToDecimal(v);
                        BigInteger unscaled = new BigInteger(Math.Round(Math.Abs(d), c.Scale) * Pow10(c.Scale));
                        byte[] mag = unscaled.ToByteArray();
                        w.Write((byte)17); w.Write((byte)(d < 0 ? 0 : 1));
                        for (int b = 0; b < 16; b++) w.Write(b < mag.Length ? mag[b] : (byte)0);
                        break;
                    case SqlType.DateTime:
                        if (v == null) { w.Write((byte)0); break; }
                        DateTime dt = (DateTime)v;
                        w.Write((byte)8);
                        w.Write((int)(dt.Date - BaseDate).TotalDays);
                        w.Write((uint)Math.Round(dt.TimeOfDay.Ticks / 10000.0 * 0.3));
                        break;
                    case SqlType.NVarChar:
                        Bytes(c, v == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
                        break;
                    case SqlType.VarBinary:
                        Bytes(c, v as byte[] ?? (v == null ? null : Encoding.UTF8.GetBytes(v.ToString())));
                        break;
                }
            }
        }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        static bool ToBool(object v)
        {
            if (v is bool) return (bool)v;
            if (v is string) return ((string)v).Trim() == "1" || ((string)v).Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
            return Convert.ToInt64(v) != 0;
        }

        void Bytes(Column c, byte[] data)
        {
            if (!c.Max)
            {
                if (data == null) { w.Write((ushort)0xFFFF); return; }
                w.Write((ushort)data.Length); w.Write(data);
                return;
            }
            if (data == null) { w.Write(ulong.MaxValue); return; }
            w.Write((ulong)data.Length);
            if (data.Length > 0) { w.Write((uint)data.Length); w.Write(data); }
            w.Write((uint)0);
        }
    }

    /// <summary>Reads the TYPE_INFO and value of an RPC parameter.</summary>
    static class TdsValueReader
    {
        static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        public static object ReadParameter(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                // fixed-length types
                case 0x1F: return null;                                          // NULLTYPE
                case 0x30: return r.ReadByte();                                  // INT1
                case 0x32: return r.ReadByte() != 0;                             // BIT
                case 0x34: return r.ReadInt16();                                 // INT2
                case 0x38: return r.ReadInt32();                                 // INT4
                case 0x7F: return r.ReadInt64();                                 // INT8
                case 0x3B: return (double)r.ReadSingle();                        // FLT4
                case 0x3E: return r.ReadDouble();                                // FLT8
                case 0x3D: return ReadDateTime(r, 8);                            // DATETIME
                case 0x3A: return ReadDateTime(r, 4);                            // DATETIM4
                case 0x3C: return ReadMoney(r, 8);                               // MONEY
                case 0x7A: return ReadMoney(r, 4);                               // MONEY4
                // variable-length (N) types
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    {
                        r.ReadByte(); // max length
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        switch (type)
                        {
                            case 0x26: return len == 1 ? (object)r.ReadByte() : len == 2 ? (object)r.ReadInt16() : len == 4 ? (object)r.ReadInt32() : r.ReadInt64();
                            case 0x68: return r.ReadByte() != 0;
                            case 0x6D: return len == 4 ? (double)r.ReadSingle() : r.ReadDouble();
                            case 0x6E: return ReadMoney(r, len);
                            case 0x6F: return ReadDateTime(r, len);
                            // A uniqueidentifier parameter comes back here as an uppercase string,
                            // whereas SQL Server keeps it as a uniqueidentifier value.
                            default: return new Guid(r.ReadBytes(16)).ToString().ToUpperInvariant();
                        }
                    }
                case 0x6A: case 0x6C: // DECIMALN / NUMERICN
                    {
                        r.ReadByte(); r.ReadByte(); byte scale = r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        bool positive = r.ReadByte() == 1;
                        byte[] mag = r.ReadBytes(len - 1);
                        byte[] unsigned = new byte[mag.Length + 1];
                        Buffer.BlockCopy(mag, 0, unsigned, 0, mag.Length);
                        decimal value = (decimal)new BigInteger(unsigned);
                        for (int i = 0; i < scale; i++) value /= 10;
                        return positive ? value : -value;
                    }
                case 0x28: // DATEN
                    {
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        return new DateTime(1, 1, 1).AddDays(ReadUInt(r, 3));
                    }
                case 0x29: case 0x2A: case 0x2B: // TIMEN, DATETIME2N, DATETIMEOFFSETN
                    {
                        byte scale = r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        int timeLen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long time = ReadUInt(r, timeLen);
                        for (int i = scale; i < 7; i++) time *= 10;
                        if (type == 0x29) return new DateTime(time);
                        DateTime date = new DateTime(1, 1, 1).AddDays(ReadUInt(r, 3)).AddTicks(time);
                        if (type == 0x2B) { short offset = r.ReadInt16(); date = date.AddMinutes(offset); }
                        return date;
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD: // (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
                    {
                        ushort max = r.ReadUInt16();
                        bool chars = type != 0xA5 && type != 0xAD;
                        if (chars) r.ReadBytes(5);
                        byte[] data;
                        if (max == 0xFFFF) data = ReadPlp(r);
                        else
                        {
                            ushort len = r.ReadUInt16();
                            data = len == 0xFFFF ? null : r.ReadBytes(len);
                        }
                        if (data == null) return null;
                        if (!chars) return data;
                        // Single-byte varchar, char and text values are decoded as code page 1252,
                        // and the five collation bytes skipped above are ignored. SQL Server
                        // decodes them by that collation.
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(1252).GetString(data);
                    }
                case 0x23: case 0x63: case 0x22: // TEXT, NTEXT, IMAGE
                    {
                        r.ReadInt32();
                        if (type != 0x22) r.ReadBytes(5);
                        int len = r.ReadInt32();
                        if (len == -1) return null;
                        byte[] data = r.ReadBytes(len);
                        if (type == 0x22) return data;
                        return type == 0x63 ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(1252).GetString(data);
                    }
                case 0xF1: // XML
                    {
                        if (r.ReadByte() != 0)
                        {
                            r.ReadBytes(r.ReadByte() * 2); r.ReadBytes(r.ReadByte() * 2); r.ReadBytes(r.ReadUInt16() * 2);
                        }
                        byte[] data = ReadPlp(r);
                        return data == null ? null : Encoding.Unicode.GetString(data);
                    }
                default:
                    // Parameter types not listed, such as sql_variant or table-valued parameters,
                    // throw in this stub, whereas SQL Server accepts them.
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported");
            }
        }

        static long ReadUInt(BinaryReader r, int bytes)
        {
            long v = 0;
            for (int i = 0; i < bytes; i++) v |= (long)r.ReadByte() << (8 * i);
            return v;
        }

        static byte[] ReadPlp(BinaryReader r)
        {
            ulong total = r.ReadUInt64();
            if (total == ulong.MaxValue) return null;
            MemoryStream ms = new MemoryStream();
            while (true)
            {
                uint chunk = r.ReadUInt32();
                if (chunk == 0) break;
                byte[] data = r.ReadBytes((int)chunk);
                ms.Write(data, 0, data.Length);
            }
            return ms.ToArray();
        }

        static DateTime ReadDateTime(BinaryReader r, int len)
        {
            if (len == 4)
            {
                ushort days = r.ReadUInt16(); ushort minutes = r.ReadUInt16();
                return BaseDate.AddDays(days).AddMinutes(minutes);
            }
            int d = r.ReadInt32(); uint ticks = r.ReadUInt32();
            return BaseDate.AddDays(d).AddMilliseconds(Math.Round(ticks / 0.3));
        }

        static decimal ReadMoney(BinaryReader r, int len)
        {
            if (len == 4) return r.ReadInt32() / 10000m;
            long hi = r.ReadInt32(); uint lo = r.ReadUInt32();
            return ((hi << 32) | lo) / 10000m;
        }
    }
}
