// SqlServerStub: a stand-in for SQL Server, not SQL Server itself. No SQL Server can run here, so this small
// server speaks just enough of the TDS protocol to ERPManager's own SqlClient (PRELOGIN without TLS, LOGIN7,
// SQL batches, transaction requests) and hands the SQL to SQLite, which stores and queries the data.
// Sign-in is not checked: any user and password are accepted.
// Usage: SqlServerStub <port> <database file>   (listens on 127.0.0.1 only; a new file is filled from erp.sql)
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// Creates the SQLite file from erp.sql when it does not exist. It then serves each TCP connection
// on its own background thread with a TdsSession, which reads TDS requests, runs their SQL on
// SQLite and writes the replies.
if (args.Length != 2)
{
    Console.Error.WriteLine("usage: SqlServerStub <port> <database file>");
    return 2;
}
string connString = new SqliteConnectionStringBuilder { DataSource = args[1] }.ToString();
if (!File.Exists(args[1]))
{
    using var db = new SqliteConnection(connString);
    db.Open();
    using var cmd = db.CreateCommand();
    cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "erp.sql"));
    cmd.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("SqlServerStub listening on 127.0.0.1:" + args[0]);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    new Thread(() => new TdsSession(client, connString).Run()) { IsBackground = true }.Start();
}

class TdsSession
{
    // SQL Server's catalog view, answered from SQLite's own catalog.
    const string Columns = "(SELECT m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION"
        + " FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table')";
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static int openCount;

    readonly TcpClient client;
    readonly NetworkStream net;
    readonly SqliteConnection db;
    SqliteTransaction tx;
    long txId;
    byte packetId;

    public TdsSession(TcpClient client, string connString)
    {
        this.client = client;
        net = client.GetStream();
        db = new SqliteConnection(connString);
    }

    public void Run()
    {
        Console.WriteLine("connection opened (" + Interlocked.Increment(ref openCount) + " open)");
        try
        {
            db.Open();
            while (ReadMessage(out byte type, out byte status, out byte[] data))
            {
                if ((status & 0x08) != 0)
                    Rollback(); // reset connection: a pooled connection is reused
                var o = new MemoryStream();
                switch (type)
                {
                    case 0x12: PreLogin(o); break;
                    case 0x10: LoginAck(o); break;
                    case 0x01: Batch(o, Encoding.Unicode.GetString(data, Headers(data), data.Length - Headers(data))); break;
                    case 0x0E: Transaction(o, data); break;
                    case 0x06: Done(o, 0x20, 0); break;
                    default: Error(o, "unsupported request type " + type); break;
                }
                Send(o.ToArray());
            }
        }
        catch (IOException) { }
        finally
        {
            Rollback();
            db.Dispose();
            client.Close();
            Console.WriteLine("connection closed (" + Interlocked.Decrement(ref openCount) + " open)");
        }
    }

    // Joins the packets of one request; false when the client has closed the socket.
    bool ReadMessage(out byte type, out byte status, out byte[] data)
    {
        var message = new MemoryStream();
        byte[] header = new byte[8];
        type = status = 0;
        for (bool first = true; ; first = false)
        {
            if (!ReadFull(header))
            {
                data = null;
                return false;
            }
            if (first)
            {
                type = header[0];
                status = header[1];
            }
            byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadFull(payload))
                throw new IOException("connection closed in a packet");
            message.Write(payload);
            if ((header[1] & 0x01) != 0)
                break;
        }
        data = message.ToArray();
        return true;
    }

    bool ReadFull(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = net.Read(buffer, read, buffer.Length - read)) == 0)
                return false;
        return true;
    }

    void Send(byte[] message)
    {
        const int max = 8000 - 8;
        for (int at = 0; at < message.Length || at == 0; at += max)
        {
            int n = Math.Min(max, message.Length - at);
            bool last = at + n >= message.Length;
            net.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, packetId++, 0 });
            net.Write(message, at, n);
            if (last)
                break;
        }
    }

    static int Headers(byte[] data) => BitConverter.ToInt32(data, 0); // length of ALL_HEADERS

    static void PreLogin(MemoryStream o)
    {
        // VERSION, ENCRYPTION = 0x02 (not supported: no TLS), INSTOPT, MARS off
        byte[] tokens = { 0, 1, 2, 4 };
        byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        int offset = tokens.Length * 5 + 1;
        for (int i = 0; i < tokens.Length; i++)
        {
            o.Write(new byte[] { tokens[i], (byte)(offset >> 8), (byte)offset, 0, (byte)values[i].Length });
            offset += values[i].Length;
        }
        o.WriteByte(0xFF);
        foreach (byte[] v in values)
            o.Write(v);
    }

    static void LoginAck(MemoryStream o)
    {
        var ack = new MemoryStream();
        ack.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 });
        BVarChar(ack, "SqlServerStub");
        ack.Write(new byte[] { 15, 0, 0, 0 });
        Token(o, 0xAD, ack);
        Done(o, 0, 0);
    }

    void Batch(MemoryStream o, string sql)
    {
        try
        {
            using var cmd = db.CreateCommand();
            cmd.Transaction = tx;
            // Only information_schema.columns is rewritten; the rest of the batch reaches SQLite
            // as it is, so T-SQL that SQLite does not know fails here, unlike SQL Server.
            cmd.CommandText = Regex.Replace(sql, @"information_schema\.columns", Columns, RegexOptions.IgnoreCase);
            using var reader = cmd.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0)
                    continue;
                ColMetadata(o, reader);
                long rows = 0;
                for (; reader.Read(); rows++)
                    Row(o, reader);
                Done(o, 0x11, rows); // DONE_MORE | DONE_COUNT
            } while (reader.NextResult());
            Done(o, 0x10, Math.Max(reader.RecordsAffected, 0));
        }
        catch (SqliteException e)
        {
            Error(o, e.Message);
        }
    }

    // Every column is NVARCHAR(MAX).
    static void ColMetadata(MemoryStream o, SqliteDataReader reader)
    {
        o.WriteByte(0x81);
        U16(o, reader.FieldCount);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            o.Write(new byte[] { 0, 0, 0, 0, 0x01, 0x00, 0xE7, 0xFF, 0xFF }); // user type, nullable, NVARCHAR(MAX)
            o.Write(Collation);
            BVarChar(o, reader.GetName(i));
        }
    }

    static void Row(MemoryStream o, SqliteDataReader reader)
    {
        o.WriteByte(0xD1);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            if (reader.IsDBNull(i))
            {
                o.Write(BitConverter.GetBytes(ulong.MaxValue));
                continue;
            }
            // Numbers and dates arrive at SqlClient as strings, not in the column's own SQL Server
            // type.
            byte[] value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
            o.Write(BitConverter.GetBytes((ulong)value.Length));
            if (value.Length > 0)
            {
                U32(o, value.Length);
                o.Write(value);
            }
            U32(o, 0);
        }
    }

    // TM request: 5 begin, 7 commit, 8 rollback, on this connection's SQLite transaction.
    void Transaction(MemoryStream o, byte[] data)
    {
        // Only the request code is read; the isolation level and transaction name that SQL Server
        // takes with a begin request are ignored.
        int request = BitConverter.ToUInt16(data, Headers(data));
        var env = new MemoryStream();
        try
        {
            if (request == 5)
            {
                Rollback();
                tx = db.BeginTransaction();
                env.Write(new byte[] { 8, 8 });
                env.Write(BitConverter.GetBytes(++txId));
                env.WriteByte(0);
            }
            else if (request == 7 || request == 8)
            {
                if (request == 7 && tx != null)
                {
                    tx.Commit();
                    tx = null;
                }
                Rollback();
                env.Write(new byte[] { (byte)(request == 7 ? 9 : 10), 0, 8 });
                env.Write(BitConverter.GetBytes(txId));
            }
            else
            {
                Error(o, "unsupported transaction request " + request);
                return;
            }
        }
        catch (SqliteException e)
        {
            Error(o, e.Message);
            return;
        }
        Token(o, 0xE3, env);
        Done(o, 0, 0);
    }

    void Rollback()
    {
        if (tx == null)
            return;
        tx.Rollback();
        tx.Dispose();
        tx = null;
    }

    // ERROR token (class 16) and DONE_ERROR; the connection stays usable.
    static void Error(MemoryStream o, string message)
    {
        var e = new MemoryStream();
        // Every error has number 50000 and class 16 and carries SQLite's message, unlike SQL
        // Server, which reports each error with its own number and text.
        U32(e, 50000);
        e.Write(new byte[] { 1, 16 }); // state, class 16
        U16(e, message.Length);
        e.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(e, "SqlServerStub");
        BVarChar(e, "");
        U32(e, 1);
        Token(o, 0xAA, e);
        Done(o, 0x02, 0); // DONE_ERROR
    }

    static void Done(MemoryStream o, int status, long count)
    {
        o.WriteByte(0xFD);
        U16(o, status);
        U16(o, 0);
        o.Write(BitConverter.GetBytes(count));
    }

    static void Token(MemoryStream o, byte token, MemoryStream body)
    {
        o.WriteByte(token);
        U16(o, (int)body.Length);
        body.WriteTo(o);
    }

    static void BVarChar(MemoryStream o, string s)
    {
        o.WriteByte((byte)s.Length);
        o.Write(Encoding.Unicode.GetBytes(s));
    }

    static void U16(MemoryStream o, int v) => o.Write(BitConverter.GetBytes((ushort)v));

    static void U32(MemoryStream o, int v) => o.Write(BitConverter.GetBytes(v));
}
