// Stand-in for the web the app reaches: an HTTP proxy on the loopback address that answers every request
// itself (plain requests in absolute form, https through CONNECT ended here with TLS under its own CA), so
// nothing leaves the machine. The pages come from Sites.Answer.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

static class Program
{
    static X509Certificate2 ca;
    static readonly ConcurrentDictionary<string, X509Certificate2> certs = new ConcurrentDictionary<string, X509Certificate2>();

    static async Task Main(string[] args)
    {
        // Sites [<CA folder> [<folder for the port file> [<port>]]]
        string dir = Path.GetFullPath(args.Length > 0 ? args[0] : ".run"), own = args.Length > 1 ? Path.GetFullPath(args[1]) : dir;
        Directory.CreateDirectory(dir);
        Directory.CreateDirectory(own);
        ca = LoadOrCreateCa(dir);
        var listener = new TcpListener(IPAddress.Loopback, args.Length > 2 ? int.Parse(args[2]) : 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        File.WriteAllText(Path.Combine(own, "port"), port.ToString());
        Console.WriteLine("stand-in web listening on port " + port);
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Serve(client));
        }
    }

    // The CA is made once into the run folder (ca.pem is the bundle SSL_CERT_FILE points to) and reused.
    static X509Certificate2 LoadOrCreateCa(string dir)
    {
        string certPath = Path.Combine(dir, "ca.pem"), keyPath = Path.Combine(dir, "ca.key");
        if (File.Exists(certPath) && File.Exists(keyPath))
            return X509Certificate2.CreateFromPemFile(certPath, keyPath);
        var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var req = new CertificateRequest("CN=SymeLio stand-in web CA", key, HashAlgorithmName.SHA256);
        req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
        req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
        req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
        var cert = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
        File.WriteAllText(keyPath, key.ExportECPrivateKeyPem());
        File.WriteAllText(certPath, cert.ExportCertificatePem() + "\n");
        return cert;
    }

    static X509Certificate2 CertFor(string host) => certs.GetOrAdd(host, h =>
    {
        var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        var req = new CertificateRequest("CN=" + h, key, HashAlgorithmName.SHA256);
        var san = new SubjectAlternativeNameBuilder();
        if (IPAddress.TryParse(h, out var ip)) san.AddIpAddress(ip); else san.AddDnsName(h);
        req.CertificateExtensions.Add(san.Build());
        req.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
        req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, true));
        req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        req.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(ca, true, false));
        byte[] serial = new byte[12];
        RandomNumberGenerator.Fill(serial);
        serial[0] &= 0x7f;
        using var signed = req.Create(ca, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1), serial);
        return X509CertificateLoader.LoadPkcs12(signed.CopyWithPrivateKey(key).Export(X509ContentType.Pfx), null);
    });

    static async Task Serve(TcpClient client)
    {
        using (client)
        {
            Stream stream = client.GetStream();
            string scheme = "http", tunnelHost = null;
            try
            {
                while (true)
                {
                    string head = await ReadHead(stream);
                    if (head == null) return;
                    string[] lines = head.Split("\r\n");
                    string[] first = lines[0].Split(' ');
                    string method = first[0], target = first.Length > 1 ? first[1] : "/", host = tunnelHost;
                    int length = 0;
                    bool close = false;
                    foreach (string line in lines)
                    {
                        int colon = line.IndexOf(':');
                        if (colon < 0) continue;
                        string name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
                        if (name == "host") host = value;
                        else if (name == "content-length") length = int.Parse(value);
                        else if ((name == "connection" || name == "proxy-connection") && value.ToLowerInvariant() == "close") close = true;
                    }
                    // The request body is skipped by its Content-Length alone; a chunked body is
                    // not decoded here, unlike an HTTP/1.1 server, which must accept one.
                    for (int i = 0; i < length; i++) if (stream.ReadByte() < 0) return;
                    // A real proxy answers CONNECT by opening a connection to the named host and
                    // relaying bytes; here the same socket becomes a TLS server with a certificate
                    // CertFor makes for that host, so a client completes the handshake only if it
                    // trusts the ca.pem from LoadOrCreateCa.
                    if (method == "CONNECT")
                    {
                        tunnelHost = target.Substring(0, target.LastIndexOf(':') > 0 ? target.LastIndexOf(':') : target.Length).Trim('[', ']');
                        await Write(stream, "HTTP/1.1 200 Connection Established\r\n\r\n");
                        var ssl = new SslStream(stream, false);
                        await ssl.AuthenticateAsServerAsync(new SslServerAuthenticationOptions { ServerCertificate = CertFor(tunnelHost) });
                        stream = ssl;
                        scheme = "https";
                        continue;
                    }
                    // Nothing is forwarded: Sites.Answer makes every reply, and a path-only
                    // target, as sent inside a tunnel, takes its host from the Host header, else
                    // the CONNECT host.
                    Uri url = target.StartsWith("http://") || target.StartsWith("https://") ? new Uri(target) : new Uri(scheme + "://" + host + target);
                    var (status, type, body) = Sites.Answer(url);
                    Console.WriteLine(status + " " + method + " " + url);
                    await Write(stream, "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type +
                        "\r\nContent-Length: " + body.Length + "\r\nAccess-Control-Allow-Origin: *\r\n" + (close ? "Connection: close\r\n" : "") + "\r\n");
                    if (method != "HEAD") await stream.WriteAsync(body);
                    await stream.FlushAsync();
                    if (close) return;
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is System.Security.Authentication.AuthenticationException || e is ObjectDisposedException) { }
        }
    }

    static async Task<string> ReadHead(Stream stream)
    {
        var sb = new StringBuilder();
        byte[] one = new byte[1];
        while (!sb.ToString().EndsWith("\r\n\r\n"))
        {
            if (await stream.ReadAsync(one) == 0) return null;
            sb.Append((char)one[0]);
            if (sb.Length > 65536) return null;
        }
        return Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(sb.ToString()));
    }

    static Task Write(Stream stream, string text) => stream.WriteAsync(Encoding.UTF8.GetBytes(text)).AsTask();
}
