/*
 * Request types for device management operations. CheckDockStationStatus is the only one with
 * properties; every other type is empty.
 */
namespace com.honeywell.usp.message.operations.devicemanagement
{
    /// <summary>
    /// Carries a dock's address and product type along with two integers, DockAvailability and
    /// Timeout, on which this class puts no range or unit.
    /// </summary>
    public class CheckDockStationStatus
    {
        public int DockAvailability { get; set; }

        public string ProductType { get; set; }

        public string IpAddress { get; set; }

        public int Timeout { get; set; }
    }

    // Request messages that only Permission names; their class names are the permission strings.
    public class BatchDownloadData
    {
    }

    public class DownloadData
    {
    }

    public class DownloadDataFromDirectory
    {
    }

    public class GetDeviceConfiguration
    {
    }

    public class GetDeviceConfigurationFromFile
    {
    }

    public class GetDeviceDefaultConfiguration
    {
    }

    /// <summary>
    /// Shares its name with DeviceService's operation in the example but is a separate type in its
    /// own namespace.
    /// </summary>
    public class GetDeviceList
    {
    }

    public class GetDeviceRealtimeInfo
    {
    }

    public class GetLatestFirmware
    {
    }

    public class GetRequestList
    {
    }

    public class GetRequestProcessedResult
    {
    }

    public class RestoreDefaultConfiguration
    {
    }

    public class SendCommandToDevice
    {
    }

    public class SetDeviceConfiguration
    {
    }

    public class SetDeviceConfigurationToFile
    {
    }

    public class UpgradeFirmware
    {
    }
}
