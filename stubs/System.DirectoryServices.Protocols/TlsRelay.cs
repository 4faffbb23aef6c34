// Stand-in for System.DirectoryServices.Protocols (over Mono's Novell.Directory.Ldap): the LDAPS
// transport. Mono's Novell.Directory.Ldap opens TLS with the platform's default certificate check
// and no client certificates, so it cannot honour SessionOptions.VerifyServerCertificate or
// ClientCertificates. With SecureSocketLayer the stand-in therefore makes the TLS connection itself
// (SslStream, with the session's certificate check and client certificates) and lets Novell speak
// plain LDAP to a one-shot relay on a loopback port that copies the bytes to and from that stream.
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace System.DirectoryServices.Protocols
{
    internal sealed class TlsRelay : IDisposable
    {
        private readonly TcpClient _server;
        private readonly SslStream _tls;
        private readonly TcpListener _listener;
        private TcpClient _local;

        private TlsRelay(TcpClient server, SslStream tls)
        {
            _server = server;
            _tls = tls;
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start(1);
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Task.Run(() => Relay());
        }

        /// <summary>The loopback port Novell connects to.</summary>
        internal int Port { get; private set; }

        /// <summary>
        /// Opens the TLS connection to <paramref name="host"/>:<paramref name="port"/>; throws
        /// IOException or AuthenticationException when it cannot be made or the certificate is refused.
        /// </summary>
        internal static TlsRelay Open(string host, int port, X509CertificateCollection clientCertificates, RemoteCertificateValidationCallback validate, TimeSpan timeout)
        {
            TcpClient server = new TcpClient();
            try
            {
                Task connect = server.ConnectAsync(host, port);
                if (!connect.Wait(timeout == TimeSpan.Zero ? System.Threading.Timeout.InfiniteTimeSpan : timeout))
                    throw new IOException("Connecting to " + host + ":" + port + " timed out.");
                SslStream tls = new SslStream(server.GetStream(), false, validate,
                    (sender, target, local, remote, issuers) => local != null && local.Count > 0 ? local[0] : null);
                tls.AuthenticateAsClient(host, clientCertificates, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                return new TlsRelay(server, tls);
            }
            catch (AggregateException e)
            {
                server.Close();
                throw new IOException(e.InnerException.Message, e.InnerException);
            }
            catch
            {
                server.Close();
                throw;
            }
        }

        private async Task Relay()
        {
            try
            {
                _local = await _listener.AcceptTcpClientAsync().ConfigureAwait(false);
                _listener.Stop();
                NetworkStream local = _local.GetStream();
                Task up = Pump(local, _tls);
                Task down = Pump(_tls, local);
                await Task.WhenAny(up, down).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
            finally
            {
                Dispose();
            }
        }

        private static async Task Pump(Stream from, Stream to)
        {
            byte[] buffer = new byte[16384];
            int read;
            while ((read = await from.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
            {
                await to.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                await to.FlushAsync().ConfigureAwait(false);
            }
        }

        public void Dispose()
        {
            try
            {
                _listener.Stop();
            }
            catch (SocketException)
            {
            }
            if (_local != null)
                _local.Close();
            _tls.Dispose();
            _server.Close();
        }
    }
}
