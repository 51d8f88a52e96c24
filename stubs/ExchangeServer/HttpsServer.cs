// Stand-in for an Exchange server: a minimal HTTPS listener on 127.0.0.1 with a self-signed
// certificate made at start. Each connection carries one request; accounts authenticate with HTTP
// Basic, or with a certificate passed in a request header.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Mono.Security.X509;
using Mono.Security.X509.Extensions;

namespace ExchangeServer
{
    public class HttpsServer
    {
        private readonly TcpListener _listener;
        private readonly Store _store;
        private readonly X509Certificate2 _certificate;
        private Thread _thread;
        private static readonly Lazy<X509Certificate2> Certificates = new Lazy<X509Certificate2>(MakeCertificate);

        public HttpsServer(string dataFile, int port)
        {
            _store = new Store(dataFile);
            _certificate = Certificates.Value;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private static X509Certificate2 MakeCertificate()
        {
            var key = new RSACryptoServiceProvider(2048);
            var builder = new X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(),
                IssuerName = "CN=127.0.0.1",
                SubjectName = "CN=127.0.0.1",
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddYears(1),
                SubjectPublicKey = key,
                Hash = "SHA256",
            };
            builder.SerialNumber[0] &= 0x7f;
            builder.Extensions.Add(new SubjectAltNameExtension(null, new[] { "localhost" }, new[] { "127.0.0.1" }, null));
            var pkcs12 = new PKCS12 { Password = "stand-in" };
            pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(builder.Sign(key)));
            pkcs12.AddPkcs8ShroudedKeyBag(key);
            return new X509Certificate2(pkcs12.GetBytes(), "stand-in", X509KeyStorageFlags.Exportable);
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                try
                {
                    using (client)
                    using (var ssl = new SslStream(client.GetStream()))
                    {
                        // The client is not asked for a certificate during the TLS handshake. A
                        // client certificate reaches Authenticate through the X-Client-Certificate
                        // header instead, unlike Exchange, which takes it in the handshake.
                        ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12, false);
                        Handle(ssl);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("connection failed: " + e.Message);
                }
            }
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r') line.Append((char)b);
            }
            return line.ToString();
        }

        private void Handle(Stream stream)
        {
            ReadLine(stream);
            int length = 0;
            string authorization = null, certificate = null;
            string header;
            while ((header = ReadLine(stream)).Length > 0)
            {
                int colon = header.IndexOf(':');
                string name = header.Substring(0, colon).Trim(), value = header.Substring(colon + 1).Trim();
                if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) length = int.Parse(value);
                else if (name.Equals("Authorization", StringComparison.OrdinalIgnoreCase)) authorization = value;
                else if (name.Equals("X-Client-Certificate", StringComparison.OrdinalIgnoreCase)) certificate = value;
            }
            var body = new byte[length];
            for (int read = 0; read < length;) read += stream.Read(body, read, length - read);

            XElement account = Authenticate(authorization, certificate);
            if (account == null)
            {
                Respond(stream, "401 Unauthorized", "WWW-Authenticate: Basic realm=\"EWS\"\r\n", "<Error Code=\"ErrorAccessDenied\" Message=\"Unauthorized\" />");
                return;
            }
            try
            {
                XElement response = _store.Execute(account, XElement.Parse(Encoding.UTF8.GetString(body)));
                Respond(stream, "200 OK", string.Empty, response.ToString(SaveOptions.DisableFormatting));
            }
            catch (StoreException e)
            {
                Respond(stream, "500 Internal Server Error", string.Empty, new XElement("Error", new XAttribute("Code", e.Code), new XAttribute("Message", e.Message)).ToString());
            }
        }

        private XElement Authenticate(string authorization, string certificate)
        {
            if (certificate != null)
            {
                // An account is found by the thumbprint of the certificate in the header alone,
                // with no TLS handshake using that certificate.
                string thumbprint = new X509Certificate2(Convert.FromBase64String(certificate)).Thumbprint;
                return _store.AccountByCertificate(thumbprint);
            }
            // Only Basic authorization is understood, unlike Exchange, which also offers NTLM and
            // Negotiate.
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2);
            return credentials.Length == 2 ? _store.AccountByPassword(credentials[0], credentials[1]) : null;
        }

        private static void Respond(Stream stream, string status, string headers, string body)
        {
            byte[] content = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\n" + headers +
                "Content-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
            stream.Flush();
        }
    }
}
