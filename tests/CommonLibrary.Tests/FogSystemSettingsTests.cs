/*
 * Checks FogSystemSettings, which maps the values held by a FogConfiguration onto the system
 * settings, email and IQ migration models and writes changes back. Most tests get the settings,
 * change them, call a setter, then read through a new FogConfiguration to prove the values reached
 * the file. The port test also runs a process from the stubs folder on a free local port and puts
 * stubs/cmd first on PATH. It then checks that a port change moves the URL and certificate
 * bindings kept in the file named by NETSH_BINDINGS. Other tests cover port conflicts, stored
 * secrets kept when an update leaves them empty, and culture-based local settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using com.honeywell.usp.Fog.CommonLibrary;
using com.honeywell.usp.message.models.systemsettings;
using com.honeywell.usp.message.operations.systemsettings;
using Xunit;

namespace CommonLibrary.Tests
{
    public class FogSystemSettingsTests : SettingsFileTest
    {
        [Fact]
        public void AFreshFileGivesTheDefaults()
        {
            // A fresh settings file yields these defaults, while the computer name comes from DNS
            // rather than the file.
            var settings = new FogSystemSettings(new FogConfiguration(false)).GetSystemSettings();
            var services = settings.ServicesSettings;

            Assert.Equal(9100, services.MainServiceSettings.AppServicePort);
            Assert.Equal("Error", services.MainServiceSettings.AppLogLevel);
            Assert.Equal(9106, services.DBServiceSettings.ServicePort);
            Assert.Equal(9103, services.RAEServiceSettings.ServicePort);
            Assert.Equal(7104, services.FMServiceSettings.ServicePort);
            Assert.Empty(services.FMServiceSettings.DockStationSettings);
            Assert.Equal(80, services.WebServiceSettings.WebPort);
            // Written as 15 * 60, so the expected timeout is 900.
            Assert.Equal(15 * 60, services.WebServiceSettings.WebSessionTimeout);
            Assert.Equal(10, settings.SchedulingSettings.DeviceDiscoveryInMinutes);
            Assert.True(settings.SchedulingSettings.IsAutomaticallyRegisterDevices);
            Assert.Equal(1, settings.DisplaySettings.MeasurementUnit.RadiationDose);
            Assert.Equal(Dns.GetHostName(), settings.SystemDetails.ComputerName);
            Assert.Equal("1.0.0", settings.SystemDetails.SystemVersion);
        }

        [Fact]
        public void ChangedSettingsAreStoredAndReadBack()
        {
            var systemSettings = new FogSystemSettings(new FogConfiguration(false));
            var settings = systemSettings.GetSystemSettings();
            var services = settings.ServicesSettings;
            services.DBServiceSettings.Enable = false;
            services.RAEServiceSettings.IsAutoRAEAutoDiscoveryEnabled = true;
            services.RAEServiceSettings.DockStationSettings.Add(new DockStationSettings { DockIpAddress = "10.0.0.7", PortNumber = 4000, Notes = "bay 1" });
            services.RAEServiceSettings.DockStationSettings.Add(new DockStationSettings { DockIpAddress = "10.0.0.8", PortNumber = 4001, Notes = "bay 2" });
            // An address that is not a valid IP still round-trips, together with its IdoxType.
            services.FMServiceSettings.DockStationSettings.Add(new DockStationSettings { DockIpAddress = "10.0.0.x", IdoxType = 2, Notes = "idox" });
            services.WebServiceSettings.WebMaxSessions = 12;
            settings.SchedulingSettings.DeviceDiscoveryInMinutes = 25;
            settings.SchedulingSettings.IsAutomaticallyRegisterDevices = false;
            settings.DisplaySettings.MeasurementUnit.RadiationDose = 3;

            // One call stores every changed section, and the new instance below reads only what
            // reached the file.
            systemSettings.SetSystemSettings(settings);

            var reread = new FogSystemSettings(new FogConfiguration(false)).GetSystemSettings();
            Assert.False(reread.ServicesSettings.DBServiceSettings.Enable);
            Assert.True(reread.ServicesSettings.RAEServiceSettings.IsAutoRAEAutoDiscoveryEnabled);
            // RAE docks come back in the order they were added, each with address, port and notes
            // intact.
            Assert.Equal(new[] { "10.0.0.7:4000:bay 1", "10.0.0.8:4001:bay 2" },
                reread.ServicesSettings.RAEServiceSettings.DockStationSettings.Select(dock => dock.DockIpAddress + ":" + dock.PortNumber + ":" + dock.Notes));
            var fmDock = Assert.Single(reread.ServicesSettings.FMServiceSettings.DockStationSettings);
            Assert.Equal("10.0.0.x", fmDock.DockIpAddress);
            Assert.Equal(2, fmDock.IdoxType);
            Assert.Equal(12, reread.ServicesSettings.WebServiceSettings.WebMaxSessions);
            Assert.Equal(25, reread.SchedulingSettings.DeviceDiscoveryInMinutes);
            Assert.False(reread.SchedulingSettings.IsAutomaticallyRegisterDevices);
            Assert.Equal(3, reread.DisplaySettings.MeasurementUnit.RadiationDose);
        }

        [Fact]
        public void AServicePortChangeMovesTheBindings()
        {
            // These are three separate ephemeral ports. The old one is served by the process
            // started below, and the other two receive the moved app service and database
            // bindings.
            var oldPort = FreePort();
            var newPort = FreePort();
            var newDatabasePort = FreePort();
            var stubs = StubsFolder();
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var bindings = Path.Combine(folder, "bindings");
            Directory.CreateDirectory(folder);
            // These are the bindings before the change: a URL reservation and a certificate
            // binding on oldPort for the app service, plus a certificate binding on 9106, the
            // default database port.
            File.WriteAllLines(bindings, new[]
            {
                "urlacl url=https://+:" + oldPort + "/Sotera/AppService/ user=Everyone",
                "sslcert ipport=0.0.0.0:" + oldPort + " appid={1} certhash=OLD",
                "sslcert ipport=0.0.0.0:9106 appid={2} certhash=OLD",
            });
            var path = Environment.GetEnvironmentVariable("PATH");
            // stubs/cmd goes first on PATH, so commands started without a full path are looked up
            // there first. NETSH_BINDINGS names the bindings file that the test reads afterwards.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "cmd") + ":" + path);
            Environment.SetEnvironmentVariable("NETSH_BINDINGS", bindings);
            // Certificate checks accept any certificate and no proxy is used, so HTTPS calls reach
            // the local process directly.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            WebRequest.DefaultWebProxy = null;
            // The script is given the old port and the folder, and the test later loads
            // folder/cert.pem to compare certificate hashes.
            var server = Process.Start("bash", Path.Combine(stubs, "appservice", "serve") + " " + oldPort + " " + folder);
            try
            {
                // Waits until something accepts connections on oldPort before any settings call is
                // made.
                WaitForPort(oldPort);
                var configuration = new FogConfiguration(false);
                // Stores a URL on oldPort, so the port change has a running service and existing
                // bindings to move from.
                configuration.ApplicationServiceURL = "https://localhost:" + oldPort + "/Sotera/AppService/";
                configuration.SaveToFile();
                var systemSettings = new FogSystemSettings(configuration);
                var settings = systemSettings.GetSystemSettings();
                settings.ServicesSettings.MainServiceSettings.AppServicePort = newPort;
                settings.ServicesSettings.DBServiceSettings.ServicePort = newDatabasePort;

                systemSettings.SetSystemSettings(settings);

                // Both URLs keep their host and path and take the new ports.
                var switched = new FogConfiguration(false);
                Assert.Equal("https://localhost:" + newPort + "/Sotera/AppService/", switched.ApplicationServiceURL);
                Assert.Equal("https://localhost:" + newDatabasePort + "/Sotera/DatabaseService/", switched.DatabaseServiceURL);
                var hash = new X509Certificate2(Path.Combine(folder, "cert.pem")).GetCertHashString();
                var lines = File.ReadAllLines(bindings);
                // There are still three lines, so the old entries are replaced in place rather
                // than added to. The new app service binding carries the hash of the certificate
                // at folder/cert.pem.
                Assert.Equal(3, lines.Length);
                Assert.Equal("urlacl url=https://+:" + newPort + "/Sotera/AppService/ user=Everyone", lines[0]);
                Assert.StartsWith("sslcert ipport=0.0.0.0:" + newPort + " appid={", lines[1]);
                Assert.EndsWith("} certhash=" + hash, lines[1]);
                // The database binding moves from 9106 to its new port.
                Assert.StartsWith("sslcert ipport=0.0.0.0:" + newDatabasePort + " appid={", lines[2]);

                // oldPort is still held open by the process started above. The reread shows that
                // neither the port nor the log level change was saved, so the whole update is left
                // out rather than applied in part.
                settings.ServicesSettings.MainServiceSettings.AppServicePort = oldPort;
                settings.ServicesSettings.MainServiceSettings.AppLogLevel = "Verbose";
                systemSettings.SetSystemSettings(settings);

                var reread = new FogConfiguration(false);
                Assert.Equal("https://localhost:" + newPort + "/Sotera/AppService/", reread.ApplicationServiceURL);
                Assert.Equal("Error", reread.ApplicationLoggingLevel);
            }
            finally
            {
                // This runs even on failure: the process is stopped before its folder is deleted,
                // and PATH and the certificate callback are restored.
                server.Kill();
                server.WaitForExit();
                Environment.SetEnvironmentVariable("PATH", path);
                ServicePointManager.ServerCertificateValidationCallback = null;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PortsInUseAreNamed()
        {
            var systemSettings = new FogSystemSettings(new FogConfiguration(false));
            var settings = systemSettings.GetSystemSettings();
            var services = settings.ServicesSettings;
            var invalidPorts = new List<string>();

            // With the defaults every port is free and the list stays empty.
            Assert.True(systemSettings.IsPortsAvailable(settings, ref invalidPorts));
            Assert.Empty(invalidPorts);

            services.FMServiceSettings.ServicePort = services.RAEServiceSettings.ServicePort;
            Assert.False(systemSettings.IsPortsAvailable(settings, ref invalidPorts));
            // A shared port names both settings, each as the full type name plus .ServicePort, RAE
            // first and then FM.
            Assert.Equal(new[] { typeof(RAEServiceSettings).FullName + ".ServicePort", typeof(FMServiceSettings).FullName + ".ServicePort" }, invalidPorts);

            // A listener on an ephemeral loopback port with an accepted connection keeps that port
            // in use while the check runs.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (var accepted = listener.AcceptTcpClient())
                {
                    services.FMServiceSettings.ServicePort = 7104;
                    services.DBServiceSettings.ServicePort = ((IPEndPoint)listener.LocalEndpoint).Port;
                    // FM goes back to its default to clear the duplicate, and the list is emptied
                    // so only this call's names are compared.
                    invalidPorts.Clear();

                    Assert.False(systemSettings.IsPortsAvailable(settings, ref invalidPorts));
                    // Only the database port is reported, so a port with a live listener counts as
                    // unavailable.
                    Assert.Equal(new[] { typeof(DBServiceSettings).FullName + ".ServicePort" }, invalidPorts);
                }
            }
            listener.Stop();
        }

        [Fact]
        public void TheEmailPasswordIsStoredEncrypted()
        {
            var systemSettings = new FogSystemSettings(new FogConfiguration(false));
            var email = new EmailSettings { EmailAccount = "gateway@example.org", Username = "mailer", Password = "mail-secret", Server = "localhost", Port = 2525, IsRequireSSL = true };

            // The stored file never contains the password in clear text.
            Assert.True(systemSettings.SetEmailSettings(email));
            Assert.DoesNotContain("mail-secret", File.ReadAllText(GatewayFile));

            // An empty password on a later save keeps the stored one, while other fields such as
            // the port still update.
            email.Password = string.Empty;
            email.Port = 2526;
            Assert.True(systemSettings.SetEmailSettings(email));

            var reread = new FogSystemSettings(new FogConfiguration(false)).GetEmailSettings();
            Assert.Equal("mail-secret", reread.Password);
            Assert.Equal(2526, reread.Port);
            Assert.True(reread.IsRequireSSL);
            Assert.Equal("mailer", reread.Username);
        }

        [Fact]
        public void LocalSettingsFollowTheCurrentCulture()
        {
            // CurrentCulture is changed for this test and restored in finally, since it affects
            // the rest of the thread.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Static: it reads formats from the current culture, not from the settings file.
                var local = FogSystemSettings.GetLocalSystemSetting();

                Assert.Equal("dd.MM.yyyy", local.ShortDatePattern);
                Assert.Equal(",", local.NumberDecimalSeparator);
                Assert.Equal("€", local.CurrencySymbol);
                // FirstDayOfWeek is the DayOfWeek value as an int, so 1 is Monday for de-DE.
                Assert.Equal(1, local.FirstDayOfWeek);
                Assert.Contains("Montag", local.DayNames);
                Assert.Equal(new[] { 3 }, local.NumberGroupSizes);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MigrationSettingsArePersisted()
        {
            var systemSettings = new FogSystemSettings(new FogConfiguration(false));
            var config = new IqMigrationConfig { SyncType = "Daily", MigrationEnabled = true, DatabaseServer = "localhost", DatabaseUser = "iq", DatabasePassword = "iq-secret", SyncInterval = 30, DatabaseName = "iqdb" };

            // ErrorCode 0 means the config was stored, while a null config returns 1, as checked
            // at the end.
            Assert.Equal(0, systemSettings.SetIqMigrationConfig(config).ErrorCode);
            // An empty password on update keeps the stored one, and the response echoes the new
            // interval.
            config.DatabasePassword = string.Empty;
            config.SyncInterval = 45;
            Assert.Equal(45, systemSettings.SetIqMigrationConfig(config).SyncInterval);

            var reread = new FogSystemSettings(new FogConfiguration(false));
            var response = reread.GetIqMigrationConfig();
            Assert.Equal("Daily", response.SyncType);
            Assert.True(response.MigrationEnabled);
            Assert.Equal(45, response.SyncInterval);
            Assert.Equal("iqdb", response.DatabaseName);
            // The get response carries the sync fields, while IqMigrationConfig() gives the full
            // stored config, including the password kept from the first save.
            Assert.Equal("iq-secret", reread.IqMigrationConfig().DatabasePassword);
            Assert.Equal(1, reread.SetIqMigrationConfig(null).ErrorCode);
        }

        [Fact]
        public void MigrationByTimeStoresTheConfig()
        {
            var systemSettings = new FogSystemSettings(new FogConfiguration(false));
            var config = new IqMigrationConfig { SyncType = "Once", DatabaseServer = "localhost", DatabaseUser = "iq", DatabasePassword = "iq-secret", SyncInterval = 60, DatabaseName = "iqdb", SyncFrom = "2026-01-01", SyncTo = "2026-02-01", ErrorCode = 5 };

            // The request's config is stored as the migration config, and its sync range is echoed
            // back.
            var response = systemSettings.StartIqMigrationByTime(new StartIqMigrationByTime { IqMigrationConfig = config });

            Assert.Equal("2026-01-01", response.SyncFrom);
            Assert.Equal("2026-02-01", response.SyncTo);
            // The ErrorCode of 5 in the request is not copied, so the response reports 0.
            Assert.Equal(0, response.ErrorCode);
            var stored = new FogSystemSettings(new FogConfiguration(false)).IqMigrationConfig();
            Assert.Equal("Once", stored.SyncType);
            Assert.Equal(60, stored.SyncInterval);
            Assert.Equal("iq-secret", stored.DatabasePassword);
        }

        /// <summary>
        /// Binds to port 0 so the OS picks a free port, then releases it for the caller.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void WaitForPort(int port)
        {
            // Makes up to 100 connection attempts 100 ms apart, about ten seconds, before giving
            // up with TimeoutException.
            for (var attempt = 0; attempt < 100; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("the HTTPS stand-in did not start on port " + port);
        }

        /// <summary>
        /// Walks up from the test binary's folder until a directory containing stubs is found, so
        /// one must exist in some ancestor.
        /// </summary>
        static string StubsFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "stubs");
        }
    }
}
