// Stand-in for Microsoft SQL Server, which cannot be had here. It speaks TDS 7.4 to Mono's
// System.Data.SqlClient on 127.0.0.1 (see shared/TDS-NOTES.md) and runs each statement on SQLite
// through Mono.Data.Sqlite, creating the database from Comercio.sql when the file is new.
//   mono stubs/SqlServer/bin/SqlServer.exe [port] [database file]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Imitates a SQL Server instance for Mono's SqlClient by speaking TDS over a socket and
    /// running each statement on SQLite. It listens only on the loopback address and serves one
    /// thread per client, where SQL Server can be configured to listen on other interfaces. It has
    /// no TLS, accepts every login without checking credentials, and answers with its own error
    /// numbers and types.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string file = Path.GetFullPath(args.Length > 1 ? args[1] : "Comercio.db");
            if (!File.Exists(file))
            {
                using (SqliteConnection db = Session.OpenDatabase(file))
                    foreach (string statement in TSql.Statements(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Comercio.sql"))))
                        using (SqliteCommand command = new SqliteCommand(statement, db))
                            command.ExecuteNonQuery();
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", database " + file);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, file).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One client connection with its own SQLite connection and transaction.</summary>
    public class Session
    {
        const byte Reply = 0x04, PreLogin = 0x12, Login = 0x10, Batch = 0x01, Rpc = 0x03, TransactionManager = 0x0E, Attention = 0x06;
        const ushort DoneMore = 0x0001, DoneError = 0x0002, DoneCount = 0x0010, DoneAttention = 0x0020;
        const int PacketSize = 4096;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly TcpClient client;
        readonly Stream stream;
        readonly string file;
        SqliteConnection db;
        long transaction;
        byte packetId;

        public Session(TcpClient client, string file)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.file = file;
        }

        public static SqliteConnection OpenDatabase(string file)
        {
            SqliteConnection db = new SqliteConnection("Data Source=" + file);
            db.Open();
            using (SqliteCommand pragma = new SqliteCommand("PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 10000;", db))
                pragma.ExecuteNonQuery();
            return db;
        }

        public void Run()
        {
            try
            {
                using (db = OpenDatabase(file))
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(out type)) != null)
                    {
                        TdsWriter answer = new TdsWriter();
                        switch (type)
                        {
                            case PreLogin: PreLoginAnswer(answer); break;
                            // Credentials in the login packet are never read, so every login
                            // succeeds; SQL Server would check them and send an error instead of
                            // LOGINACK on failure.
                            case Login: LoginAnswer(answer); break;
                            case Batch: RunBatch(new TdsReader(message), answer); break;
                            case Rpc: RunRpc(new TdsReader(message), answer); break;
                            case TransactionManager: RunTransaction(new TdsReader(message), answer); break;
                            // Requests run to completion before the next message is read, so there
                            // is never a running statement to cancel; SQL Server cancels the
                            // current request, while this stub only acknowledges the attention.
                            case Attention: Done(answer, 0xFD, DoneAttention, 0); break;
                        }
                        Send(answer.ToArray());
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is NotSupportedException)
            {
            }
            finally
            {
                client.Close();
            }
        }

        byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(header, 8))
                    return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(body, body.Length))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) <= 0)
                    return false;
            return true;
        }

        /// <summary>Sends an answer in packets of the negotiated size, each with its own header.</summary>
        void Send(byte[] data)
        {
            int offset = 0;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + size == data.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = ++packetId;
                Array.Copy(data, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < data.Length);
        }

        static void PreLoginAnswer(TdsWriter w)
        {
            // VERSION 10.50.4096, ENCRYPTION not supported, INSTOPT, THREADID (empty), MARS off.
            byte[][] options = { new byte[] { 10, 50, 0x10, 0x00, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Byte((byte)i);
                w.BigEndian16(offset);
                w.BigEndian16(options[i].Length);
                offset += options[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] option in options)
                w.Bytes(option);
        }

        static void LoginAnswer(TdsWriter w)
        {
            // The database is always reported as Comercio, whatever the login asked for, and the
            // packet size is fixed at 4096 rather than the size the client requested.
            EnvChange(w, 1, "Comercio", "master");
            EnvChange(w, 4, "4096", "4096");
            TdsWriter collation = new TdsWriter();
            collation.Byte(7);
            collation.Byte((byte)Collation.Length);
            collation.Bytes(Collation);
            collation.Byte(0);
            w.Byte(0xE3);
            w.Token(collation);

            TdsWriter ack = new TdsWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server");
            ack.Bytes(new byte[] { 10, 50, 0x10, 0x00 });
            w.Byte(0xAD);
            w.Token(ack);
            Done(w, 0xFD, 0, 0);
        }

        static void EnvChange(TdsWriter w, byte type, string value, string old)
        {
            TdsWriter change = new TdsWriter();
            change.Byte(type);
            change.BVarChar(value);
            change.BVarChar(old);
            w.Byte(0xE3);
            w.Token(change);
        }

        static void Done(TdsWriter w, byte token, ushort status, long count, ushort command = 0)
        {
            w.Byte(token);
            w.UInt16(status);
            w.UInt16(command);
            w.Int64(count);
        }

        void RunBatch(TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            Execute(r.Unicode(r.Remaining / 2), new Dictionary<string, object>(), w, 0xFD);
        }

        /// <summary>sp_executesql: the statement, the declarations, then one value per declared name.</summary>
        void RunRpc(TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            int nameLength = r.UInt16();
            string procedure = nameLength == 0xFFFF ? (r.UInt16() == 10 ? "sp_executesql" : "") : r.Unicode(nameLength);
            r.UInt16();
            List<object> values = new List<object>();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            while (r.Remaining > 0)
            {
                string name = r.Unicode(r.Byte());
                r.Byte();
                object value = r.Value();
                if (name.Length > 0 && values.Count >= 2)
                    parameters[name] = value;
                else
                    values.Add(value);
            }
            bool ok = true;
            if (procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && values.Count > 0)
                ok = Execute((string)values[0], parameters, w, 0xFF);
            if (ok)
            {
                w.Byte(0x79);
                w.Int32(0);
            }
            // Only sp_executesql is run. Any other procedure gets an empty DONE with no error,
            // where SQL Server would run the procedure or report it as missing. The return status
            // is always 0.
            Done(w, 0xFE, ok ? (ushort)0 : DoneError, 0);
        }

        void RunTransaction(TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            int request = r.UInt16();
            TdsWriter change = new TdsWriter();
            byte[] descriptor = BitConverter.GetBytes(transaction);
            if (request == 5)
            {
                // The isolation level in the begin request is ignored, and SQLite's BEGIN
                // IMMEDIATE is used for every transaction, unlike SQL Server, which applies the
                // requested level.
                Run("BEGIN IMMEDIATE");
                transaction = DateTime.UtcNow.Ticks;
                change.Byte(8);
                change.Byte(8);
                change.Bytes(BitConverter.GetBytes(transaction));
                change.Byte(0);
            }
            else
            {
                // Every request other than begin (5) and commit (7) is taken as a rollback,
                // including savepoint requests, which SQL Server handles separately.
                Run(request == 7 ? "COMMIT" : "ROLLBACK");
                change.Byte((byte)(request == 7 ? 9 : 10));
                change.Byte(0);
                change.Byte(8);
                change.Bytes(descriptor);
            }
            w.Byte(0xE3);
            w.Token(change);
            Done(w, 0xFD, 0, 0);
        }

        void Run(string sql)
        {
            try
            {
                using (SqliteCommand command = new SqliteCommand(sql, db))
                    command.ExecuteNonQuery();
            }
            catch (SqliteException)
            {
                // A rollback after SQLite has already ended the transaction.
            }
        }

        /// <summary>
        /// Runs each statement of the text and writes its result; a failing statement ends the
        /// batch with an ERROR token.
        /// </summary>
        bool Execute(string sql, Dictionary<string, object> parameters, TdsWriter w, byte doneToken)
        {
            List<string> statements = TSql.Statements(sql);
            for (int s = 0; s < statements.Count; s++)
            {
                // When a statement fails, the rest of the text is not run. SQL Server, for an
                // ordinary severity 16 error, usually ends only that statement and goes on with
                // the batch.
                ushort more = s + 1 < statements.Count ? DoneMore : (ushort)0;
                try
                {
                    using (SqliteCommand command = new SqliteCommand(statements[s], db))
                    {
                        foreach (KeyValuePair<string, object> p in parameters)
                            if (statements[s].IndexOf(p.Key, StringComparison.OrdinalIgnoreCase) >= 0)
                                command.Parameters.AddWithValue(p.Key, p.Value is decimal ? (object)(double)(decimal)p.Value : p.Value);
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.FieldCount == 0)
                            {
                                Done(w, doneToken, (ushort)(DoneCount | more), reader.RecordsAffected);
                                continue;
                            }
                            List<object[]> rows = new List<object[]>();
                            while (reader.Read())
                            {
                                object[] row = new object[reader.FieldCount];
                                reader.GetValues(row);
                                rows.Add(row);
                            }
                            Column[] columns = new Column[reader.FieldCount];
                            for (int i = 0; i < columns.Length; i++)
                                columns[i] = new Column(reader.GetName(i), reader.GetDataTypeName(i), rows, i);
                            Results(w, columns, rows);
                            Done(w, doneToken, (ushort)(DoneCount | more), rows.Count, 0xC1);
                        }
                    }
                }
                catch (SqliteException e)
                {
                    Error(w, e.Message.Replace("\r", "").Replace('\n', ' '));
                    Done(w, doneToken, DoneError, 0);
                    return false;
                }
            }
            if (statements.Count == 0)
                Done(w, doneToken, 0, 0);
            return true;
        }

        static void Error(TdsWriter w, string message)
        {
            TdsWriter error = new TdsWriter();
            // Every failure is reported as error 50000, state 1, severity 16, with SQLite's
            // message text, not the error number and severity that SQL Server would give for the
            // same fault.
            error.Int32(50000);
            error.Byte(1);
            error.Byte(16);
            error.UInt16(message.Length);
            error.Bytes(Encoding.Unicode.GetBytes(message));
            error.BVarChar("SqlServer");
            error.BVarChar("");
            error.Int32(1);
            w.Byte(0xAA);
            w.Token(error);
        }

        static void Results(TdsWriter w, Column[] columns, List<object[]> rows)
        {
            w.Byte(0x81);
            w.UInt16(columns.Length);
            foreach (Column column in columns)
            {
                w.Int32(0);
                w.UInt16(0x0001);
                column.WriteTypeInfo(w);
                w.BVarChar(column.Name);
            }
            foreach (object[] row in rows)
            {
                w.Byte(0xD1);
                for (int i = 0; i < columns.Length; i++)
                    columns[i].WriteValue(w, row[i]);
            }
        }
    }

    /// <summary>A result column, typed from its declared type, else from its values.</summary>
    public class Column
    {
        public readonly string Name;
        readonly byte type;
        readonly byte precision, scale;

        public Column(string name, string declared, List<object[]> rows, int index)
        {
            Name = name;
            string t = (declared ?? "").ToUpperInvariant();
            object sample = null;
            foreach (object[] row in rows)
                if (!(row[index] is DBNull))
                {
                    sample = row[index];
                    break;
                }
            if (t.StartsWith("DECIMAL") || t.StartsWith("NUMERIC") || t.Contains("MONEY") || (t == "" && sample is decimal))
            {
                type = 0x6A;
                string[] ps = t.Contains("(") ? t.Substring(t.IndexOf('(') + 1).TrimEnd(')').Split(',') : new[] { "18", "4" };
                precision = byte.Parse(ps[0]);
                scale = ps.Length > 1 ? byte.Parse(ps[1]) : (byte)0;
            }
            else if (t == "BIT" || t == "BOOLEAN" || (t == "" && sample is bool))
                type = 0x68;
            else if (t == "INT" || t == "INTEGER" || t == "SMALLINT" || t == "TINYINT" || (t == "" && sample is long && (long)sample >= int.MinValue && (long)sample <= int.MaxValue))
                type = 0x26;
            else if (t.Contains("INT") || (t == "" && sample is long))
                type = 0x7F;
            else if (t.Contains("FLOAT") || t.Contains("REAL") || t.Contains("DOUBLE") || (t == "" && sample is double))
                type = 0x6D;
            else if (t.Contains("BINARY") || t.Contains("BLOB") || (t == "" && sample is byte[]))
                type = 0xA5;
            else
                type = 0xE7;
        }

        public void WriteTypeInfo(TdsWriter w)
        {
            switch (type)
            {
                case 0x6A: w.Byte(0x6A); w.Byte(17); w.Byte(precision); w.Byte(scale); break;
                case 0x68: w.Byte(0x68); w.Byte(1); break;
                case 0x26: w.Byte(0x26); w.Byte(4); break;
                case 0x7F: w.Byte(0x26); w.Byte(8); break;
                case 0x6D: w.Byte(0x6D); w.Byte(8); break;
                case 0xA5: w.Byte(0xA5); w.UInt16(8000); break;
                // Every text column is described as nvarchar(8000) with one fixed collation, and
                // every binary column as varbinary(8000), whatever its declared length; SQL Server
                // reports each column's real type and length.
                default: w.Byte(0xE7); w.UInt16(8000); w.Bytes(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
            }
        }

        public void WriteValue(TdsWriter w, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (type)
            {
                case 0x6A:
                    if (isNull) { w.Byte(0); break; }
                    decimal d = Convert.ToDecimal(value);
                    decimal scaled = decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, scale));
                    int[] bits = decimal.GetBits(scaled);
                    w.Byte(17);
                    w.Byte((byte)(d < 0 ? 0 : 1));
                    w.Int32(bits[0]); w.Int32(bits[1]); w.Int32(bits[2]); w.Int32(0);
                    break;
                case 0x68:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte(1); w.Byte((byte)(Convert.ToBoolean(value) ? 1 : 0));
                    break;
                case 0x26:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte(4); w.Int32(Convert.ToInt32(value));
                    break;
                case 0x7F:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte(8); w.Int64(Convert.ToInt64(value));
                    break;
                case 0x6D:
                    if (isNull) { w.Byte(0); break; }
                    w.Byte(8); w.Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
                    break;
                default:
                    if (isNull) { w.UInt16(0xFFFF); break; }
                    byte[] bytes = type == 0xA5 ? (byte[])value : Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    w.UInt16(bytes.Length); w.Bytes(bytes);
                    break;
            }
        }
    }

    public class TdsWriter
    {
        readonly MemoryStream data = new MemoryStream();

        public void Byte(byte b) => data.WriteByte(b);
        public void Bytes(byte[] b) => data.Write(b, 0, b.Length);
        public void UInt16(int v) => Bytes(BitConverter.GetBytes((ushort)v));
        public void Int32(int v) => Bytes(BitConverter.GetBytes(v));
        public void Int64(long v) => Bytes(BitConverter.GetBytes(v));
        public void BigEndian16(int v) { Byte((byte)(v >> 8)); Byte((byte)v); }
        public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        /// <summary>A token body preceded by its 2-byte length.</summary>
        public void Token(TdsWriter body) { UInt16((int)body.data.Length); Bytes(body.ToArray()); }
        public byte[] ToArray() => data.ToArray();
    }

    public class TdsReader
    {
        readonly byte[] data;
        int position;

        public TdsReader(byte[] data)
        {
            this.data = data;
        }

        public int Remaining => data.Length - position;
        public byte Byte() => data[position++];
        public int UInt16() { position += 2; return BitConverter.ToUInt16(data, position - 2); }
        public byte[] Bytes(int count) { byte[] b = new byte[count]; Array.Copy(data, position, b, 0, count); position += count; return b; }
        public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
        public void SkipAllHeaders() { position += BitConverter.ToInt32(data, position); }

        /// <summary>A parameter of a type that the callers send: its TYPE_INFO, then its value.</summary>
        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: case 0x68:
                    {
                        Byte();
                        int length = Byte();
                        if (length == 0)
                            return DBNull.Value;
                        byte[] b = Bytes(length);
                        if (type == 0x68) return b[0] != 0;
                        return length == 1 ? b[0] : length == 2 ? BitConverter.ToInt16(b, 0) : length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                    }
                case 0x6A: case 0x6C:
                    {
                        Byte();
                        Byte();
                        byte scale = Byte();
                        int length = Byte();
                        if (length == 0)
                            return DBNull.Value;
                        bool positive = Byte() == 1;
                        byte[] m = Bytes(length - 1);
                        byte[] full = new byte[16];
                        Array.Copy(m, full, Math.Min(16, m.Length));
                        decimal d = new decimal(BitConverter.ToInt32(full, 0), BitConverter.ToInt32(full, 4), BitConverter.ToInt32(full, 8), !positive, scale);
                        return d;
                    }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                    {
                        int max = UInt16();
                        bool text = type != 0xA5 && type != 0xAD;
                        if (text)
                            Bytes(5);
                        byte[] b;
                        if (max == 0xFFFF)
                        {
                            long total = BitConverter.ToInt64(Bytes(8), 0);
                            if (total == -1)
                                return DBNull.Value;
                            MemoryStream plp = new MemoryStream();
                            for (int chunk; (chunk = BitConverter.ToInt32(Bytes(4), 0)) > 0;)
                                plp.Write(Bytes(chunk), 0, chunk);
                            b = plp.ToArray();
                        }
                        else
                        {
                            int length = UInt16();
                            if (length == 0xFFFF)
                                return DBNull.Value;
                            b = Bytes(length);
                        }
                        if (!text) return b;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.GetEncoding(1252).GetString(b);
                    }
                default:
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            }
        }
    }
}
