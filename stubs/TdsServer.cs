// Stand-in for the SQL Server that holds the scanner's statistics database: a TCP listener on a
// loopback port that speaks the part of TDS that System.Data.SqlClient uses here (pre-login without
// encryption, login, SQL batch, rows, errors) and runs each batch on a SQLite database file.
// Every value goes back as NVARCHAR text, NULL as NULL; a failing statement comes back as an error.
// Start: mono Stubs.exe PORT DATABASE_FILE [SCRIPT.sql ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsServer : IDisposable
    {
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly TcpListener listener;
        private readonly string connectionString;
        private readonly object databaseLock = new object();
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public TdsServer(int port, string databaseFile)
        {
            connectionString = "Data Source=" + databaseFile;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Stubs.exe PORT DATABASE_FILE [SCRIPT.sql ...]");
                Environment.Exit(2);
            }
            var server = new TdsServer(int.Parse(args[0]), args[1]);
            for (int i = 2; i < args.Length; i++)
                server.Execute(File.ReadAllText(args[i]));
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}, database {1}", server.Port, args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Runs statements on the database file directly, as the .sql files given at start.
        /// </summary>
        public void Execute(string sql)
        {
            lock (databaseLock)
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (var command = new SqliteCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }

        public void Start()
        {
            listener.Start();
            var thread = new Thread(AcceptClients);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Stops listening and drops the open connections, as a server that goes down.
        /// </summary>
        public void Dispose()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
            }
        }

        private void AcceptClients()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    var thread = new Thread(() => Serve(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while (ReadMessage(stream, out type, out message))
                    {
                        // Only pre-login, login and SQL batch messages are served. RPC requests
                        // get an error here, and SqlClient sends those for parameterized commands;
                        // SQL Server would run them. Attention messages, which cancel a command,
                        // also get an error here, where SQL Server would acknowledge them.
                        if (type == 0x12)
                            Send(stream, PreLoginResponse());
                        else if (type == 0x10)
                            Send(stream, LoginResponse());
                        else if (type == 0x01)
                        {
                            int headersLength = BitConverter.ToInt32(message, 0);
                            Send(stream, RunBatch(Encoding.Unicode.GetString(message, headersLength, message.Length - headersLength)));
                        }
                        else
                            Send(stream, ErrorResponse("Unsupported TDS message type " + type));
                    }
                }
                catch (Exception exception) when (exception is IOException || exception is ObjectDisposedException)
                {
                    // The client went away, or the server was stopped.
                }
            }
        }

        private static bool ReadMessage(Stream stream, out byte type, out byte[] message)
        {
            var body = new MemoryStream();
            var header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(stream, header, 8))
                {
                    message = null;
                    return false;
                }
                type = header[0];
                var payload = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, payload, payload.Length))
                {
                    message = null;
                    return false;
                }
                body.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0)
                {
                    message = body.ToArray();
                    return true;
                }
            }
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        private static void Send(Stream stream, byte[] message)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(PacketSize - 8, message.Length - offset);
                bool last = offset + length == message.Length;
                var packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetId++;
                Array.Copy(message, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < message.Length);
            stream.Flush();
        }

        private static byte[] PreLoginResponse()
        {
            // Options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID (empty), MARS.
            byte[][] data = { new byte[] { 10, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var options = new MemoryStream();
            var values = new MemoryStream();
            int offset = data.Length * 5 + 1;
            for (int token = 0; token < data.Length; token++)
            {
                options.Write(new byte[] { (byte)token, (byte)(offset >> 8), (byte)offset, 0, (byte)data[token].Length }, 0, 5);
                values.Write(data[token], 0, data[token].Length);
                offset += data[token].Length;
            }
            options.WriteByte(0xFF);
            values.WriteTo(options);
            return options.ToArray();
        }

        /// <summary>
        /// Any login is accepted without checking user or password, unlike SQL Server.
        /// </summary>
        private static byte[] LoginResponse()
        {
            var tokens = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            var change = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            change.Write((byte)1);
            WriteBVarChar(change, "statistics");
            WriteBVarChar(change, "master");
            WriteToken(tokens, 0xE3, change);
            change = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            change.Write((byte)7);
            change.Write((byte)Collation.Length);
            change.Write(Collation);
            change.Write((byte)0);
            WriteToken(tokens, 0xE3, change);
            var ack = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            ack.Write((byte)1);
            ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(ack, "SQL Server stand-in");
            ack.Write(new byte[] { 10, 0, 0, 0 });
            WriteToken(tokens, 0xAD, ack);
            WriteDone(tokens, 0x00, 0, 0);
            return ((MemoryStream)tokens.BaseStream).ToArray();
        }

        private byte[] RunBatch(string sql)
        {
            var tokens = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            try
            {
                // Each batch opens a new SQLite connection, so nothing a batch sets up, such as a
                // temporary table or an open transaction, lasts into the next as it would in a SQL
                // Server session. The text is run in SQLite's SQL dialect, not Transact-SQL.
                lock (databaseLock)
                using (var connection = new SqliteConnection(connectionString))
                {
                    connection.Open();
                    using (var command = new SqliteCommand(sql, connection))
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.FieldCount == 0)
                        {
                            WriteDone(tokens, 0x10, 0xC3, Math.Max(0, reader.RecordsAffected));
                        }
                        else
                        {
                            WriteColumns(tokens, reader);
                            long rows = 0;
                            // Only the first result set is sent, since the reader is never moved
                            // to the next one. SQL Server returns a result set for each statement
                            // of the batch.
                            while (reader.Read())
                            {
                                WriteRow(tokens, reader);
                                rows++;
                            }
                            WriteDone(tokens, 0x10, 0xC1, rows);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                return ErrorResponse(exception.Message);
            }
            return ((MemoryStream)tokens.BaseStream).ToArray();
        }

        private static void WriteColumns(BinaryWriter tokens, SqliteDataReader reader)
        {
            tokens.Write((byte)0x81);
            tokens.Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                tokens.Write(0);                // user type
                tokens.Write((ushort)0x0001);   // flags: nullable
                tokens.Write((byte)0xE7);       // NVARCHAR
                tokens.Write((ushort)8000);
                tokens.Write(Collation);
                WriteBVarChar(tokens, reader.GetName(i));
            }
        }

        private static void WriteRow(BinaryWriter tokens, SqliteDataReader reader)
        {
            tokens.Write((byte)0xD1);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                object value = reader.GetValue(i);
                if (value == DBNull.Value)
                {
                    tokens.Write((ushort)0xFFFF);
                    continue;
                }
                string text = value is DateTime
                    ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                byte[] bytes = Encoding.Unicode.GetBytes(text);
                tokens.Write((ushort)bytes.Length);
                tokens.Write(bytes);
            }
        }

        private static byte[] ErrorResponse(string message)
        {
            var tokens = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            var error = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
            // Every failure carries error number 50000, whatever its cause, where SQL Server gives
            // each error its own number.
            error.Write(50000);
            error.Write((byte)1);   // state
            error.Write((byte)16);  // class: an error in the statement
            error.Write((ushort)message.Length);
            error.Write(Encoding.Unicode.GetBytes(message));
            WriteBVarChar(error, "SQL Server stand-in");
            WriteBVarChar(error, "");
            error.Write(1);
            WriteToken(tokens, 0xAA, error);
            WriteDone(tokens, 0x02, 0, 0);
            return ((MemoryStream)tokens.BaseStream).ToArray();
        }

        private static void WriteToken(BinaryWriter tokens, byte token, BinaryWriter content)
        {
            byte[] bytes = ((MemoryStream)content.BaseStream).ToArray();
            tokens.Write(token);
            tokens.Write((ushort)bytes.Length);
            tokens.Write(bytes);
        }

        private static void WriteDone(BinaryWriter tokens, ushort status, ushort command, long rows)
        {
            tokens.Write((byte)0xFD);
            tokens.Write(status);
            tokens.Write(command);
            tokens.Write(rows);
        }

        private static void WriteBVarChar(BinaryWriter writer, string text)
        {
            writer.Write((byte)text.Length);
            writer.Write(Encoding.Unicode.GetBytes(text));
        }
    }
}
