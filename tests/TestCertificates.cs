/*
 * Builds self-signed SHA-256 RSA certificates whose issuer equals their subject, valid from a day
 * ago to a year ahead. It can also put a certificate in the current user's personal store for the
 * length of a caller's action.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Mono.Security.X509;

namespace CALLABEX.Tests
{
    /// <summary>Makes self-signed certificates with Mono.Security, as Mono has no CertificateRequest.</summary>
    public static class TestCertificates
    {
        public static X509Certificate2 Create(string subject)
        {
            var key = new RSACryptoServiceProvider(1024);
            var builder = new X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(),
                IssuerName = subject,
                SubjectName = subject,
                NotBefore = DateTime.UtcNow.AddDays(-1),
                NotAfter = DateTime.UtcNow.AddYears(1),
                SubjectPublicKey = key,
                Hash = "SHA256",
            };
            // The serial is a DER integer and a set top bit would make it negative, so clearing
            // bit 7 of the first byte keeps it positive.
            builder.SerialNumber[0] &= 0x7f;
            return new X509Certificate2(builder.Sign(key));
        }

        /// <summary>Runs the action while the certificate is in Mono's CurrentUser\My store.</summary>
        public static void InPersonalStore(X509Certificate2 certificate, Action use)
        {
            var store = new System.Security.Cryptography.X509Certificates.X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            try
            {
                use();
            }
            finally
            {
                // Removal sits in finally so that the certificate leaves the store even when the
                // action throws.
                store.Remove(certificate);
                store.Close();
            }
        }
    }
}
