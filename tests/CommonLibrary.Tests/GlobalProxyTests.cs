/*
 * Checks EnableGlobalProxy, which sets WebRequest.DefaultWebProxy from the configuration's
 * ProxyOption, along with the PAC file reader behind option 1. Option 0 clears the proxy, option 2
 * builds one from server, port and an encrypted password, and option 1 evaluates a PAC script. The
 * tests change the process-wide DefaultWebProxy and Console.Error, and restore the latter in
 * finally.
 */
using System;
using System.IO;
using System.Net;
using com.honeywell.usp.Fog.CommonLibrary;
using com.honeywell.usp.Fog.CommonLibrary.ProxyHandler;
using com.honeywell.usp.Fog.CommonLibrary.Utility;
using com.honeywell.usp.Fog.IniConfig;
using Xunit;

namespace CommonLibrary.Tests
{
    public class GlobalProxyTests : SettingsFileTest
    {
        [Fact]
        public void OptionZeroClearsTheProxy()
        {
            // A proxy set beforehand shows that option 0, the fresh file's value, clears it rather
            // than leaving it in place.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9999/");

            Assert.True(new FogConfiguration(false).EnableGlobalProxy());
            Assert.Null(WebRequest.DefaultWebProxy);
        }

        [Fact]
        public void OptionTwoUsesTheServerAndPortWithTheDecryptedPassword()
        {
            var configuration = new FogConfiguration(false);
            configuration.ProxyOption = 2;
            configuration.ProxyServer = "127.0.0.1";
            configuration.ProxyPort = 8080;
            configuration.ProxyAuthenticationEnabled = true;
            configuration.ProxyUsername = "proxy-user";
            // The password is only usable if it is encrypted with the configuration's own passcode
            // key and IV.
            configuration.ProxyPassword = Cryptographer.Encrypt("proxy-secret", configuration.IdoxPasscodeEncryptionKey, configuration.IdoxPasscodeEncryptionIv);

            Assert.True(configuration.EnableGlobalProxy());
            var proxy = (WebProxy)WebRequest.DefaultWebProxy;
            Assert.Equal(new Uri("http://127.0.0.1:8080/"), proxy.Address);
            var credential = (NetworkCredential)proxy.Credentials;
            Assert.Equal("proxy-user", credential.UserName);
            Assert.Equal("proxy-secret", credential.Password);
            Assert.False(proxy.UseDefaultCredentials);

            // Port 0 leaves the port out of the address, and with authentication off the default
            // credentials are used.
            configuration.ProxyPort = 0;
            configuration.ProxyAuthenticationEnabled = false;
            Assert.True(configuration.EnableGlobalProxy());
            Assert.Equal(new Uri("http://127.0.0.1/"), ((WebProxy)WebRequest.DefaultWebProxy).Address);
            Assert.True(((WebProxy)WebRequest.DefaultWebProxy).UseDefaultCredentials);
        }

        [Fact]
        public void APasswordNotMadeWithTheFilesKeysFails()
        {
            var configuration = new FogConfiguration(false);
            configuration.ProxyOption = 2;
            configuration.ProxyServer = "127.0.0.1";
            configuration.ProxyAuthenticationEnabled = true;
            configuration.ProxyPassword = "not encrypted";

            // A password that does not decrypt with the file's keys makes the call return false.
            Assert.False(configuration.EnableGlobalProxy());
        }

        [Fact]
        public void OptionOneTakesTheProxyFromThePacFile()
        {
            var pacFile = WritePacFile("function FindProxyForURL(url, host) { return \"PROXY 127.0.0.1:3128; DIRECT\"; }");
            // PRMServerURL is written to the Reg section before loading. The script returns a
            // proxy followed by DIRECT, and that proxy becomes the address.
            IniUtil.SetKey(FileGuid, GatewayFile, "Reg", "PRMServerURL", "https://localhost:9443/prm/soap/service");
            var configuration = new FogConfiguration(false);
            configuration.ProxyOption = 1;
            configuration.ProxyPacFileUrl = new Uri(pacFile).AbsoluteUri;

            var enabled = configuration.EnableGlobalProxy();
            // The PAC file is removed before the asserts, so it is gone even if a check fails.
            File.Delete(pacFile);

            Assert.True(enabled);
            Assert.Equal(new Uri("http://127.0.0.1:3128/"), ((WebProxy)WebRequest.DefaultWebProxy).Address);
        }

        [Fact]
        public void APacFileWithoutAProxyGivesEmptyAndLogsTheError()
        {
            var pacFile = WritePacFile("function FindProxyForURL(url, host) { return \"DIRECT\"; }");
            var log = new StringWriter();
            var standardError = Console.Error;
            // Errors are written to Console.Error, which is captured here and restored in finally.
            Console.SetError(log);
            try
            {
                // A script returning only DIRECT and a missing file both give an empty string, and
                // each logs a different error code, checked below.
                Assert.Equal(string.Empty, PacFileProcessor.GetProxyUrlFromPacFile(new Uri(pacFile).AbsoluteUri, "https://localhost:9443/prm/soap"));
                Assert.Equal(string.Empty, PacFileProcessor.GetProxyUrlFromPacFile(new Uri(pacFile + ".missing").AbsoluteUri, "https://localhost:9443/prm/soap"));
            }
            finally
            {
                Console.SetError(standardError);
                File.Delete(pacFile);
            }
            Assert.Contains("Error at GetProxyUrlFromPacFile: 12166", log.ToString());
            Assert.Contains("Error at GetProxyUrlFromPacFile: 12167", log.ToString());
        }

        static string WritePacFile(string script)
        {
            // Uses a random name under temp, and the caller deletes the file.
            var pacFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pac");
            File.WriteAllText(pacFile, script);
            return pacFile;
        }
    }
}
