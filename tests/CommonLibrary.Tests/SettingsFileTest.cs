/*
 * Base class for tests that touch the settings files under the common application data folder. The
 * constructor saves the bytes of every file under Root and then deletes the folder. Dispose
 * restores the default web proxy, deletes whatever the test left behind and writes the saved files
 * back. The SettingsFile collection keeps these tests from running in parallel, since they all
 * share one folder on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Xunit;

namespace CommonLibrary.Tests
{
    [CollectionDefinition("SettingsFile")]
    public class SettingsFileCollection
    {
    }

    /// <summary>
    /// Each test starts without the settings folders and leaves them, and the default proxy, as it
    /// found them.
    /// </summary>
    [Collection("SettingsFile")]
    public abstract class SettingsFileTest : IDisposable
    {
        protected static readonly string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Honeywell");
        protected static readonly string GatewayFile = Path.Combine(Root, "SafetySuite", "Gateway", "Configuration.dat");
        protected const string FileGuid = "032a5118-5951-4520-8f21-640408cd1759";

        readonly Dictionary<string, byte[]> saved = new Dictionary<string, byte[]>();
        /// <summary>
        /// A field initializer captures the proxy at construction, before the test body can replace
        /// it.
        /// </summary>
        readonly IWebProxy savedProxy = WebRequest.DefaultWebProxy;

        protected SettingsFileTest()
        {
            if (Directory.Exists(Root))
            {
                foreach (var file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
                {
                    // Each file is kept in memory under its full path. Empty directories are not
                    // recorded, so they are not recreated afterwards.
                    saved[file] = File.ReadAllBytes(file);
                }
                Directory.Delete(Root, true);
            }
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = savedProxy;
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
            foreach (var file in saved)
            {
                // Parent directories are recreated first, because the delete above removed them.
                Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                File.WriteAllBytes(file.Key, file.Value);
            }
        }
    }
}
