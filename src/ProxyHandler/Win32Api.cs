/*
 * P/Invoke declarations for WinHTTP proxy resolution. A caller opens a session with WinHttpOpen,
 * fills WINHTTP_AUTOPROXY_OPTIONS, asks WinHttpGetProxyForUrl for the proxy of one URL, and closes
 * the session with WinHttpCloseHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace com.honeywell.usp.Fog.CommonLibrary.ProxyHandler
{
    /// <summary>
    /// Declarations of the WinHTTP functions and structures that resolve a proxy from a PAC file.
    /// </summary>
    public static class Win32Api
    {
        [Flags]
        public enum AutoProxyFlags
        {
            /// <summary>
            /// These match the WinHTTP values 1 for auto-detect and 2 for a configuration URL; with
            /// 2 set, lpszAutoConfigUrl must hold the PAC file address.
            /// </summary>
            AutoDetect = 1,
            AutoProxyConfigURL = 2
        }

        [Flags]
        public enum AutoProxyDetectionFlags
        {
            DetectDHCP = 1,
            DetectDNS = 2
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WINHTTP_AUTOPROXY_OPTIONS
        {
            public int dwFlags;
            public int dwAutoDetectFlags;
            public string lpszAutoConfigUrl;
            public IntPtr lpvReserved;
            public int dwReserved;
            /// <summary>
            /// A bool field marshals as a four-byte Win32 BOOL by default, which keeps this
            /// struct's layout in line with the native one.
            /// </summary>
            public bool fAutoLogonIfChallenged;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WINHTTP_PROXY_INFO
        {
            public int dwAccessType;
            public string lpszProxy;
            public string lpszProxyBypass;
        }

        [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr WinHttpOpen(string pwszUserAgent, int dwAccessType, IntPtr pwszProxyName, IntPtr pwszProxyBypass, int dwFlags);

        [DllImport("winhttp.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool WinHttpGetProxyForUrl(IntPtr hSession, string lpcwszUrl, ref WINHTTP_AUTOPROXY_OPTIONS pAutoProxyOptions, ref WINHTTP_PROXY_INFO pProxyInfo);

        [DllImport("winhttp.dll", SetLastError = true)]
        public static extern bool WinHttpCloseHandle(IntPtr hInternet);

        /// <summary>
        /// Read this straight after a failing call. SetLastError on the imports makes the code
        /// available, and another P/Invoke can overwrite it.
        /// </summary>
        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }
    }
}
