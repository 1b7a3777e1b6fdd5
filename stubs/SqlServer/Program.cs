// Stand-in for SQL Server, which can't be had on these machines. It listens on 127.0.0.1 at the port it is
// given and speaks the part of TDS 7.4 that Mono's SqlClient uses: PRELOGIN (answering that encryption is not
// supported), LOGIN7 (any login is taken) and RPC calls of a stored procedure by name with NVARCHAR parameters.
// Each call is handed on to MariaDB as CALL of the procedure of that name, binding each @NAME to the procedure's
// parameter of the same name (NULL to those not sent); every result set goes back as NVARCHAR columns, and a
// MariaDB error as a TDS error.
// Usage: SqlServer <port> <MariaDB connection string>
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

int port = int.Parse(args[0]);
string mariaDb = args[1];
TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    _ = Task.Run(() => Tds.Serve(client, mariaDb));
}

static class Tds
{
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public static void Serve(TcpClient client, string mariaDb)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] message = ReadMessage(stream, out type);
                    if (type == 0x12) Send(stream, PreLoginResponse());
                    else if (type == 0x10) Send(stream, LoginResponse());
                    else if (type == 0x03) Send(stream, Call(message, mariaDb));
                    else if (type == 0x06) Send(stream, Done(0xFD, 0x0020, 0));
                    else
                    {
                        Console.Error.WriteLine("Message of type 0x" + type.ToString("X2") + " not served: " + Convert.ToHexString(message));
                        // SQL batches and every other message type get this error instead of being
                        // run, unlike SQL Server, which executes a batch.
                        Send(stream, Error("Only stored procedure calls are served here."));
                    }
                }
            }
            catch (EndOfStreamException) { }
            catch (IOException) { }
        }
    }

    static byte[] ReadMessage(Stream stream, out byte type)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        do
        {
            stream.ReadExactly(header);
            byte[] data = new byte[((header[2] << 8) | header[3]) - 8];
            stream.ReadExactly(data);
            message.Write(data);
        } while ((header[1] & 0x01) == 0);
        type = header[0];
        return message.ToArray();
    }

    static void Send(Stream stream, byte[] payload)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(PacketSize - 8, payload.Length - offset);
            bool last = offset + length == payload.Length;
            byte[] header = { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 };
            stream.Write(header);
            stream.Write(payload, offset, length);
            offset += length;
        } while (offset < payload.Length);
        stream.Flush();
    }

    static byte[] PreLoginResponse()
    {
        // VERSION, ENCRYPTION (2: not supported), INSTOPT (0: instance matches), MARS (0: off), terminator.
        return new byte[]
        {
            0x00, 0, 21, 0, 6,  0x01, 0, 27, 0, 1,  0x02, 0, 28, 0, 1,  0x04, 0, 29, 0, 1,  0xFF,
            11, 0, 0, 0, 0, 0,  0x02,  0x00,  0x00
        };
    }

    static byte[] LoginResponse()
    {
        MemoryStream response = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(response);
        // The database is always reported as BACK_END, whichever one LOGIN7 named, whereas SQL
        // Server switches to the database the login asks for.
        EnvChange(writer, 1, BVarChar("BACK_END"), BVarChar("master"));
        EnvChange(writer, 7, Concat(new byte[] { 5 }, Collation), new byte[] { 0 });
        // The packet size this server sends with is fixed at 4096, where SQL Server answers with
        // the size the client asked for at login.
        EnvChange(writer, 4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
        byte[] loginAck = Concat(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04 }, BVarChar("SQL Server stand-in"), new byte[] { 11, 0, 0, 0 });
        writer.Write((byte)0xAD);
        writer.Write((ushort)loginAck.Length);
        writer.Write(loginAck);
        writer.Write(Done(0xFD, 0, 0));
        return response.ToArray();
    }

    static void EnvChange(BinaryWriter writer, byte type, byte[] newValue, byte[] oldValue)
    {
        writer.Write((byte)0xE3);
        writer.Write((ushort)(1 + newValue.Length + oldValue.Length));
        writer.Write(type);
        writer.Write(newValue);
        writer.Write(oldValue);
    }

    static byte[] Call(byte[] message, string mariaDb)
    {
        try
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(message));
            reader.ReadBytes(reader.ReadInt32() - 4); // ALL_HEADERS
            ushort nameLength = reader.ReadUInt16();
            if (nameLength == 0xFFFF) throw new NotSupportedException("Procedures are called here by name only.");
            string procedure = Encoding.Unicode.GetString(reader.ReadBytes(nameLength * 2));
            reader.ReadUInt16(); // option flags
            Dictionary<string, object> sent = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (reader.BaseStream.Position < message.Length)
            {
                string name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2)).TrimStart('@');
                reader.ReadByte(); // status flags
                if (reader.ReadByte() != 0xE7) throw new NotSupportedException("Parameter @" + name + " is not NVARCHAR.");
                ushort maxLength = reader.ReadUInt16();
                reader.ReadBytes(5); // collation
                sent[name] = maxLength == 0xFFFF ? ReadPlp(reader) : ReadShortValue(reader);
            }
            return RunOnMariaDb(procedure, sent, mariaDb);
        }
        catch (Exception ex) when (ex is MySqlException || ex is NotSupportedException)
        {
            return Error(ex.Message);
        }
    }

    static object ReadShortValue(BinaryReader reader)
    {
        ushort length = reader.ReadUInt16();
        return length == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(reader.ReadBytes(length));
    }

    static object ReadPlp(BinaryReader reader)
    {
        if (reader.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
        MemoryStream value = new MemoryStream();
        for (uint chunk = reader.ReadUInt32(); chunk != 0; chunk = reader.ReadUInt32())
            value.Write(reader.ReadBytes((int)chunk));
        return Encoding.Unicode.GetString(value.ToArray());
    }

    static byte[] RunOnMariaDb(string procedure, Dictionary<string, object> sent, string mariaDb)
    {
        using MySqlConnection connection = new MySqlConnection(mariaDb);
        connection.Open();
        List<string> parameters = new List<string>();
        using (MySqlCommand lookup = new MySqlCommand("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @procedure ORDER BY ORDINAL_POSITION", connection))
        {
            lookup.Parameters.AddWithValue("@procedure", procedure);
            using MySqlDataReader names = lookup.ExecuteReader();
            while (names.Read()) parameters.Add(names.GetString(0));
        }
        using MySqlCommand call = new MySqlCommand("CALL `" + procedure.Replace("`", "``") + "`(" + string.Join(", ", parameters.Select((_, i) => "@p" + i)) + ")", connection);
        for (int i = 0; i < parameters.Count; i++)
            call.Parameters.AddWithValue("@p" + i, sent.TryGetValue(parameters[i], out object value) ? value : DBNull.Value);

        MemoryStream response = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(response);
        using (MySqlDataReader results = call.ExecuteReader())
        {
            do
            {
                if (results.FieldCount == 0) continue;
                writer.Write((byte)0x81);
                writer.Write((ushort)results.FieldCount);
                for (int i = 0; i < results.FieldCount; i++)
                {
                    writer.Write(0u); // user type
                    writer.Write((ushort)0x0001); // nullable
                    writer.Write((byte)0xE7);
                    writer.Write((ushort)8000);
                    writer.Write(Collation);
                    writer.Write(BVarChar(results.GetName(i)));
                }
                ulong rows = 0;
                while (results.Read())
                {
                    writer.Write((byte)0xD1);
                    for (int i = 0; i < results.FieldCount; i++)
                    {
                        if (results.IsDBNull(i)) { writer.Write((ushort)0xFFFF); continue; }
                        byte[] value = Encoding.Unicode.GetBytes(Convert.ToString(results.GetValue(i), CultureInfo.InvariantCulture));
                        writer.Write((ushort)value.Length);
                        writer.Write(value);
                    }
                    rows++;
                }
                writer.Write(Done(0xFF, 0x0011, rows));
            } while (results.NextResult());
        }
        writer.Write(Done(0xFE, 0, 0));
        return response.ToArray();
    }

    static byte[] Error(string text)
    {
        byte[] body = Concat(BitConverter.GetBytes(50000), new byte[] { 1, 16 },
            BitConverter.GetBytes((ushort)text.Length), Encoding.Unicode.GetBytes(text), BVarChar(""), BVarChar(""), BitConverter.GetBytes(0));
        return Concat(new byte[] { 0xAA }, BitConverter.GetBytes((ushort)body.Length), body, Done(0xFE, 0x0002, 0));
    }

    static byte[] Done(byte token, ushort status, ulong rows)
    {
        return Concat(new[] { token }, BitConverter.GetBytes(status), BitConverter.GetBytes((ushort)0), BitConverter.GetBytes(rows));
    }

    static byte[] BVarChar(string text)
    {
        return Concat(new[] { (byte)text.Length }, Encoding.Unicode.GetBytes(text));
    }

    static byte[] Concat(params byte[][] parts)
    {
        return parts.SelectMany(part => part).ToArray();
    }
}
