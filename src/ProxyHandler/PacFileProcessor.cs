using System;
using com.honeywell.usp.common.applicationlogger;

namespace com.honeywell.usp.Fog.CommonLibrary.ProxyHandler
{
    public class PacFileProcessor
    {
        /// <summary>
        /// Gets the proxy URL from pac file
        /// </summary>
        /// <param name="pacFileUrl">The PAC file URL.</param>
        /// <param name="PRMServerUrl">The PRM Server URL.</param>
        /// <returns>proxy server url</returns>
        public static string GetProxyUrlFromPacFile(string pacFileUrl, string PRMServerUrl)
        {
            string prmServer = GetPRMServer(PRMServerUrl);
            IntPtr hInternet = Win32Api.WinHttpOpen("User", 0, IntPtr.Zero, IntPtr.Zero, 0);
            Win32Api.WINHTTP_AUTOPROXY_OPTIONS autoProxyOptions = new Win32Api.WINHTTP_AUTOPROXY_OPTIONS();
            Win32Api.WINHTTP_PROXY_INFO proxyInfo = new Win32Api.WINHTTP_PROXY_INFO();

            // Only the PAC script URL is used here, so the auto-detect flags on the next line take
            // no effect unless AutoDetect is also set in dwFlags.
            autoProxyOptions.dwFlags = (int)Win32Api.AutoProxyFlags.AutoProxyConfigURL;
            autoProxyOptions.dwAutoDetectFlags = (int)(Win32Api.AutoProxyDetectionFlags.DetectDHCP | Win32Api.AutoProxyDetectionFlags.DetectDNS);
            autoProxyOptions.lpszAutoConfigUrl = pacFileUrl;

            bool isSucceeded = Win32Api.WinHttpGetProxyForUrl(hInternet, prmServer, ref autoProxyOptions, ref proxyInfo);

            // The error is read before closing the handle, which would overwrite it. The session
            // handle is closed before the result is read, so nothing leaks on either branch.
            int lastError = Win32Api.GetLastError();
            Win32Api.WinHttpCloseHandle(hInternet);
            if (isSucceeded)
            {
                return proxyInfo.lpszProxy;
            }
            else
            {
                // On failure the error is logged and an empty string is returned, so callers treat
                // empty as "no proxy found".
                ApplicationLogger.Instance.LogERRORInformation(string.Format("Error at GetProxyUrlFromPacFile: {0}", lastError));
                return string.Empty;
            }
        }

        private static string GetPRMServer(string prmServerUrl)
        {
            // The PRM server URL must contain "/soap"; everything before it is the URL the proxy
            // is resolved for. Without it IndexOf returns -1 and Substring throws, before the
            // session is opened.
            return prmServerUrl.Substring(0, prmServerUrl.IndexOf("/soap"));
        }
    }
}
