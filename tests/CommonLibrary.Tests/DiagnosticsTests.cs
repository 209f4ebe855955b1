/*
 * Checks SafetySuiteDiagnosticsHelper against the settings file reached through the inherited
 * FileGuid and GatewayFile. The tests cover service names and URLs appended to a diagnostics
 * response, dock requests built from a name/value list, dock IP addresses written per product and
 * read back, and a log folder zipped into one archive. Keys are either written before the
 * configuration is created, or a new FogConfiguration is built afterwards to read them back.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using com.honeywell.usp.Fog.CommonLibrary;
using com.honeywell.usp.Fog.CommonLibrary.Diagnostics;
using com.honeywell.usp.Fog.IniConfig;
using com.honeywell.usp.message.enumeration;
using com.honeywell.usp.message.models.communication;
using Xunit;

namespace CommonLibrary.Tests
{
    public class DiagnosticsTests : SettingsFileTest
    {
        [Fact]
        public void ServiceNamesAndUrlsComeFromTheFileAndAppConfig()
        {
            // The two keys go into the Sotera section before the helper's configuration is built,
            // so the helper sees them as file values.
            IniUtil.SetKey(FileGuid, GatewayFile, "Sotera", "FMServiceName", "FM.Service");
            IniUtil.SetKey(FileGuid, GatewayFile, "Sotera", "MainServiceName", "Main.Service");
            var helper = new SafetySuiteDiagnosticsHelper(new FogConfiguration(false));
            var response = new CommonGWDiagnosticsCommandResponse();
            // An entry already in the response shows that the two calls append to the list rather
            // than replace it.
            response.GatewayProps.Add(new USPDictionary { Name = "Earlier", Value = "kept" });

            helper.GetServiceNamesResponse(response);
            helper.GetServiceUrlsResponse(response);

            var props = response.GatewayProps.ToDictionary(prop => prop.Name, prop => prop.Value);
            Assert.Equal("kept", props["Earlier"]);
            Assert.Equal("FM.Service", props["FMServiceName"]);
            Assert.Equal("Main.Service", props["MainServiceName"]);
            // The observer name and the URLs below are never written by the test, so they come
            // from configuration other than the two keys set above.
            Assert.Equal("SafetySuite.DMObserverService", props["ObserverServiceName"]);
            Assert.Equal("https://localhost:9100/Sotera/AppService/", props["ApplicationServiceURL"]);
            Assert.Equal("https://localhost:9443/registration", props["RegistrationUrl"]);
            Assert.Equal("https://localhost:9443/firmware", props["FirmwareDownloadUrl"]);
            Assert.Equal("https://localhost:9443/upload", props["FileUploadUrl"]);
            // The count is the one earlier entry plus thirteen added by the two calls. A duplicate
            // name would already have made ToDictionary throw above.
            Assert.Equal(14, response.GatewayProps.Count);
        }

        [Fact]
        public void DockStationRequestsAreBuiltFromTheDiagnosticsList()
        {
            var helper = new SafetySuiteDiagnosticsHelper(new FogConfiguration(false));
            // ProductType is read from the request property, while the dock address and timeout
            // come from named entries in GatewayDiagnosticsList.
            var request = new GatewayDiagnosticsCommandRequest
            {
                ProductType = "BW",
                GatewayDiagnosticsList = new List<USPDictionary>
                {
                    new USPDictionary { Name = "DockIpAddress", Value = "10.0.0.9" },
                    new USPDictionary { Name = "DockTimeout", Value = "7" },
                },
            };

            var timeout = helper.CheckIDOXTimeout(request);
            var address = helper.CheckIDOXIPAddress(request);

            // Each request carries the ProductIdOperations value for its operation as an int in
            // DockAvailability. Both requests reuse the same DockIpAddress entry.
            Assert.Equal((int)ProductIdOperations.IdoxTimeout, timeout.DockAvailability);
            Assert.Equal("10.0.0.9", timeout.IpAddress);
            // DockTimeout is scaled by 1000, so the listed 7 becomes 7000.
            Assert.Equal(7000, timeout.Timeout);
            Assert.Equal("BW", timeout.ProductType);
            Assert.Equal((int)ProductIdOperations.GetIdoxIpAddress, address.DockAvailability);
            Assert.Equal("10.0.0.9", address.IpAddress);
        }

        [Fact]
        public void DockIpAddressesAreStoredPerProductAndReadBack()
        {
            var helper = new SafetySuiteDiagnosticsHelper(new FogConfiguration(false));

            // BW Clip is stored in IdoxIPAddress and AutoRAE 2 in AutoRAE2IPAddress. A comma list
            // a,b is stored as a:/b:, with each address followed by a colon and the entries joined
            // by a slash.
            helper.UpdateIpAddressToFile(Request("10.0.0.1,10.0.0.2", "BW Clip"));
            helper.UpdateIpAddressToFile(Request("10.0.0.3", "AutoRAE 2"));

            var reread = new FogConfiguration(false);
            Assert.Equal("10.0.0.1:/10.0.0.2:", reread.IdoxIPAddress);
            Assert.Equal("10.0.0.3:", reread.AutoRAE2IPAddress);
            // GetDockIpAddresses reverses that format by dropping the colons and joining with
            // commas again. It runs on a fresh configuration, so the values must have reached the
            // file.
            var addresses = new SafetySuiteDiagnosticsHelper(reread).GetDockIpAddresses();
            Assert.Equal("10.0.0.1,10.0.0.2", addresses.BWIPAddresses);
            Assert.Equal("10.0.0.3", addresses.RAEIPAddresses);
        }

        [Fact]
        public void LogsAreZippedAndTheStagingFolderRemoved()
        {
            // Everything lives under a random temp folder that is deleted at the end. The existing
            // zip holds plain text, so the archive opening below proves it is replaced, not
            // appended to.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var logs = Path.Combine(folder, "logs");
            var staging = Path.Combine(folder, "staging");
            var zip = Path.Combine(folder, "logs.zip");
            Directory.CreateDirectory(Path.Combine(logs, "older"));
            File.WriteAllText(Path.Combine(logs, "gateway.log"), "today");
            File.WriteAllText(Path.Combine(logs, "older", "gateway.1.log"), "yesterday");
            File.WriteAllText(zip, "an older zip");
            var response = new CommonGWDiagnosticsCommandResponse();

            new SafetySuiteDiagnosticsHelper(new FogConfiguration(false)).GetSafetySuiteLogs(response, logs, staging, zip);

            using (var archive = ZipFile.OpenRead(zip))
            {
                // Entries keep their path relative to the logs folder, subfolders included.
                // Separators are normalised and names sorted, so the check depends on neither
                // platform nor entry order.
                Assert.Equal(new[] { "gateway.log", "older/gateway.1.log" }, archive.Entries.Select(entry => entry.FullName.Replace('\\', '/')).OrderBy(name => name));
            }
            Assert.False(Directory.Exists(staging));
            // The response reports the zip path as exactly one LogFile entry.
            Assert.Equal(zip, Assert.Single(response.GatewayProps, prop => prop.Name == "LogFile").Value);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds a request whose IP list and product type are list entries, unlike the ProductType
        /// property used in the dock test.
        /// </summary>
        static GatewayDiagnosticsCommandRequest Request(string ipAddress, string productType)
        {
            return new GatewayDiagnosticsCommandRequest
            {
                GatewayDiagnosticsList = new List<USPDictionary>
                {
                    new USPDictionary { Name = "IpAddress", Value = ipAddress },
                    new USPDictionary { Name = "ProductType", Value = productType },
                },
            };
        }
    }
}
