using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace com.honeywell.usp.Fog.CommonLibrary.Utility
{
    /// <summary>
    /// This machine's host name, first IPv4 address and the MAC of its first up, non-loopback
    /// interface.
    /// </summary>
    public static class SystemDetails
    {
        public static string ComputerName => Dns.GetHostName();

        public static string IpAddress => Dns.GetHostAddresses(Dns.GetHostName())
            .FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork)?.ToString();

        public static string MacAddress => NetworkInterface.GetAllNetworkInterfaces()
            .FirstOrDefault(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            ?.GetPhysicalAddress().ToString();
    }
}
