/*
 * Plain property bags that describe the gateway's settings as one tree. SystemSettings at the root
 * holds the service, scheduling, display and machine-detail groups, and ServicesSettings holds one
 * group per service. Program reads values through this tree, such as the main service port and the
 * device discovery interval. EmailSettings stands apart and cannot be reached from the root.
 */
using System.Collections.Generic;

namespace com.honeywell.usp.message.models.systemsettings
{
    /// <summary>
    /// The nested groups start as null; only the two dock station lists are created on
    /// construction.
    /// </summary>
    public class SystemSettings
    {
        public ServicesSettings ServicesSettings { get; set; }

        public SchedulingSettings SchedulingSettings { get; set; }

        public DisplaySettings DisplaySettings { get; set; }

        public SystemDetails SystemDetails { get; set; }
    }

    public class ServicesSettings
    {
        public MainServiceSettings MainServiceSettings { get; set; }

        public DBServiceSettings DBServiceSettings { get; set; }

        public RAEServiceSettings RAEServiceSettings { get; set; }

        public FMServiceSettings FMServiceSettings { get; set; }

        public WebServiceSettings WebServiceSettings { get; set; }
    }

    public class MainServiceSettings
    {
        public int AppServicePort { get; set; }

        public string AppLogLevel { get; set; }
    }

    public class DBServiceSettings
    {
        public bool Enable { get; set; }

        public int ServicePort { get; set; }
    }

    public class RAEServiceSettings
    {
        public bool Enable { get; set; }

        public int ServicePort { get; set; }

        public bool IsAutoRAEAutoDiscoveryEnabled { get; set; }

        public bool EraseAutoRae { get; set; }

        /// <summary>
        /// Starts as an empty list, so entries can be added to a new instance without creating the
        /// list first; a setter can still replace it with null.
        /// </summary>
        public List<DockStationSettings> DockStationSettings { get; set; } = new List<DockStationSettings>();
    }

    public class FMServiceSettings
    {
        public bool Enable { get; set; }

        public int ServicePort { get; set; }

        public bool IsIDOXAutoDiscoveryEnabled { get; set; }

        public List<DockStationSettings> DockStationSettings { get; set; } = new List<DockStationSettings>();
    }

    /// <summary>
    /// Used by both the RAE and FM service groups, so a change to this shape affects both lists.
    /// </summary>
    public class DockStationSettings
    {
        public string DockIpAddress { get; set; }

        public int PortNumber { get; set; }

        public int IdoxType { get; set; }

        public string Notes { get; set; }
    }

    public class WebServiceSettings
    {
        /// <summary>
        /// Enable sits beside two separate port numbers, WebPort and WebServicePort; Program prints
        /// WebPort.
        /// </summary>
        public bool Enable { get; set; }

        public int WebPort { get; set; }

        public int WebServicePort { get; set; }

        public int WebMaxSessions { get; set; }

        public int WebSessionTimeout { get; set; }

        public int WebMaxCurrentUserNumber { get; set; }
    }

    public class SchedulingSettings
    {
        public int DeviceDiscoveryInMinutes { get; set; }

        public bool IsAutomaticallyRegisterDevices { get; set; }
    }

    public class DisplaySettings
    {
        public MeasurementUnit MeasurementUnit { get; set; }
    }

    public class MeasurementUnit
    {
        public int RadiationDose { get; set; }
    }

    public class SystemDetails
    {
        public string ComputerName { get; set; }

        public string IpAddress { get; set; }

        public string MacAddress { get; set; }

        public string SystemVersion { get; set; }

        public string BuildDate { get; set; }

        public string PlatformId { get; set; }
    }

    /// <summary>
    /// Not a property of SystemSettings, so its server, port and SSL values live outside the
    /// ServicesSettings groups.
    /// </summary>
    public class EmailSettings
    {
        public string EmailAccount { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Server { get; set; }

        public int Port { get; set; }

        public bool IsRequireSSL { get; set; }

        public bool IsAuthenticationEnabled { get; set; }
    }
}
