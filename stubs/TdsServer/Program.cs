// Stand-in for SQL Server: a small TDS server that runs the application's SQL on SQLite.
//
//   dotnet TdsServer.dll --port 14330 --database /path/app.db --scripts db
//
// If the database file does not exist it is created and every *.sql in the scripts folder is run, in name
// order, in batches separated by lines holding only GO. Listens on 127.0.0.1 only; clients connect with
// "Data Source=127.0.0.1,14330;...;Encrypt=false" and any SQL login.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace TdsServer;

static class Program
{
    static int Main(string[] args)
    {
        string Option(string name) => Array.IndexOf(args, name) is int i and >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        string database = Option("--database");
        if (database == null || !int.TryParse(Option("--port") ?? "14330", out int port))
        {
            Console.Error.WriteLine("usage: TdsServer --port 14330 --database app.db [--scripts folder]");
            return 2;
        }
        Database db;
        try
        {
            db = new Database(database, Option("--scripts"));
        }
        catch (InvalidDataException e)
        {
            Console.Error.WriteLine("script failed: " + e.Message);
            return 1;
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, db).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection: reads request messages and answers each one.</summary>
sealed class Session(TcpClient client, Database db)
{
    const byte SqlBatch = 1, Rpc = 3, Attention = 6, Login7 = 16, PreLogin = 18;
    const int ExecuteSqlProcId = 10;

    readonly NetworkStream _stream = client.GetStream();
    readonly SessionOptions _options = new();
    int _packetSize = 4096;

    public void Run()
    {
        client.NoDelay = true;
        try
        {
            while (true)
            {
                var (type, message) = ReadMessage();
                var w = new TdsWriter();
                try
                {
                    Handle(type, message, w);
                }
                catch (Exception e)
                {
                    w = new TdsWriter();
                    w.Error(50000, e.Message);
                    w.DoneToken(TdsWriter.Done, TdsWriter.DoneError);
                }
                Send(w.ToArray());
            }
        }
        catch (Exception e) when (e is IOException or SocketException)
        {
        }
        finally
        {
            client.Dispose();
        }
    }

    /// <summary>Reads packets up to the one marked end-of-message; the RESETCONNECTION bit is ignored.</summary>
    (byte Type, byte[] Message) ReadMessage()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        do
        {
            _stream.ReadExactly(header);
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            _stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 0x01) == 0);
        return (header[0], message.ToArray());
    }

    /// <summary>Sends a response as tabular-result packets of the negotiated size.</summary>
    void Send(byte[] data)
    {
        var packet = new byte[_packetSize];
        int position = 0;
        byte id = 1;
        do
        {
            int length = Math.Min(_packetSize - 8, data.Length - position);
            bool last = position + length == data.Length;
            packet[0] = 4;
            packet[1] = last ? (byte)1 : (byte)0;
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            packet[6] = id++;
            Array.Copy(data, position, packet, 8, length);
            _stream.Write(packet, 0, length + 8);
            position += length;
        } while (position < data.Length);
    }

    void Handle(byte type, byte[] message, TdsWriter w)
    {
        switch (type)
        {
            case PreLogin:
                AnswerPreLogin(w);
                break;
            case Login7:
                AnswerLogin(message, w);
                break;
            case SqlBatch:
                var r = new TdsReader(message);
                r.SkipAllHeaders();
                db.Execute(Encoding.Unicode.GetString(message, r.Position, message.Length - r.Position), [], _options, w, inProc: false);
                break;
            case Rpc:
                AnswerRpc(message, w);
                break;
            case Attention:
                w.DoneToken(TdsWriter.Done, TdsWriter.DoneAttn);
                break;
            default:
                throw new NotSupportedException($"TDS message type {type} is not supported.");
        }
    }

    /// <summary>PRELOGIN answer: version 15.0.2000, no encryption, default instance, no MARS.</summary>
    static void AnswerPreLogin(TdsWriter w)
    {
        var options = new (byte Token, byte[] Data)[]
        {
            (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), // VERSION
            (1, new byte[] { 2 }),                       // ENCRYPTION: ENCRYPT_NOT_SUP
            (2, new byte[] { 0 }),                       // INSTOPT
            (3, Array.Empty<byte>()),                    // THREADID
            (4, new byte[] { 0 }),                       // MARS off
        };
        int offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            w.U8(token);
            w.U8((byte)(offset >> 8));
            w.U8((byte)offset);
            w.U8(0);
            w.U8((byte)data.Length);
            offset += data.Length;
        }
        w.U8(0xFF);
        foreach (var (_, data) in options) w.Bytes(data);
    }

    /// <summary>LOGIN7 answer: any login is accepted; the client's database and packet size are taken.</summary>
    void AnswerLogin(byte[] message, TdsWriter w)
    {
        var r = new TdsReader(message, 8);
        int packetSize = r.I32();
        r.Position = 68;
        int databaseOffset = r.U16(), databaseLength = r.U16();
        r.Position = databaseOffset;
        string database = databaseLength > 0 ? r.UcsString(databaseLength) : "master";
        if (packetSize <= 0) packetSize = 4096;  // 0 asks for the server's default
        packetSize = Math.Clamp(packetSize, 512, 32767);

        w.EnvChange(1, database, "master");
        w.EnvChangeCollation();
        w.EnvChange(4, packetSize.ToString(), _packetSize.ToString());
        w.LoginAck();
        w.DoneToken(TdsWriter.Done, 0);
        _packetSize = packetSize;
    }

    /// <summary>
    /// RPC requests, possibly several in one message separated by the batch flag. Only sp_executesql is known;
    /// each call gets its results, RETURNSTATUS and DONEPROC (with the error bit after an ERROR).
    /// </summary>
    void AnswerRpc(byte[] message, TdsWriter w)
    {
        var r = new TdsReader(message);
        r.SkipAllHeaders();
        while (!r.AtEnd)
        {
            int nameLength = r.U16();
            string procedure = nameLength == 0xFFFF ? (r.U16() == ExecuteSqlProcId ? "sp_executesql" : "#proc") : r.UcsString(nameLength);
            r.U16(); // option flags
            var parameters = new List<(string Name, object Value)>();
            while (!r.AtEnd && r.Peek is not (0xFF or 0xFE or 0x80))
            {
                string name = r.BVarChar();
                r.U8(); // status flags
                parameters.Add((name, ToSqlite(r.ReadParameterValue())));
            }
            if (!r.AtEnd) r.U8(); // batch flag

            bool ok;
            if (!procedure.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase) || parameters.Count == 0)
            {
                w.Error(2812, $"Could not find stored procedure '{procedure}'.");
                ok = false;
            }
            else
            {
                ok = db.Execute((string)parameters[0].Value, parameters.Skip(2).ToList(), _options, w, inProc: true);
            }
            w.ReturnStatus(ok ? 0 : -6);
            w.DoneToken(TdsWriter.DoneProc, ok ? (ushort)0 : TdsWriter.DoneError);
        }
    }

    /// <summary>A parameter value as SQLite stores it: dates as sortable text, bits as 1/0.</summary>
    static object ToSqlite(object v) => v switch
    {
        null => DBNull.Value,
        DateTime d => ColumnType.Canonical(d),
        bool b => b ? 1L : 0L,
        byte or short or int => Convert.ToInt64(v),
        float f => (double)f,
        decimal m => (double)m,
        Guid or TimeSpan => v.ToString(),
        _ => v,
    };
}
