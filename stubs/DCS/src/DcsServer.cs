// Stand-in for the DCS server: the loopback "sockets" channel that DCSClientDLL (stubs/DCS/native)
// talks to, dispatching "NET:" calls to .NET DCS service classes through DCSAdapter (004) and
// keeping files in the file boxes registered under HKLM\SOFTWARE\JalvaTec\DCSServer\FileBoxes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using JalvaTec.DCS.BaseServices;
using Microsoft.Win32;

namespace DCSServer
{
    /// <summary>
    /// Serves one request per connection. A request and its reply are an 8-digit hex length and a
    /// body of key/value fields written as hexLength.bytes. (see DCSClientDLL.c for the keys).
    /// </summary>
    public class DcsServer : IDisposable
    {
        // DCSClientRET values of 001 DCSClientNET.
        private const int DCS_OK = 0, INTERNAL_ERROR = 1, FILE_NOT_FOUND = 7, FILEBOX_NOT_FOUND = 8,
            FILE_EXIST = 10, SERVICE_NOT_FOUND = 11, INVALID_PARAMETER = 13;
        private const string FileBoxesKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\JalvaTec\DCSServer\FileBoxes";
        private const string NetPrefix = "NET:";

        private static readonly Encoding Text = new UTF8Encoding(false);
        private TcpListener _listener;
        private volatile bool _stopping;

        public int Port { get; private set; }

        /// <summary>Listens on 127.0.0.1:port (0: a free port, then read <see cref="Port"/>).</summary>
        public void Start(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "DCS accept" }.Start();
        }

        public void Dispose()
        {
            _stopping = true;
            _listener?.Stop();
        }

        private void AcceptLoop()
        {
            while (!_stopping)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    if (_stopping)
                        return;
                    continue;
                }
                new Thread(() => Serve(client)) { IsBackground = true, Name = "DCS call" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte[] head = ReadExactly(stream, 8);
                    int length = int.Parse(Encoding.ASCII.GetString(head), NumberStyles.AllowHexSpecifier);
                    Dictionary<string, byte[]> request = Parse(ReadExactly(stream, length));
                    Dictionary<string, byte[]> reply = Handle(request);
                    byte[] body = Build(reply);
                    byte[] replyHead = Encoding.ASCII.GetBytes(body.Length.ToString("X8"));
                    stream.Write(replyHead, 0, replyHead.Length);
                    stream.Write(body, 0, body.Length);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("DCS: " + ex.Message);
                }
            }
        }

        private Dictionary<string, byte[]> Handle(Dictionary<string, byte[]> request)
        {
            switch (Get(request, "op"))
            {
                case "call":
                    return Call(request);
                case "send":
                    return SendToBox(request);
                case "receive":
                    return ReceiveFromBox(request);
                default:
                    return Status(INVALID_PARAMETER, "unknown request");
            }
        }

        /// <summary>
        /// "NET:Namespace.Class.Method" goes to DCSAdapter.CallClassLibraryNET with the parameters
        /// as a DCSParameterCollection ("p0", "p1", ...); its "ERRO:" answer is returned as the
        /// error text, otherwise "_callReturn" and the "pout{n}" values go back to the client.
        /// </summary>
        private Dictionary<string, byte[]> Call(Dictionary<string, byte[]> request)
        {
            string service = Get(request, "service") ?? "";
            if (!service.StartsWith(NetPrefix, StringComparison.Ordinal))
                return Status(SERVICE_NOT_FOUND, "unknown service type: " + service);

            DCSParameterCollection parameters = new DCSParameterCollection();
            foreach (KeyValuePair<string, byte[]> pair in request)
            {
                if (pair.Key.StartsWith("p", StringComparison.Ordinal))
                    parameters.Add(pair.Key, Text.GetString(pair.Value));
            }
            string data = "";
            parameters.Serialize(ref data);

            IntPtr answerPtr = DCSAdapter.CallClassLibraryNET(service.Substring(NetPrefix.Length), data);
            string answer = Marshal.PtrToStringAnsi(answerPtr) ?? "";
            Marshal.FreeCoTaskMem(answerPtr);

            if (answer.StartsWith("ERRO:", StringComparison.Ordinal))
                return Status(INTERNAL_ERROR, answer);

            Dictionary<string, byte[]> reply = Status(DCS_OK, "");
            // The answer may hold the same keys more than once; the last one counts.
            foreach (KeyValuePair<string, string> pair in ParseCollection(answer))
            {
                if (pair.Key == "_callReturn")
                    reply["return"] = Text.GetBytes(pair.Value);
                else if (pair.Key.StartsWith("pout", StringComparison.Ordinal) || pair.Key.StartsWith("parrayout", StringComparison.Ordinal))
                    reply[pair.Key] = Text.GetBytes(pair.Value);
            }
            return reply;
        }

        private Dictionary<string, byte[]> SendToBox(Dictionary<string, byte[]> request)
        {
            string folder = BoxFolder(Get(request, "box"));
            if (folder == null)
                return Status(FILEBOX_NOT_FOUND, "file box not found: " + Get(request, "box"));
            string target = Path.Combine(folder, Path.GetFileName(Get(request, "name") ?? ""));
            if (File.Exists(target) && (Flags(request) & 1) == 0)
                return Status(FILE_EXIST, "file exists: " + Path.GetFileName(target));
            try
            {
                File.WriteAllBytes(target, request.ContainsKey("data") ? request["data"] : new byte[0]);
            }
            catch (IOException ex)
            {
                return Status(INTERNAL_ERROR, ex.Message);
            }
            return Status(DCS_OK, "");
        }

        private Dictionary<string, byte[]> ReceiveFromBox(Dictionary<string, byte[]> request)
        {
            string folder = BoxFolder(Get(request, "box"));
            if (folder == null)
                return Status(FILEBOX_NOT_FOUND, "file box not found: " + Get(request, "box"));
            string source = Path.Combine(folder, Path.GetFileName(Get(request, "name") ?? ""));
            if (!File.Exists(source))
                return Status(FILE_NOT_FOUND, "file not found: " + Path.GetFileName(source));
            Dictionary<string, byte[]> reply = Status(DCS_OK, "");
            reply["data"] = File.ReadAllBytes(source);
            if ((Flags(request) & 2) != 0)
                File.Delete(source);
            return reply;
        }

        /// <summary>The folder a file box is registered with, or null.</summary>
        private static string BoxFolder(string box)
        {
            if (string.IsNullOrEmpty(box))
                return null;
            string folder = Registry.GetValue(FileBoxesKey, box, null) as string;
            return string.IsNullOrEmpty(folder) || !Directory.Exists(folder) ? null : folder;
        }

        private static int Flags(Dictionary<string, byte[]> request)
        {
            int flags;
            return int.TryParse(Get(request, "flags"), out flags) ? flags : 0;
        }

        private static Dictionary<string, byte[]> Status(int ret, string error)
        {
            return new Dictionary<string, byte[]>
            {
                { "ret", Text.GetBytes(ret.ToString(CultureInfo.InvariantCulture)) },
                { "error", Text.GetBytes(error) }
            };
        }

        private static string Get(Dictionary<string, byte[]> fields, string key)
        {
            byte[] value;
            return fields.TryGetValue(key, out value) ? Text.GetString(value) : null;
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new EndOfStreamException("connection closed");
                read += n;
            }
            return buffer;
        }

        /// <summary>Key/value fields of a request body (byte lengths).</summary>
        private static Dictionary<string, byte[]> Parse(byte[] body)
        {
            Dictionary<string, byte[]> fields = new Dictionary<string, byte[]>();
            int position = 0;
            while (position < body.Length)
            {
                string key = Text.GetString(NextField(body, ref position));
                fields[key] = NextField(body, ref position);
            }
            return fields;
        }

        private static byte[] NextField(byte[] body, ref int position)
        {
            int dot = Array.IndexOf(body, (byte)'.', position);
            if (dot < 0)
                throw new InvalidDataException("malformed request");
            int length = int.Parse(Encoding.ASCII.GetString(body, position, dot - position), NumberStyles.AllowHexSpecifier);
            if (dot + 1 + length >= body.Length || body[dot + 1 + length] != (byte)'.')
                throw new InvalidDataException("malformed request");
            byte[] field = new byte[length];
            Array.Copy(body, dot + 1, field, 0, length);
            position = dot + length + 2;
            return field;
        }

        private static byte[] Build(Dictionary<string, byte[]> fields)
        {
            using (MemoryStream body = new MemoryStream())
            {
                foreach (KeyValuePair<string, byte[]> pair in fields)
                {
                    WriteField(body, Text.GetBytes(pair.Key));
                    WriteField(body, pair.Value);
                }
                return body.ToArray();
            }
        }

        private static void WriteField(Stream body, byte[] field)
        {
            byte[] head = Encoding.ASCII.GetBytes(field.Length.ToString("X") + ".");
            body.Write(head, 0, head.Length);
            body.Write(field, 0, field.Length);
            body.WriteByte((byte)'.');
        }

        /// <summary>
        /// The pairs of a DCSParameterCollection text in their order (character lengths), keeping
        /// repeated keys.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> ParseCollection(string text)
        {
            int position = 0;
            while (position < text.Length)
            {
                string key = NextText(text, ref position);
                string value = NextText(text, ref position);
                yield return new KeyValuePair<string, string>(key, value);
            }
        }

        private static string NextText(string text, ref int position)
        {
            int dot = text.IndexOf('.', position);
            int length = int.Parse(text.Substring(position, dot - position), NumberStyles.AllowHexSpecifier);
            string value = text.Substring(dot + 1, length);
            position = dot + length + 2;
            return value;
        }
    }
}
