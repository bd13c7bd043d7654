// A stand-in for the product's Microsoft SQL Server (for local runs and tests), not a real SQL Server.
// One client connection: reads TDS messages (PRELOGIN, LOGIN7, SQL batch, RPC sp_executesql,
// ATTENTION) and answers them with the token stream System.Data.SqlClient expects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TdsSession
    {
        private const int PacketSize = 4096;
        private const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private const ushort CmdSelect = 0xC1;
        private const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly Database database;

        public TdsSession(TcpClient client, Database database)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.database = database;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while (ReadMessage(out type, out message))
                {
                    var w = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
                    switch (type)
                    {
                        case PreLogin: WritePreLogin(w); break;
                        case Login7: WriteLoginAck(w); break;
                        case SqlBatch: RunBatch(message, w); break;
                        case Rpc: RunRpc(message, w); break;
                        // An attention is only acknowledged. This thread answers each request in
                        // full before reading the next, so no statement is ever still running to
                        // be cancelled.
                        case Attention: WriteDone(w, TokDone, DoneAttention, 0); break;
                        // Any other message, such as the transaction manager request that
                        // SqlConnection.BeginTransaction sends, is refused with an error rather
                        // than carried out.
                        default:
                            WriteError(w, "The SQL Server stand-in does not handle TDS message type 0x" + type.ToString("X2") + ".");
                            WriteDone(w, TokDone, DoneError, 0);
                            break;
                    }
                    Send(((MemoryStream)w.BaseStream).ToArray());
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                client.Close();
            }
        }

        // ---- packets ----

        /// <summary>Reads packets until the one marked EOM; false when the client has gone.</summary>
        private bool ReadMessage(out byte type, out byte[] message)
        {
            type = 0;
            var body = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header, 8))
                {
                    message = null;
                    return false;
                }
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var payload = new byte[length - 8];
                if (!ReadExactly(payload, payload.Length))
                {
                    message = null;
                    return false;
                }
                body.Write(payload, 0, payload.Length);
                // Status 0x08 (reset connection) needs no answer of its own; 0x01 ends the message.
                if ((header[1] & 0x01) != 0)
                    break;
            }
            message = body.ToArray();
            return true;
        }

        private bool ReadExactly(byte[] buffer, int count)
        {
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0)
                    return false;
                done += n;
            }
            return true;
        }

        private void Send(byte[] data)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int chunk = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + chunk == data.Length;
                var packet = new byte[chunk + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < data.Length);
            stream.Flush();
        }

        // ---- login ----

        private static void WritePreLogin(BinaryWriter w)
        {
            // Options: VERSION (6), ENCRYPTION (1) = not supported, INSTOPT (1), THREADID (0), MARS (1).
            byte[][] data =
            {
                new byte[] { 16, 0, 0, 0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[0],
                new byte[] { 0x00 },
            };
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.Write((byte)i);
                w.Write((byte)(offset >> 8));
                w.Write((byte)offset);
                w.Write((byte)0);
                w.Write((byte)data[i].Length);
                offset += data[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] d in data)
                w.Write(d);
        }

        /// <summary>
        /// Any LOGIN7 is accepted without checking the user or password, and the database is always
        /// reported as master; SQL Server checks the login and switches to the catalog it names.
        /// </summary>
        private static void WriteLoginAck(BinaryWriter w)
        {
            WriteEnvChange(w, 1, BVarChar("master"), BVarChar(""));
            // The packet size is fixed at 4096 whatever the login asks for, while SQL Server
            // agrees on the size the client requests.
            WriteEnvChange(w, 4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
            var collation = new byte[6];
            collation[0] = 5;
            Buffer.BlockCopy(Collation, 0, collation, 1, 5);
            WriteEnvChange(w, 7, collation, new byte[] { 0 });

            byte[] program = BVarChar("SqlServerStandIn");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + program.Length + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Write(program);
            w.Write(new byte[] { 16, 0, 0, 0 });
            WriteDone(w, TokDone, 0, 0);
        }

        private static void WriteEnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write(newValue);
            w.Write(oldValue);
        }

        private static byte[] BVarChar(string s)
        {
            if (s.Length > 255)
                s = s.Substring(0, 255); // a long expression's column name would not fit
            byte[] text = Encoding.Unicode.GetBytes(s);
            var result = new byte[text.Length + 1];
            result[0] = (byte)s.Length;
            Buffer.BlockCopy(text, 0, result, 1, text.Length);
            return result;
        }

        // ---- requests ----

        private void RunBatch(byte[] message, BinaryWriter w)
        {
            int skip = BitConverter.ToInt32(message, 0);
            string sql = Encoding.Unicode.GetString(message, skip, message.Length - skip);
            WriteOutcome(w, database.Execute(sql, new List<KeyValuePair<string, object>>()), false);
        }

        private void RunRpc(byte[] message, BinaryWriter w)
        {
            var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.BaseStream.Position = r.ReadInt32();
            ushort nameLength = r.ReadUInt16();
            bool isExecuteSql = nameLength == 0xFFFF
                ? r.ReadUInt16() == 10
                : string.Equals(ReadChars(r, nameLength), "sp_executesql", StringComparison.OrdinalIgnoreCase);
            r.ReadUInt16(); // option flags
            if (!isExecuteSql)
            {
                WriteError(w, "The SQL Server stand-in only runs sp_executesql.");
                WriteDone(w, TokDoneProc, DoneError, 0);
                return;
            }

            string sql = null;
            var parameters = new List<KeyValuePair<string, object>>();
            int index = 0;
            try
            {
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    string name = ReadChars(r, r.ReadByte());
                    r.ReadByte(); // status
                    object value = ReadValue(r);
                    if (index == 0)
                        sql = value as string;
                    else if (index > 1) // index 1 is the declaration list
                        parameters.Add(new KeyValuePair<string, object>(name, value));
                    index++;
                }
            }
            catch (NotSupportedException e)
            {
                WriteError(w, e.Message);
                WriteDone(w, TokDoneProc, DoneError, 0);
                return;
            }
            WriteOutcome(w, database.Execute(sql ?? "", parameters), true);
        }

        /// <summary>
        /// Only NVARCHAR, NTEXT and INTN parameters are read. SqlClient sends dates, decimals,
        /// bits, floats and binary values as other types, so such a parameter makes the whole call
        /// fail here, although SQL Server would accept it.
        /// </summary>
        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0xE7: // NVARCHAR
                {
                    ushort maxLength = r.ReadUInt16();
                    r.ReadBytes(5);
                    if (maxLength == 0xFFFF)
                        return ReadPlp(r);
                    ushort length = r.ReadUInt16();
                    return length == 0xFFFF ? (object)DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(length));
                }
                case 0x63: // NTEXT
                {
                    r.ReadInt32();
                    r.ReadBytes(5);
                    int length = r.ReadInt32();
                    return length == -1 ? (object)DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(length));
                }
                case 0x26: // INTN
                {
                    r.ReadByte();
                    switch (r.ReadByte())
                    {
                        case 0: return DBNull.Value;
                        case 1: return (long)r.ReadByte();
                        case 2: return (long)r.ReadInt16();
                        case 4: return (long)r.ReadInt32();
                        default: return r.ReadInt64();
                    }
                }
                default:
                    throw new NotSupportedException("The SQL Server stand-in does not take parameters of TDS type 0x" + type.ToString("X2") + ".");
            }
        }

        private static object ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue)
                return DBNull.Value;
            var bytes = new MemoryStream();
            int chunk;
            while ((chunk = r.ReadInt32()) != 0)
                bytes.Write(r.ReadBytes(chunk), 0, chunk);
            return Encoding.Unicode.GetString(bytes.ToArray());
        }

        private static string ReadChars(BinaryReader r, int count)
        {
            return Encoding.Unicode.GetString(r.ReadBytes(count * 2));
        }

        // ---- replies ----

        private static void WriteOutcome(BinaryWriter w, Outcome outcome, bool rpc)
        {
            if (outcome.Error != null)
            {
                WriteError(w, outcome.Error);
                WriteDone(w, rpc ? TokDoneProc : TokDone, DoneError, 0);
                return;
            }
            byte done = rpc ? TokDoneInProc : TokDone;
            for (int i = 0; i < outcome.Sets.Count; i++)
            {
                bool last = !rpc && i == outcome.Sets.Count - 1;
                WriteResultSet(w, outcome.Sets[i]);
                WriteDone(w, done, (ushort)(DoneCount | (last ? 0 : DoneMore)), outcome.Sets[i].Rows.Count, CmdSelect);
            }
            if (outcome.Sets.Count == 0)
                WriteDone(w, done, (ushort)(DoneCount | (rpc ? DoneMore : 0)), outcome.Changed);
            if (rpc)
            {
                w.Write((byte)0x79); // RETURNSTATUS
                w.Write(0);
                WriteDone(w, TokDoneProc, 0, 0);
            }
        }

        private static void WriteResultSet(BinaryWriter w, ResultSet set)
        {
            int columns = set.Names.Length;
            var plp = new bool[columns];
            foreach (object[] row in set.Rows)
                for (int i = 0; i < columns; i++)
                    if (set.Kinds[i] == ColumnKind.Text && !(row[i] is DBNull) && Text(row[i]).Length > 4000)
                        plp[i] = true;

            w.Write((byte)0x81); // COLMETADATA
            w.Write((ushort)columns);
            for (int i = 0; i < columns; i++)
            {
                w.Write(0);              // user type
                w.Write((ushort)0x0001); // nullable
                switch (set.Kinds[i])
                {
                    // Every integer column is sent as bigint and every number as float, whatever
                    // the SQLite column was declared as. SqlDataReader.GetInt32 on a column that
                    // SQL Server would send as int therefore throws InvalidCastException here.
                    case ColumnKind.Integer: w.Write((byte)0x26); w.Write((byte)8); break;
                    case ColumnKind.Real: w.Write((byte)0x6D); w.Write((byte)8); break;
                    default:
                        w.Write((byte)0xE7);
                        // Text columns go out as nvarchar(4000), or as nvarchar(max) when any
                        // value in the set is longer than 4000 characters, so their declared sizes
                        // never reach the client.
                        w.Write((ushort)(plp[i] ? 0xFFFF : 8000));
                        w.Write(Collation);
                        break;
                }
                w.Write(BVarChar(set.Names[i]));
            }

            foreach (object[] row in set.Rows)
            {
                w.Write((byte)0xD1); // ROW
                for (int i = 0; i < columns; i++)
                    WriteValue(w, set.Kinds[i], plp[i], row[i]);
            }
        }

        private static void WriteValue(BinaryWriter w, ColumnKind kind, bool plp, object value)
        {
            bool isNull = value is DBNull;
            if (kind == ColumnKind.Integer || kind == ColumnKind.Real)
            {
                w.Write((byte)(isNull ? 0 : 8));
                if (!isNull && kind == ColumnKind.Integer) w.Write(Convert.ToInt64(value));
                if (!isNull && kind == ColumnKind.Real) w.Write(Convert.ToDouble(value));
                return;
            }
            byte[] text = isNull ? null : Encoding.Unicode.GetBytes(Text(value));
            if (!plp)
            {
                w.Write(isNull ? (ushort)0xFFFF : (ushort)text.Length);
                if (!isNull) w.Write(text);
                return;
            }
            if (isNull)
            {
                w.Write(ulong.MaxValue);
                return;
            }
            w.Write((ulong)text.Length);
            if (text.Length > 0)
            {
                w.Write(text.Length);
                w.Write(text);
            }
            w.Write(0);
        }

        private static string Text(object value)
        {
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void WriteError(BinaryWriter w, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = BVarChar("SqlServerStandIn");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4));
            // Every error carries number 50000 and class 16, unlike SQL Server's own error
            // numbers, so code that tests SqlException.Number only ever sees 50000 here.
            w.Write(50000); // number
            w.Write((byte)1); // state
            w.Write((byte)16); // class
            w.Write((ushort)message.Length);
            w.Write(text);
            w.Write(server);
            w.Write((byte)0); // procedure name
            w.Write(1); // line number
        }

        /// <summary>SqlClient takes a DONE's row count as "rows changed" only when its command is not SELECT (0xC1).</summary>
        private static void WriteDone(BinaryWriter w, byte token, ushort status, long count, ushort command = 0)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }
    }
}
