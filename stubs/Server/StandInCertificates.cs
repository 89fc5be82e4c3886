// Stands in for the certificate authority behind the app's servers: a test CA made at start, and a certificate it signs for each host asked for.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace BBT.Server
{
    public sealed class StandInCertificates
    {
        private readonly X509Certificate2 authority;
        private readonly ConcurrentDictionary<string, X509Certificate2> hosts = new ConcurrentDictionary<string, X509Certificate2>(StringComparer.OrdinalIgnoreCase);

        public StandInCertificates()
        {
            var request = new CertificateRequest("CN=BBT stand-in test CA", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
            authority = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
        }

        public string AuthorityPem => authority.ExportCertificatePem();

        /// <summary>
        /// The CA without its key.
        /// </summary>
        public X509Certificate2 Authority => X509CertificateLoader.LoadCertificate(authority.RawData);

        public X509Certificate2 For(string host)
        {
            return hosts.GetOrAdd(host, Create);
        }

        /// <summary>
        /// Any host asked for gets a certificate, under an IP address or a DNS name as it parses,
        /// signed by this process's own test CA; only a client that trusts AuthorityPem accepts it,
        /// unlike a host's certificate from a public CA.
        /// </summary>
        private X509Certificate2 Create(string host)
        {
            var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            if (IPAddress.TryParse(host, out var address))
            {
                names.AddIpAddress(address);
            }
            else
            {
                names.AddDnsName(host);
            }
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            request.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(authority, true, false));
            var serial = RandomNumberGenerator.GetBytes(16);
            serial[0] &= 0x7f;
            using var certificate = request.Create(authority, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1), serial);
            return certificate.CopyWithPrivateKey(key);
        }
    }
}
