/*
 * Builds gateway diagnostics responses and dock-station requests from the injected fog
 * configuration and from request name/value lists. GetServiceNamesResponse and
 * GetServiceUrlsResponse append pairs to a response the caller passes in and hand that same object
 * back. Dock IP addresses are shown to callers as comma-separated lists but stored in
 * configuration in a ":/"-separated form with a trailing ":"; UpdateIpAddressToFile converts one
 * way and GetDockIpAddresses converts back. GetSafetySuiteLogs copies logs to a staging folder,
 * zips it, deletes the folder and reports the zip path.
 */
using com.honeywell.usp.message.models.communication;
using System;
using System.Collections.Generic;
using System.Linq;
using com.honeywell.usp.message.enumeration;
using System.IO.Compression;
using System.IO;
using com.honeywell.usp.Fog.CommonLibrary.Utility;
using com.honeywell.usp.Fog.CommonLibrary.SentienceModels;
using com.honeywell.usp.message.operations.devicemanagement;

namespace com.honeywell.usp.Fog.CommonLibrary.Diagnostics
{
    public class SafetySuiteDiagnosticsHelper
    {
        private IFogConfiguration _fogConfiguration;

        public SafetySuiteDiagnosticsHelper(IFogConfiguration fogConfiguration)
        {
            _fogConfiguration = fogConfiguration;
        }

        /// <summary>
        /// Entries are appended, not replaced, so calling this twice on one response adds each name
        /// twice.
        /// </summary>
        public CommonGWDiagnosticsCommandResponse GetServiceNamesResponse(CommonGWDiagnosticsCommandResponse gwDiagnosticsCommandViewServicesResponse)
        {
            var gatewayProps = new List<USPDictionary>
            {
                new USPDictionary { Name = "FMServiceName", Value = _fogConfiguration.FMServiceName },
                new USPDictionary { Name = "RAEServiceName", Value = _fogConfiguration.RAEServiceName },
                new USPDictionary { Name = "MainServiceName", Value = _fogConfiguration.MainServiceName },
                new USPDictionary { Name = "ObserverServiceName", Value = _fogConfiguration.ObserverServiceName },
            };
            gwDiagnosticsCommandViewServicesResponse.GatewayProps.AddRange(gatewayProps);
            return gwDiagnosticsCommandViewServicesResponse;                
            
        }

        /// <summary>
        /// Values come from two sources: service URLs from the injected configuration, and
        /// registration, firmware and upload URLs from the static GatewayConfiguration.
        /// </summary>
        public CommonGWDiagnosticsCommandResponse GetServiceUrlsResponse(CommonGWDiagnosticsCommandResponse gwDiagnosticsCommandViewUrlResponse)
        {
            var gatewayProps = new List<USPDictionary>
            {
                new USPDictionary { Name = "ApplicationServiceURL", Value = _fogConfiguration.ApplicationServiceURL },
                new USPDictionary { Name = "LowPriorityServiceURL", Value = _fogConfiguration.LowPriorityServiceURL },
                new USPDictionary { Name = "HighPriorityServiceURL", Value = _fogConfiguration.HighPriorityServiceURL },
                new USPDictionary { Name = "FMDeviceServiceURL", Value = _fogConfiguration.FMDeviceServiceURL },
                new USPDictionary { Name = "RAEDeviceServiceURL", Value = _fogConfiguration.RAEDeviceServiceURL },
                new USPDictionary { Name = "ObserverServiceURL", Value = _fogConfiguration.ObserverServiceURL },
                new USPDictionary { Name = "RegistrationUrl", Value = GatewayConfiguration.RegistrationUrl },
                new USPDictionary { Name = "FirmwareDownloadUrl", Value = GatewayConfiguration.FirmwareDownloadUrl },
                new USPDictionary { Name = "FileUploadUrl", Value = GatewayConfiguration.FileUploadUrl },
            };
            gwDiagnosticsCommandViewUrlResponse.GatewayProps.AddRange(gatewayProps);
            return gwDiagnosticsCommandViewUrlResponse;            
        }

        /// <summary>
        /// Entries are found by substring (Contains), so the first name containing "IpAddress" or
        /// "Timeout" wins. First throws InvalidOperationException when no name matches, and
        /// int.Parse throws on a non-numeric timeout. The timeout is given in seconds and
        /// multiplied by ConversionHelper.SecondsIntoMilliSeconds.
        /// </summary>
        public CheckDockStationStatus CheckIDOXTimeout(GatewayDiagnosticsCommandRequest gatewayDiagnosticsCommandRequest)
        {
            var checkDockRequest = new CheckDockStationStatus
            {
                DockAvailability = (int)ProductIdOperations.IdoxTimeout,
                ProductType = gatewayDiagnosticsCommandRequest.ProductType,
                IpAddress = gatewayDiagnosticsCommandRequest.GatewayDiagnosticsList.First(item => item.Name.Contains("IpAddress")).Value,
                Timeout = int.Parse(gatewayDiagnosticsCommandRequest.GatewayDiagnosticsList.First(item => item.Name.Contains("Timeout")).Value) * ConversionHelper.SecondsIntoMilliSeconds,
            };
            return checkDockRequest;
        }

        /// <summary>
        /// The first list entry is read whatever its name, so the caller must put the IP address
        /// first. An empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public CheckDockStationStatus CheckIDOXIPAddress(GatewayDiagnosticsCommandRequest gatewayDiagnosticsCommandRequest)
        {
            var checkDockRequest = new CheckDockStationStatus
            {
                DockAvailability = (int)ProductIdOperations.GetIdoxIpAddress,
                IpAddress = gatewayDiagnosticsCommandRequest.GatewayDiagnosticsList[0].Value,
                ProductType = gatewayDiagnosticsCommandRequest.ProductType
            };
            return checkDockRequest;
        }

        public void UpdateIpAddressToFile(GatewayDiagnosticsCommandRequest gatewayDiagnosticsCommandRequest)
        {
            // Exact name matching here, unlike the substring matching in CheckIDOXTimeout.
            string ipAddress = gatewayDiagnosticsCommandRequest.GatewayDiagnosticsList.First(item => item.Name.Equals("IpAddress")).Value;
            string productType = gatewayDiagnosticsCommandRequest.GatewayDiagnosticsList.First(item => item.Name.Equals("ProductType")).Value;
            ipAddress = ipAddress.Replace(",", ":/") + ":";

            // A product type containing "BW" replaces the whole IdoxIPAddress list. Any other type
            // replaces AutoRAE2IPAddress.
            if (productType.Contains("BW"))
            {
                _fogConfiguration.IdoxIPAddress = ipAddress;
            }
            else
            {
                _fogConfiguration.AutoRAE2IPAddress = ipAddress;
            }

            // The new value is only persisted by this call. Without it the change lives only in
            // memory.
            _fogConfiguration.SaveToFile();
        }

        public GWDiagnosticsCommandViewIPAddressResponse GetDockIpAddresses()
        {
            string BWIpAddresses = _fogConfiguration.IdoxIPAddress;
            BWIpAddresses = BWIpAddresses.Replace(":/", ",").TrimEnd(':');

            string RAEIpAddresses = _fogConfiguration.AutoRAE2IPAddress;
            RAEIpAddresses = RAEIpAddresses.Replace(":/", ",").TrimEnd(':');

            return new GWDiagnosticsCommandViewIPAddressResponse
            {
                BWIPAddresses = BWIpAddresses,
                RAEIPAddresses = RAEIpAddresses
            };          
        }

        public void GetSafetySuiteLogs(CommonGWDiagnosticsCommandResponse commonResponse, string srcPath, string destPath, string zipPathName)
        {
            // The old zip is removed first because ZipFile.CreateFromDirectory throws IOException
            // when the destination file already exists.
            FileHelper.RemoveFile(zipPathName);
            FileHelper.GatewayLogCopy(srcPath, destPath, true);
            ZipFile.CreateFromDirectory(destPath, zipPathName);
            // The staging copy is deleted recursively after zipping, so only the zip remains and
            // only its path is reported.
            if(Directory.Exists(destPath))
            Directory.Delete(destPath, true);
            var logDictionary = new List<USPDictionary>
            {
                new USPDictionary { Name = "LogFile", Value = zipPathName },
            };
            commonResponse.GatewayProps.AddRange(logDictionary);
        }
    }
}
