/*
 * Checks that the plug-in provider is a single shared instance and that it hands convert calls to
 * plug-ins as JSON text. The test plug-ins record their calls in static queues, which the test
 * reads back by reflection from the loaded Plugin assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using com.honeywell.usp.Fog.CommonLibrary.Plugin;
using Xunit;

namespace CommonLibrary.Tests
{
    public class PluginProviderTests
    {
        [Fact]
        public void PluginsAreInitialisedOnceAndGetTheJsonTheyAskFor()
        {
            var provider = PluginProvider.Instance;
            // Reading Instance twice must give back the same object.
            Assert.Same(provider, PluginProvider.Instance);

            provider.BeforConvert("GetDeviceList", new { Id = 7 });
            provider.AfterConvert("GetDeviceList", new { Id = 8 });

            var converting = Calls("ConvertingPlugin");
            // The loop polls up to 50 times at 100 ms, about five seconds, until three calls are
            // recorded, so the test does not depend on when the plug-in records them.
            for (var wait = 0; wait < 50 && converting.Count() < 3; wait++)
            {
                Thread.Sleep(100);
            }
            // The calls are sorted because their order is not asserted, and the anonymous object
            // with Id = 8 is expected to arrive as the text {"Id":8}.
            Assert.Equal(new[] { "AfterConvert GetDeviceList {\"Id\":8}", "BeforConvert GetDeviceList {\"Id\":7}", "Initialize" }, converting.OrderBy(call => call));
            // QuietPlugin turns down both convert calls through its flags, so only its
            // initialisation should be recorded.
            Assert.Equal(new[] { "Initialize" }, Calls("QuietPlugin"));
        }

        /// <summary>
        /// The calls a plug-in class of the loaded Plugin.dll has recorded.
        /// </summary>
        static IEnumerable<string> Calls(string plugin)
        {
            // Single fails the test if no assembly named Plugin is loaded, or if more than one is.
            var assembly = AppDomain.CurrentDomain.GetAssemblies().Single(loaded => loaded.GetName().Name == "Plugin");
            return (IEnumerable<string>)assembly.GetType("Plugin." + plugin).GetField("Calls").GetValue(null);
        }
    }
}
