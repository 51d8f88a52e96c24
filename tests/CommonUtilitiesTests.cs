/*
 * xUnit tests for the plug-in utility classes: LogUtils with its named memory sinks, NetUtils URI
 * checks and HTTP authorization strings, StringUtils hex and encryption, and X509Utils enum
 * descriptions, flag splitting and certificate store lookup. All LogUtils tests use the one
 * LogUtils.Instance, set up once by the static constructor with a data folder under the test's
 * base directory. Each test creates its sink and clears it at once, so only the lines logged by
 * that test reach the asserts. The store test relies on TestCertificates to make a certificate and
 * place it in the personal store for the length of the callback.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CALLABEX.RMS.Plugin.Common.Utilities;
using Xunit;

namespace CALLABEX.Tests
{
    public class LogUtilsTests
    {
        static readonly LogUtils Log = LogUtils.Instance;

        /// <summary>
        /// A static constructor runs once, before the class is first used, so Initialize comes
        /// before every test here.
        /// </summary>
        static LogUtilsTests()
        {
            Log.Initialize(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
        }

        [Fact]
        public void LogsAtALevelIntoAMemorySinkThatCanBeReadAndCleared()
        {
            string logger = Log.AssignLogger("tests.sink");
            Log.CreateMemorySink("sink", LogUtils.LogLevel.Info, null);
            Log.ClearMemorySink("sink");

            // Warning and Error pass the sink's Info threshold, Debug falls below it, and a logger
            // name never assigned is dropped, so exactly two lines are expected.
            Log.Log(logger, LogUtils.LogLevel.Warning, "plain message");
            Log.LogFormatted(logger, LogUtils.LogLevel.Error, "{0} of {1}", 1, 2);
            Log.Log(logger, LogUtils.LogLevel.Debug, "below the sink's threshold");
            Log.Log("unknown.logger", LogUtils.LogLevel.Error, "dropped");

            var lines = Log.MemorySinkMessagesList("sink");
            // The sink keeps only the message text, with the format arguments filled in.
            Assert.Equal(new[] { "plain message", "1 of 2" }, lines.ToArray());
            Assert.Contains("1 of 2", Log.MemorySinkMessagesString("sink"));
            Log.ClearMemorySink("sink");
            Assert.Empty(Log.MemorySinkMessagesList("sink"));
            // A sink that was never created reads as an empty list rather than throwing.
            Assert.Empty(Log.MemorySinkMessagesList("no such sink"));
        }

        [Fact]
        public void LogsAnExceptionWithItsInnerExceptionAndMethodWrapperLines()
        {
            // With no argument, the logger is named after the calling type, here
            // CALLABEX.Tests.LogUtilsTests.
            string logger = Log.AssignLogger();
            Assert.Equal(typeof(LogUtilsTests).ToString(), logger);
            Log.CreateMemorySink("trace", LogUtils.LogLevel.All, null);
            Log.ClearMemorySink("trace");

            Exception thrown;
            try { throw new InvalidOperationException("outer", new ArgumentException("inner")); }
            catch (Exception e) { thrown = e; }
            Log.LogException(logger, thrown);
            // The wrapper logs an ENTER line when created and an EXIT line when disposed, each
            // ending with its arguments as " : (1, a)".
            using (new LogUtils.MethodWrapper(logger, 1, "a")) { }

            var lines = Log.MemorySinkMessagesList("trace");
            // An exception is logged as a block that opens with "/----", a number and the type
            // name and closes with a "\----" line; the inner exception's block and fields are
            // indented by four spaces.
            Assert.Matches(@"^/----\d+----InvalidOperationException----/$", lines[0]);
            Assert.Contains("Message=outer", lines);
            Assert.Contains("    Message=inner", lines);
            Assert.Contains(lines, l => l.StartsWith("    /----") && l.Contains("ArgumentException"));
            Assert.Contains(lines, l => l.StartsWith(@"\----") && l.Contains("InvalidOperationException"));
            Assert.Contains(lines, l => l.StartsWith("ENTER - ") && l.EndsWith(" : (1, a)"));
            Assert.Contains(lines, l => l.StartsWith("EXIT  - ") && l.EndsWith(" : (1, a)"));
        }

        [Fact]
        public void LevelFromNameIgnoresCaseAndFallsBackToOff()
        {
            // Names match without regard to case, a numeric string is also accepted (27 gives
            // Info), and unknown names or null give Off.
            Assert.Equal(LogUtils.LogLevel.Debug, Log.LogLevelFromName("dEbUg"));
            Assert.Equal(LogUtils.LogLevel.Info, Log.LogLevelFromName("27"));
            Assert.Equal(LogUtils.LogLevel.Off, Log.LogLevelFromName("loud"));
            Assert.Equal(LogUtils.LogLevel.Off, Log.LogLevelFromName(null));
        }
    }

    public class NetAndStringUtilsTests
    {
        [Fact]
        public void ValidatesHttpUris()
        {
            // Every entry has to be an absolute http or https URI; one bad or null entry fails the
            // whole list, and an empty or null list is false.
            Assert.True(NetUtils.ValidateHttpUris(new[] { "http://host:80/a", "https://host/EWS/Exchange.asmx" }));
            Assert.False(NetUtils.ValidateHttpUris(new[] { "https://host/ews", "ftp://host/file" }));
            Assert.False(NetUtils.ValidateHttpUris(new[] { "https://host/ews", "relative/path" }));
            Assert.False(NetUtils.ValidateHttpUris(new[] { "https://host/ews", null }));
            Assert.False(NetUtils.ValidateHttpUris(new string[0]));
            Assert.False(NetUtils.ValidateHttpUris(null));
        }

        /// <summary>
        /// Lowercase hex of the MD5 of the ASCII bytes, the form in which the digest helper's
        /// result is compared.
        /// </summary>
        static string Md5Hex(string s) =>
            string.Concat(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(s)).Select(b => b.ToString("x2")));

        [Fact]
        public void BuildsBasicAndDigestAuthorizationStrings()
        {
            Assert.Equal("dXNlcjpwYXNz", NetUtils.GetBasicAuthorizationString("user", "pass"));
            // The expected digest response is MD5 of HA1:nonce:count:cnonce:qop:HA2, where HA1
            // hashes user:realm:password, HA2 hashes method:uri, and the count 1 is written as
            // eight hex digits, 00000001.
            string ha1 = Md5Hex("Mufasa:realm@host:Circle"), ha2 = Md5Hex("GET:/dir/index.html");
            Assert.Equal(Md5Hex(ha1 + ":nonce:00000001:cnonce:auth:" + ha2),
                NetUtils.GetDigestAuthorizationString("Mufasa", "Circle", "GET", "/dir/index.html", 1, "cnonce", "realm@host", "nonce", "auth"));
        }

        [Fact]
        public void HexAndEncryption()
        {
            // Only the first n bytes are converted, as lowercase two-digit hex, so 0x0a, 0xff give
            // "0aff" and the third byte is dropped; asking for more bytes than the array holds
            // throws.
            Assert.Equal("0aff", StringUtils.BytesToHexString(new byte[] { 0x0a, 0xff, 0x01 }, 2));
            Assert.Throws<ArgumentOutOfRangeException>(() => StringUtils.BytesToHexString(new byte[] { 1 }, 2));

            string secret = "pässword:1";
            string cipher = StringUtils.EncryptString(secret);
            Assert.NotEqual(secret, cipher);
            // Encrypting the same text twice gives different output, yet the result still decrypts
            // to the original, non-ASCII characters included.
            Assert.NotEqual(cipher, StringUtils.EncryptString(secret));
            Assert.Equal(secret, StringUtils.DecryptString(cipher));

            // Text that was never encrypted comes back as it is.
            Assert.Equal("plain text!", StringUtils.DecryptString("plain text!"));
            // Valid Base64 that is not ciphertext comes back unchanged too, as does the empty
            // string.
            Assert.Equal("QUJDRA==", StringUtils.DecryptString("QUJDRA=="));
            Assert.Equal("", StringUtils.DecryptString(""));
        }
    }

    public class X509UtilsTests
    {
        [Fact]
        public void DescribesEnumValuesAndListsEnabledFlags()
        {
            Assert.StartsWith("Specifies that the X509 chain is invalid due to an untrusted root",
                X509Utils.GetEnumValueDescription<X509ChainStatusFlags>(X509ChainStatusFlags.UntrustedRoot));
            Assert.Equal("A single X.509 certificate.", X509Utils.GetEnumValueDescription<X509ContentType>(X509ContentType.Cert));
            // An enum value with no description gives an empty string.
            Assert.Equal("", X509Utils.GetEnumValueDescription<StringComparison>(StringComparison.Ordinal));

            // The int is split into the defined flags it contains, listed here with NotTimeValid
            // before UntrustedRoot.
            var flags = X509Utils.GetEnabledFlags<X509ChainStatusFlags>((int)(X509ChainStatusFlags.NotTimeValid | X509ChainStatusFlags.UntrustedRoot));
            Assert.Equal(new[] { X509ChainStatusFlags.NotTimeValid, X509ChainStatusFlags.UntrustedRoot }, flags.ToArray());
            // StringComparison is not a flags enum, so 3 yields nothing even though values 1 and 2
            // are defined.
            Assert.Empty(X509Utils.GetEnabledFlags<StringComparison>(3));
            Assert.Equal(new[] { X509VerificationFlags.IgnoreNotTimeValid },
                X509Utils.GetEnabledFlags<X509VerificationFlags>((int)X509VerificationFlags.IgnoreNotTimeValid).ToArray());
        }

        [Fact]
        public void FindsACertificateInAStoreBySerialNumber()
        {
            var cert = TestCertificates.Create("CN=store test");
            TestCertificates.InPersonalStore(cert, () =>
            {
                // The path is store location, store name and serial number; the serial is matched
                // regardless of case, and "Personal" finds the same certificate as "My".
                var found = X509Utils.GetCertificateFromStore(@"CurrentUser\Personal\" + cert.SerialNumber.ToLowerInvariant());
                Assert.Equal(cert.Thumbprint, found.Thumbprint);
                Assert.Equal(cert.Thumbprint, X509Utils.GetCertificateFromStore(@"CurrentUser\My\" + cert.SerialNumber).Thumbprint);
                // An unknown serial or a path with only the store location gives null.
                Assert.Null(X509Utils.GetCertificateFromStore(@"CurrentUser\My\00"));
                Assert.Null(X509Utils.GetCertificateFromStore(@"CurrentUser"));
            });
        }
    }
}
