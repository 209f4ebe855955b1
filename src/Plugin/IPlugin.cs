namespace com.honeywell.usp.Fog.CommonLibrary.Plugin
{
    /// <summary>
    /// interface for plugin
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Fog call this function when fog start
        /// </summary>
        void Initialize();

        /// <summary>
        /// check whther the plugin use convert before call module of fog sdk.
        /// if false, fog service will not call before convert function.
        /// otherwise false
        /// </summary>
        bool IsBeforConvert { get; }
        /// <summary>
        /// called before convertor activity
        /// </summary>
        void BeforConvert(string name, string msg);
        /// <summary>
        /// check whther the plugin use convert after call module of fog sdk.
        /// if false, fog service will not call after convert function.
        /// otherwise false
        /// </summary>
        bool IsAfterConvert { get; }
        /// <summary>
        /// called after convertor activity
        /// </summary>
        void AfterConvert(string name, string msg);
    }
}
