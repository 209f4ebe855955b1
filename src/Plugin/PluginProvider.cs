/*
 * Loads plug-ins once, when the shared instance is built, and passes conversion data to them as
 * JSON on background tasks. The Plugin symbol defined here keeps the Conditional Initialize call
 * compiled into the constructor. If the symbol is removed, the call is dropped, _plugins stays
 * null and both convert methods return at once.
 */
#define Plugin
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using com.honeywell.usp.common.applicationlogger;
using com.honeywell.usp.Fog.CommonLibrary.UtilityHelper;
using Newtonsoft.Json;

namespace com.honeywell.usp.Fog.CommonLibrary.Plugin
{
    public class PluginProvider
    {
        List<IPlugin> _plugins;

        PluginProvider()
        {
            Initialize();
        }

        public static PluginProvider Instance => Singleton<PluginProvider>.Instance;

        /// <summary>
        /// Calls to this method are compiled only where the Plugin symbol is defined at the call
        /// site.
        /// </summary>
        [Conditional("Plugin")]
        void Initialize()
        {
            try
            {
                var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin\\");
                // Without a Plugin folder, _plugins stays null and BeforConvert and AfterConvert
                // do nothing.
                if (!Directory.Exists(dir))
                    return;

                // Only files named exactly "Plugin.dll" are scanned. Each type implementing
                // IPlugin is created with its parameterless constructor; if loading or creation
                // throws, the outer catch leaves _plugins null.
                _plugins = _plugins ?? Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin\\"), "Plugin.dll")
                                    .SelectMany(file => Assembly.LoadFrom(file).GetTypes(), (file, type) => new { file, type })
                                    .Where(e => e.type.GetInterfaces().Contains(typeof(IPlugin)))
                                    .Select(e => (IPlugin)Activator.CreateInstance(e.type))
                                    .ToList();

                // A plug-in whose Initialize throws is logged and left out of the convert calls;
                // the others are still initialized.
                foreach (var item in _plugins.ToList())
                {
                    try
                    {
                        item.Initialize();
                    }
                    catch (Exception ex)
                    {
                        // Removal is done on the loop's ToList copy, so the list being enumerated
                        // is never modified.
                        _plugins.Remove(item);
                        ApplicationLogger.Instance.LogError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while loading the plug-ins is logged and swallowed, so the service
                // keeps running.
                ApplicationLogger.Instance.LogError(ex);
            }
        }

        public void BeforConvert(string name, object data)
        {
            if (_plugins == null)
                return;

            // Data is serialized once, and the same string goes to every plug-in. Tasks are
            // started and not awaited, so plug-ins run in no set order, and their exceptions never
            // reach the caller.
            var msg = JsonConvert.SerializeObject(data);
            foreach (var item in _plugins)
            {
                if (item.IsBeforConvert)
                {
                    Task.Factory.StartNew(() =>
                    {
                        item.BeforConvert(name, msg);
                    });
                }
            }
        }

        /// <summary>
        /// Works like BeforConvert but selects plug-ins by IsAfterConvert.
        /// </summary>
        public void AfterConvert(string name, object data)
        {
            if (_plugins == null)
                return;

            var msg = JsonConvert.SerializeObject(data);
            foreach (var item in _plugins)
            {
                if (item.IsAfterConvert)
                {
                    Task.Factory.StartNew(() =>
                    {
                        item.AfterConvert(name, msg);
                    });
                }
            }
        }
    }
}
