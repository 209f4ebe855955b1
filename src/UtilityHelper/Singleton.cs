using System;

namespace com.honeywell.usp.Fog.CommonLibrary.UtilityHelper
{
    /// <summary>
    /// One T per process, created on first use through T's private parameterless constructor.
    /// </summary>
    public static class Singleton<T> where T : class
    {
        static readonly Lazy<T> instance = new Lazy<T>(() => (T)Activator.CreateInstance(typeof(T), true));

        public static T Instance => instance.Value;
    }
}
