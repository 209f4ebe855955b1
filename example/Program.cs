/*
 * Runs a self-contained demonstration. It loads the gateway settings through FogConfiguration and
 * prints a few of them, then issues a token for a standard user. It then hosts DeviceService on a
 * loopback port and calls its one operation twice, once with the token and once without. The host
 * must be open before Call runs, and finally closes it even when a call throws.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using com.honeywell.usp.Fog.CommonLibrary;
using com.honeywell.usp.Fog.CommonLibrary.RolesAndPermission;
using LibraryAuthentication = com.honeywell.usp.Fog.CommonLibrary.Authentication.Authentication;

namespace Example
{
    [ServiceContract]
    public interface IDeviceService
    {
        /// <summary>
        /// WebGet maps an HTTP GET on the base address plus GetDeviceList to this method; Call
        /// builds exactly that path.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "GetDeviceList")]
        string GetDeviceList();
    }

    /// <summary>
    /// A gateway service operation: it checks the caller's token and the permission for its message.
    /// </summary>
    public class DeviceService : IDeviceService
    {
        public string GetDeviceList()
        {
            // WebOperationContext.Current is set only while WCF is dispatching a request, so this
            // line works only inside a service call.
            var request = WebOperationContext.Current.IncomingRequest;
            var user = LibraryAuthentication.VerifyToken(request);
            var allowed = RolePermissionMapping.RolePermissionCheck(Permission.GetDeviceList, request);
            return string.Format("user '{0}', {1} allowed: {2}", user, Permission.GetDeviceList, allowed);
        }
    }

    public static class Program
    {
        public static void Main()
        {
            var configuration = new FogConfiguration(false);
            var systemSettings = new FogSystemSettings(configuration).GetSystemSettings();
            Console.WriteLine("Settings file: {0}Configuration.dat", configuration.GetAppDataPath());
            Console.WriteLine("Application service port: {0}, log level: {1}",
                systemSettings.ServicesSettings.MainServiceSettings.AppServicePort, systemSettings.ServicesSettings.MainServiceSettings.AppLogLevel);
            Console.WriteLine("Web port: {0}, device discovery every {1} minutes",
                systemSettings.ServicesSettings.WebServiceSettings.WebPort, systemSettings.SchedulingSettings.DeviceDiscoveryInMinutes);

            var token = LibraryAuthentication.CreateToken("operator", Roles.StandardUser);
            // A missing ExamplePort key concatenates as an empty string, which leaves no port in
            // the address.
            var address = "http://127.0.0.1:" + ConfigurationManager.AppSettings["ExamplePort"] + "/";
            var host = new WebServiceHost(typeof(DeviceService), new Uri(address));
            host.Open();
            try
            {
                Console.WriteLine("With the token:    " + Call(address, token));
                Console.WriteLine("Without the token: " + Call(address, null));
            }
            finally
            {
                host.Close();
            }
        }

        static string Call(string address, string accessToken)
        {
            var request = (HttpWebRequest)WebRequest.Create(address + "GetDeviceList");
            // With no proxy, the loopback request is not routed through a system proxy.
            request.Proxy = null;
            if (accessToken != null)
            {
                request.Headers["AccessToken"] = accessToken;
            }
            // GetResponse throws a WebException when the service answers with an error status; the
            // exception leaves Main after finally has closed the host.
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
