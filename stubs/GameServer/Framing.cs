// Stand-in for the game's servers: the client's packet framing, a 12-byte big-endian header
// (length including the header, command code, sequence number or error code) and a UTF-8 JSON body.
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Framing
    {
        public const int HEADER_SIZE = 12;

        /// <summary>Reads one packet (whose first 4 bytes may have been read already); returns false at the end of the stream.</summary>
        public static bool Read(Stream stream, out int code, out JObject body, byte[] start = null)
        {
            code = 0;
            body = null;
            var header = new byte[HEADER_SIZE];
            int have = start == null ? 0 : start.Length;
            if (start != null)
                Buffer.BlockCopy(start, 0, header, 0, have);
            if (!ReadFully(stream, header, HEADER_SIZE - have, have))
                return false;
            int length = ReadInt(header, 0);
            code = ReadInt(header, 4);
            var data = new byte[Math.Max(0, length - HEADER_SIZE)];
            if (!ReadFully(stream, data, data.Length))
                return false;
            var text = Encoding.UTF8.GetString(data).Trim();
            body = text.StartsWith("{") ? JObject.Parse(text) : new JObject();
            return true;
        }

        public static byte[] Write(int code, int errCode, JObject body)
        {
            var data = body == null ? new byte[0] : Encoding.UTF8.GetBytes(body.ToString(Newtonsoft.Json.Formatting.None));
            var packet = new byte[HEADER_SIZE + data.Length];
            WriteInt(packet, 0, packet.Length);
            WriteInt(packet, 4, code);
            WriteInt(packet, 8, errCode);
            Buffer.BlockCopy(data, 0, packet, HEADER_SIZE, data.Length);
            return packet;
        }

        public static bool ReadFully(Stream stream, byte[] buffer, int count, int offset = 0)
        {
            int read = offset;
            count += offset;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        static int ReadInt(byte[] b, int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }
}
