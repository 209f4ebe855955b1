using System.Configuration;

namespace com.honeywell.usp.Fog.CommonLibrary.Utility
{
    /// <summary>
    /// Cloud URLs from the caller's app.config appSettings; null when a key is absent.
    /// </summary>
    public static class GatewayConfiguration
    {
        public static string RegistrationUrl { get; } = ConfigurationManager.AppSettings["RegistrationUrl"];

        public static string FirmwareDownloadUrl { get; } = ConfigurationManager.AppSettings["FirmwareDownloadUrl"];

        public static string FileUploadUrl { get; } = ConfigurationManager.AppSettings["FileUploadUrl"];
    }
}
