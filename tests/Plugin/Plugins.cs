/*
 * Two IPlugin implementations in the Plugin assembly, which PluginProviderTests reads by
 * reflection. Each one appends a text line for every call to its own static queue. They differ
 * only in the flags that say whether they want the before-convert and after-convert calls.
 */
using System.Collections.Concurrent;
using com.honeywell.usp.Fog.CommonLibrary.Plugin;

namespace Plugin
{
    /// <summary>
    /// Wants both convert calls and records every call.
    /// </summary>
    public class ConvertingPlugin : IPlugin
    {
        /// <summary>
        /// The queue is static so the test can read it without the instance the provider created. A
        /// ConcurrentQueue lets calls enqueue from any thread while the test reads.
        /// </summary>
        public static readonly ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();

        public bool IsBeforConvert => true;

        public bool IsAfterConvert => true;

        public void Initialize() => Calls.Enqueue("Initialize");

        /// <summary>
        /// Records "BeforConvert", the name and the message separated by spaces, which is the exact
        /// text the test compares.
        /// </summary>
        public void BeforConvert(string name, string msg) => Calls.Enqueue("BeforConvert " + name + " " + msg);

        public void AfterConvert(string name, string msg) => Calls.Enqueue("AfterConvert " + name + " " + msg);
    }

    /// <summary>
    /// Wants neither convert call and records every call.
    /// </summary>
    public class QuietPlugin : IPlugin
    {
        public static readonly ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();

        /// <summary>
        /// Both flags are false, so only Initialize is expected here, even though the convert
        /// methods would record a call if one were made.
        /// </summary>
        public bool IsBeforConvert => false;

        public bool IsAfterConvert => false;

        public void Initialize() => Calls.Enqueue("Initialize");

        public void BeforConvert(string name, string msg) => Calls.Enqueue("BeforConvert " + name + " " + msg);

        public void AfterConvert(string name, string msg) => Calls.Enqueue("AfterConvert " + name + " " + msg);
    }
}
