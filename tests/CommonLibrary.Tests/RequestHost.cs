/*
 * Hosts a small WCF web service on the loopback address, so tests can send real HTTP requests with
 * an AccessToken header to the library's authentication and permission methods. RequestService
 * maps the operation named in the URL path to one library call and returns the result as a JSON
 * string. RequestHost opens the service on a free port, and its Call method builds the request and
 * strips the JSON quotes from the reply. SessionsCollection makes xUnit create one RequestHost for
 * all tests in the "Sessions" collection and dispose it after they finish.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Web;
using com.honeywell.usp.Fog.CommonLibrary.RolesAndPermission;
using Xunit;
using LibraryAuthentication = com.honeywell.usp.Fog.CommonLibrary.Authentication.Authentication;

namespace CommonLibrary.Tests
{
    [ServiceContract]
    public interface IRequestService
    {
        /// <summary>
        /// The template binds the path segment to operation and the query value to message, so
        /// "VerifyToken?message=" gives operation "VerifyToken" and an empty message.
        /// </summary>
        [OperationContract, WebGet(UriTemplate = "{operation}?message={message}", ResponseFormat = WebMessageFormat.Json)]
        string Call(string operation, string message);
    }

    /// <summary>
    /// The hosting service's part: each operation hands the incoming request to the library.
    /// </summary>
    public class RequestService : IRequestService
    {
        public string Call(string operation, string message)
        {
            // The library methods are given the whole incoming request rather than a token string,
            // so they read the header themselves.
            var request = WebOperationContext.Current.IncomingRequest;
            switch (operation)
            {
                case "VerifyToken": return LibraryAuthentication.VerifyToken(request);
                case "GetAccessToken": return LibraryAuthentication.GetAccessToken(request);
                case "GetUserRole": return LibraryAuthentication.GetUserRole(request);
                // Boolean results become the text "True" or "False" through ToString, and the
                // tests compare against that text.
                case "RemoveToken": return LibraryAuthentication.RemoveToken(request).ToString();
                case "VerifyForgotToken": return LibraryAuthentication.VerifyForgotToken(request);
                case "RemoveForgotToken": return LibraryAuthentication.RemoveForgotToken(request).ToString();
                case "Permission": return RolePermissionMapping.RolePermissionCheck(message, request).ToString();
                // An unknown operation makes the call fail, so a mistyped operation name in a test
                // turns into an error response rather than an empty result.
                default: throw new ArgumentException(operation);
            }
        }
    }

    /// <summary>
    /// A WebServiceHost on 127.0.0.1 for the session and permission tests.
    /// </summary>
    public sealed class RequestHost : IDisposable
    {
        readonly WebServiceHost host;
        readonly string baseAddress;

        public RequestHost()
        {
            // Binding port 0 lets the operating system pick a free port. The listener is then
            // stopped so the web host can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            baseAddress = "http://127.0.0.1:" + port + "/";
            host = new WebServiceHost(typeof(RequestService), new Uri(baseAddress));
            host.Open();
        }

        /// <summary>
        /// Calls an operation, with the AccessToken header when a token is given.
        /// </summary>
        public string Call(string operation, string accessToken, string message = "")
        {
            var request = (HttpWebRequest)WebRequest.Create(baseAddress + operation + "?message=" + message);
            // With no proxy, the loopback request goes straight to the host rather than through
            // the system's default proxy.
            request.Proxy = null;
            if (accessToken != null)
            {
                // The header is set only for a non-null token, so passing null tests a request
                // with no header at all, while an empty string sends an empty header.
                request.Headers["AccessToken"] = accessToken;
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                // The JSON response format wraps a string in quotes, so a reply of "True" in
                // quotes is returned as True.
                return reader.ReadToEnd().Trim('"');
            }
        }

        public void Dispose()
        {
            host.Close();
        }
    }

    [CollectionDefinition("Sessions")]
    public class SessionsCollection : ICollectionFixture<RequestHost>
    {
    }
}
