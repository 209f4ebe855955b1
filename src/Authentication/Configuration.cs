using System;
using System.Configuration;

namespace com.honeywell.usp.Fog.CommonLibrary.Authentication
{
    public static class Configuration
    {

        /// <summary>
        /// Returns null for a missing key or when the configuration cannot be read, so callers must
        /// handle null.
        /// </summary>
        private static string GetConfigurationValue(string configParameter)
        {
            try
            {
                return ConfigurationManager.AppSettings[configParameter];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the session timeout.
        /// </summary>
        /// <value>
        /// The session timeout.
        /// </value>
        public static string SessionTimeout { get; } = GetConfigurationValue("SessionTimeOut");

        public static string ForgotSessionTimeout { get; } = GetConfigurationValue("ForgotSessionTimeout");

        /// <summary>
        /// Gets the user session expiry check timer duration in seconds.
        /// </summary>
        /// <value>
        /// The user session expiry check timer duration in seconds.
        /// </value>
        public static string UserSessionExpiryCheckTimerDurationInSeconds { get; } = GetConfigurationValue("UserSessionExpiryCheckTimerDurationInSeconds");

        /// <summary>
        /// Seconds between forgot-password cleanup runs. A value that is not an integer falls back
        /// to 60 in the session store.
        /// </summary>
        public static string UserForgetPasswordSessionExpiryCheckTimerDurationInSeconds { get; } = GetConfigurationValue("UserForgetPasswordSessionExpiryCheckTimerDurationInSeconds");

       

    }
}
