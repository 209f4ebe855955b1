using System;

namespace com.honeywell.usp.common.applicationlogger
{
    /// <summary>
    /// Levels as the settings name them: 1 Debug, 2 Info, 3 warn, 4 error, 5 fatal, 6 nothing.
    /// </summary>
    public enum LogLevel
    {
        Debug = 1,
        Info,
        Warn,
        Error,
        Fatal,
        Nothing
    }

    /// <summary>
    /// Writes one line per entry, with time, level, source and message, to standard error.
    /// </summary>
    public sealed class ApplicationLogger
    {
        static readonly object SyncRoot = new object();

        ApplicationLogger()
        {
        }

        public static ApplicationLogger Instance { get; } = new ApplicationLogger();

        public void LogError(Exception exception)
        {
            Write(LogLevel.Error, exception.Source, exception.ToString());
        }

        public void LogERRORInformation(string message)
        {
            Write(LogLevel.Error, string.Empty, message);
        }

        public void LogFATALException(string source, Exception exception)
        {
            Write(LogLevel.Fatal, source, exception.ToString());
        }

        public void LogFATALException(string source, Exception exception, string method)
        {
            Write(LogLevel.Fatal, source + "." + method, exception.ToString());
        }

        void Write(LogLevel level, string source, string message)
        {
            lock (SyncRoot)
            {
                Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}", DateTime.Now, level.ToString().ToUpperInvariant(), source, message);
            }
        }
    }
}

namespace com.honeywell.usp.common.applicationlogger.Classes
{
    /// <summary>
    /// Interceptor that ISendMessage names for logging its calls; nothing here calls it.
    /// </summary>
    public class LoggerInterceptor
    {
    }
}
