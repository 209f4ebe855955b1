/*
 * Checks that FogConfiguration persists its properties to the gateway settings file, and that a
 * new instance reads them back. It also covers that only values differing from what an instance
 * loaded are written, and that the passcode key and IV are created once. Further tests cover
 * service restart flags raised by URL changes with delegateRestart fired on save, separate folders
 * for the configurator and gateway flavours, and a keyed hash of the file. Properties change in
 * memory and reach the file only through SaveToFile.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using com.honeywell.usp.Fog.CommonLibrary;
using Xunit;

namespace CommonLibrary.Tests
{
    public class FogConfigurationTests : SettingsFileTest
    {
        [Fact]
        public void SavedValuesAreReadBackByANewStart()
        {
            var configuration = new FogConfiguration(false);
            configuration.SystemId = "system-1";
            configuration.UploadDeviceEventInterval = 45;
            configuration.EnableListenOnCloud = true;
            configuration.EmailAccount = "gateway@example.org";
            configuration.AutoRAE2IPAddress = "10.0.0.5:4000:dock";
            configuration.DatabaseServiceURL = "https://localhost:9200/Sotera/DatabaseService/";
            configuration.LastSyncWithCloudTime = "2026-12-13 10:00";
            configuration.LastSyncWithCloudTimeInTicks = "639012456000000000";
            configuration.UserLocale = "de-DE";
            configuration.EnableLogUploadService = false;
            configuration.LogUploadServiceInterval = 30;
            // Nothing set above reaches the file until this call, and the new instance below reads
            // only the file.
            configuration.SaveToFile();

            var reread = new FogConfiguration(false);
            Assert.Equal("system-1", reread.SystemId);
            Assert.Equal(45, reread.UploadDeviceEventInterval);
            Assert.True(reread.EnableListenOnCloud);
            Assert.Equal("gateway@example.org", reread.EmailAccount);
            Assert.Equal("10.0.0.5:4000:dock", reread.AutoRAE2IPAddress);
            Assert.Equal("https://localhost:9200/Sotera/DatabaseService/", reread.DatabaseServiceURL);
            Assert.Equal("2026-12-13 10:00", reread.LastSyncWithCloudTime);
            Assert.Equal("639012456000000000", reread.LastSyncWithCloudTimeInTicks);
            Assert.Equal("de-DE", reread.UserLocale);
            Assert.False(reread.EnableLogUploadService);
            Assert.Equal(30, reread.LogUploadServiceInterval);
            // The save also leaves a Reg section in the file.
            Assert.Contains("[Reg]", File.ReadAllText(GatewayFile));
        }

        [Fact]
        public void AValueSetToWhatItHoldsIsNotWritten()
        {
            // Both instances load the same empty SystemId, and second then writes a new value.
            var first = new FogConfiguration(false);
            var second = new FogConfiguration(false);
            second.SystemId = "changed";
            second.SaveToFile();

            // first still holds the empty value it loaded, so setting it again is no change. Its
            // save therefore must not overwrite the value second stored, and it raises no restart
            // flag either.
            first.SystemId = string.Empty;
            first.SaveToFile();

            Assert.Equal("changed", new FogConfiguration(false).SystemId);
            Assert.False(first.RestartApplicationService);
        }

        [Fact]
        public void TheFirstStartMakesTheKeyPairAndLaterStartsKeepIt()
        {
            var first = new FogConfiguration(false);
            var second = new FogConfiguration(false);

            // Key and IV are Base64 and decode to 32 and 16 bytes, the sizes of an AES-256 key and
            // block. The second instance reading the same values shows that the first start wrote
            // them and later starts reuse them.
            Assert.Equal(32, Convert.FromBase64String(first.IdoxPasscodeEncryptionKey).Length);
            Assert.Equal(16, Convert.FromBase64String(first.IdoxPasscodeEncryptionIv).Length);
            Assert.Equal(first.IdoxPasscodeEncryptionKey, second.IdoxPasscodeEncryptionKey);
            Assert.Equal(first.IdoxPasscodeEncryptionIv, second.IdoxPasscodeEncryptionIv);
            Assert.Contains("IdoxPasscodeEncryptionKey=" + first.IdoxPasscodeEncryptionKey, File.ReadAllText(GatewayFile));
        }

        [Fact]
        public void ServiceUrlChangesRaiseTheirRestartFlags()
        {
            var configuration = new FogConfiguration(false);
            var raised = 0;
            // Counts how many times the restart delegate fires.
            configuration.delegateRestart += () => raised++;
            configuration.ApplicationServiceURL = "https://localhost:9300/Sotera/AppService/";
            configuration.HighPriorityServiceURL = "https://localhost:9301/Sotera/HighPriorityService/";

            // The two URL changes raise four flags, FM and RAE included, but not the low-priority
            // one. Setters alone never fire the delegate.
            Assert.True(configuration.RestartApplicationService);
            Assert.True(configuration.RestartHighPriorityService);
            Assert.True(configuration.RestartFMService);
            Assert.True(configuration.RestartRAEService);
            Assert.False(configuration.RestartLowPriorityService);
            Assert.Equal(0, raised);

            configuration.SaveToFile();

            // Saving fires the delegate once for both changes. The reread then finds
            // AppServiceReady false and the new URL stored.
            Assert.Equal(1, raised);
            var reread = new FogConfiguration(false);
            Assert.False(reread.AppServiceReady);
            Assert.Equal("https://localhost:9300/Sotera/AppService/", reread.ApplicationServiceURL);
        }

        [Fact]
        public void EachFlavourUsesItsOwnFolder()
        {
            // true selects the DeviceConfigurator folder and false the Gateway folder, each with
            // its own file, so the gateway's saved SystemId is not seen by the configurator.
            var configurator = new FogConfiguration(true);
            var gateway = new FogConfiguration(false);
            gateway.SystemId = "gateway";
            gateway.SaveToFile();

            Assert.EndsWith("DeviceConfigurator\\", configurator.GetAppDataPath());
            Assert.EndsWith("Gateway\\", gateway.GetAppDataPath());
            Assert.True(configurator.Gateway == false && gateway.Gateway);
            // The configurator's Configuration.dat exists even though it was never saved, so
            // constructing the instance creates the file.
            Assert.True(File.Exists(configurator.GetAppDataPath() + "Configuration.dat"));
            Assert.Equal(string.Empty, new FogConfiguration(true).SystemId);
            Assert.Equal("gateway", new FogConfiguration(false).SystemId);
        }

        [Fact]
        public void UpdateHashStoresTheKeyedHashOfTheFile()
        {
            var configuration = new FogConfiguration(false);
            // UpdateHash writes GatewayFile plus .hash, and Hash below recomputes the expected
            // text.
            configuration.UpdateHash();
            var before = File.ReadAllText(GatewayFile + ".hash");

            Assert.Equal(Hash(), before);

            configuration.SiteId = "site-2";
            configuration.SaveToFile();
            configuration.UpdateHash();

            // A saved change alters the file bytes, so the stored hash changes and still matches a
            // fresh computation.
            Assert.NotEqual(before, File.ReadAllText(GatewayFile + ".hash"));
            Assert.Equal(Hash(), File.ReadAllText(GatewayFile + ".hash"));
        }

        /// <summary>
        /// Returns the Base64 of HMAC-SHA256 over the file's raw bytes, keyed with the UTF-8 bytes
        /// of FileGuid.
        /// </summary>
        static string Hash()
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(FileGuid)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(File.ReadAllBytes(GatewayFile)));
            }
        }
    }
}
