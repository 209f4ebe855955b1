/*
 * Declares the fog's configuration as a contract of properties plus a few operations.
 * LoadFromFile, SaveToFile and UpdateHash take and return nothing, so they work on the
 * implementing object's own property values. Callers change values through the setters, set the
 * matching restart flags, and then save; the delegateRestart event carries no data, so subscribers
 * learn what to restart only from those flags. Gateway, PRMServerUrl, the service names and the
 * version and build strings are get-only. Running state, enable switches, intervals, URLs, ports,
 * logging levels, and email, proxy, device and database settings can all be set.
 */
namespace com.honeywell.usp.Fog.CommonLibrary
{
    /// <summary>
    /// IFogConfiguration interface
    /// </summary>
    public interface IFogConfiguration
    {
        /// <summary>
        /// Raised without arguments after each save, so that subscribers can restart the services
        /// whose restart flags are set.
        /// </summary>
        event DelegateRestart delegateRestart;
        /// <summary>
        /// Takes and returns nothing, so the implementation chooses the file location, and a
        /// failure can reach the caller only as an exception.
        /// </summary>
        void LoadFromFile();
        /// <summary>
        /// Works on the current property values and takes no arguments, so every setter, restart
        /// flags included, has to be called before this for the change to be written and acted on.
        /// </summary>
        void SaveToFile();
        string GetAppDataPath();

        /// <summary>
        /// check if need to enable global proxy for java console (API, PMC, GSC, JRE, etc)
        /// </summary>
        /// <returns>
        /// true: successful
        /// false: false
        /// </returns>
        bool EnableGlobalProxy();

        /// <summary>
        /// Takes and returns nothing, so any hash it computes stays inside the implementing object.
        /// </summary>
        void UpdateHash();
        #region  readonly api

        string WebServiceGuid { get; set; }
        string MainServiceGuid { get; set; }
        string RAEServiceGuid { get; set; }
        string FMServiceGuid { get; set; }
        string DBServiceGuid { get; set; }
        string FMMigrationServiceGuid { get; set; }
        string GWDiagnosticsAppGuid { get; set; }
        /// <summary>
        /// One of only two get-only members in this region, so callers of this interface can read
        /// it but never change it.
        /// </summary>
        bool Gateway { get; }
        string SystemType { get; set; }

        /// <summary>
        /// systemId is fogid in DB automatically added at first run
        /// </summary>
        string SystemId { get; set; }

        /// <summary>
        /// gateway id for connecting with IoT
        /// </summary>
        string GatewayId { get; set; }

        string DeployedEnvironment { get; set; }

       
        /// <summary>
        /// Register fog using this id for connecting with IoT
        /// </summary>
        string RegisterId { get; set; }

        /// <summary>
        /// Get-only, unlike the organization and site ids below it, which can be set.
        /// </summary>
        string PRMServerUrl { get; }

        string OrganizationId { get; set; }
        string SiteId { get; set; }
        int PRMServiceType { get; set; }

        #endregion

        #region dynamic api
        /// <summary>
        /// These running-state flags have setters, so callers can record service state here as well
        /// as read it.
        /// </summary>
        bool IsDBServiceRunning { get; set;
        }

        bool IsFMServiceRunning { get; set;
        }

        bool IsRAEServiceRunning { get; set;
        }

        bool IsLMServiceRunning { get; set;
        }

        bool IsLEMServiceRunning { get; set;
        }

        /// <summary>
        /// Because delegateRestart passes nothing, these restart flags are the only means this
        /// interface offers to tell a subscriber which service to restart; set them before
        /// SaveToFile.
        /// </summary>
        bool RestartHighPriorityService { get; set;
        }

        bool RestartLowPriorityService { get; set;
        }

        bool RestartApplicationService { get; set;
        }

        bool RestartScheduler { get; set;
        }

        bool RestartDBService { get; set;
        }

        bool RestartFMService { get; set;
        }

        bool RestartRAEService { get; set;
        }

        bool RestartLMService { get; set;
        }

        bool RestartLEMService { get; set;
        }

        bool RestartTimerForRaiseDeviceDiscovery { get; set;
        }
        #endregion

        #region readonly

        /// <summary>
        /// The service names are get-only, so they cannot be changed through this interface, even
        /// though the matching guids above can.
        /// </summary>
        string DBServiceName { get;
        }

        string FMServiceName { get;
        }

        string RAEServiceName { get;
        }

        string LMServiceName { get;
        }

        string LEMServiceName { get;
        }

        string MainServiceName { get;
        }

        string ObserverServiceName { get;
        }

        /// <summary>
        /// Version, build date and distribution time are all strings, so any date comparison needs
        /// parsing first.
        /// </summary>
        string SystemVersion { get;
        }

        string BuildDate { get;
        }

        string DistributionTime { get;
        }

        #endregion

        #region Application

        /// <summary>
        /// get user current locale
        /// </summary>
        string UserLocale { get; set;
        }

        #endregion
        #region PUBLIC API
        /// <summary>
        /// ready is false when data file is copying to Fog
        /// </summary>
        /// <value>
        ///  true : Application service is ready
        ///  false : Application service is not ready
        ///  </value>
        bool AppServiceReady { get; set;
        }

        string ApplicationServiceURL { get; set;
        }
        #endregion
        #region PROPERTY
        /// <summary>
        /// 1 Debug, 2 Info, 3 warn, 4 error, 5 fatal, 6 nothing
        /// </summary>
        string ApplicationLoggingLevel { get; set;
        }
        string HighPriorityServiceURL { get; set;
        }

        string LowPriorityServiceURL { get; set;
        }

        string ObserverServiceURL { get; set;
        }

        bool EnableSynchronizeDatetimeWithCloudDaily { get; set;
        }

        bool EnableAutomaticallyUpgradeSoftware { get; set;
        }

        bool EnableAutomaticallyRegisterDevices { get; set;
        }

        bool EnableListenOnCloud { get; set;
        }

        bool EnableHighUploadService { get; set;
        }

        bool EnableLowUploadService { get; set;
        }

        /// <summary>
        /// Each upload and download kind pairs a bool switch with an int interval; the int type
        /// allows zero and negative values, so any range rule belongs to the implementation.
        /// </summary>
        bool EnableUploadDeviceEvent { get; set;
        }

        int UploadDeviceEventInterval { get; set;
        }

        bool EnableUploadDeviceTestResult { get; set;
        }

        int UploadDeviceTestResultInterval { get; set;
        }

        bool EnableUploadDeviceDatalog { get; set;
        }

        int UploadDeviceDatalogInterval { get; set;
        }

        bool EnableSynchronizeDeviceList { get; set;
        }

        int SynchronizeDeviceListInterval { get; set;
        }

        bool EnableDownloadDeviceEvent { get; set;
        }

        int DownloadDeviceEventInterval { get; set;
        }

        bool EnableDownloadDeviceTestResult { get; set;
        }

        int DownloadDeviceTestResultInterval { get; set;
        }

        bool EnableDownloadDeviceDatalog { get; set;
        }

        int DownloadDeviceDatalogInterval { get; set;
        }

        /// <summary>
        /// Timeouts are ints with no unit given here; an int converts implicitly to the double
        /// timeout that ISendMessage.SendUSPMessage takes.
        /// </summary>
        int Request2DeviceServiceTimeout { get; set;
        }

        int Request2AppServiceTimeout { get; set;
        }

        int RadiationDose { get; set;
        }

        string LEMTarget { get; set;
        }

        string LEMServiceIp { get; set;
        }

        /// <summary>
        /// Ports are plain ints, so values outside the 0 to 65535 port range are not rejected by
        /// the type itself.
        /// </summary>
        int LEMUDPReceivePort { get; set;
        }

        int LEMUDPSendPort { get; set;
        }

        /// <summary>
        /// 1 Debug, 2 Info, 3 warn, 4 error, 5 fatal, 6 nothing
        /// </summary>
        string FogLogLevel { get; set;
        }

        /// <summary>
        /// Kept as a string separate from FogLogLevel, so the two levels can hold different values.
        /// </summary>
        string FogLogLevelForCloud { get; set;
        }

        string SyncWithCloudURL { get; set;
        }
        /// <summary>
        /// The sync type is an int while the sync times are strings, so callers parse the times
        /// themselves.
        /// </summary>
        int SyncWithCloudType { get; set;
        }
        string SyncWithCloudTime { get; set;
        }
        string LastSyncWithCloudTime { get; set;
        }

        string LastHeartBeatFromSentience { get; set;
        }

        bool EnableRAEService { get; set;
        }

        bool EnableLEMService { get; set;
        }

        bool EnableLMService { get; set;
        }

        bool EnableFMService { get; set;
        }

        bool EnableDBService { get; set;
        }

        bool EnableWebService { get; set;
        }
        int WebPort { get; set;
        }

        int WebServicePort { get; set;
        }

        int WebMaxSessions { get; set;
        }

        int WebSessionTimeout { get; set;
        }

        int WebMaxCurrentUserNumber { get; set;
        }

        string SystemLocaleSetting { get; set;
        }

        int BLESocketServerPort { get; set;
        }

        string BLESocketServerServiceLogPath { get; set;
        }

        string IdoxPasscodeEncryptionKey { get; set;
        }

        string IdoxPasscodeEncryptionIv { get; set;
        }

        string EmailUsername { get; set;
        }

        string EmailPassword { get; set;
        }

        bool EmailSSLEnabled { get; set;
        }

        bool EmailAuthenticationEnabled { get; set;
        }

        string EmailServer { get; set;
        }

        string EmailAccount { get; set;
        }

        int EmailPort { get; set;
        }

        /// <summary>
        /// Ticks are held as a string, so numeric use needs parsing into a number first.
        /// </summary>
        string LastSyncWithCloudTimeInTicks { get; set;
        }

        string TimeZoneCode { get; set;
        }

        #region Proxy
        string ProxyUsername { get; set;
        }

        string ProxyPassword { get; set;
        }

        int ProxyPort { get; set;
        }

        string ProxyServer { get; set;
        }

        bool ProxyAuthenticationEnabled { get; set;
        }

        /// <summary>
        /// The proxy choice is an int with no enum, so the meaning of each value lives in the
        /// implementation and its callers.
        /// </summary>
        int ProxyOption { get; set;
        }

        string ProxyPacFileUrl { get; set;
        }

        #endregion

        #region RAE

        int RAELogLevel { get; set;
        }

        string RAELogFile { get; set;
        }
        string RAEDeviceServiceURL { get; set;
        }
        string AutoRAE2IPAddress { get; set;
        }
        bool IsAutoRAEAutoDiscoveryEnabled { get; set;
        }
        bool EraseAutoRae { get; set;
        }
        #endregion

        #region FM
        string FMDeviceServiceURL { get; set;
        }
        string IdoxIPAddress { get; set;
        }

        bool IsIDOXAutoDiscoveryEnabled { get; set;
        }

        string FMMigrationServiceURL { get; set;
        }
        #endregion

        #region LM
        string LMDeviceServiceURL { get; set;
        }

        int LMUDPReceivePort { get; set;
        }

        int LMUDPSendPort { get; set;
        }
        #endregion

        string DatabaseServiceURL { get; set;
        }

        #region DB Service Config
        string DbConnectionString { get; set;
        }

        int DBLogLevel { get; set;
        }
        #endregion

        bool EnableLogUploadService { get; set;
        }

        int LogUploadServiceInterval { get; set;
        }

        int DeleteUploadedLogsInterval { get; set;
        }

        /// <summary>
        /// IqSyncType is a string while SyncWithCloudType is an int, so the two are not
        /// interchangeable.
        /// </summary>
        string IqSyncType { get; set;
        }

        int IqSyncInterval { get; set;
        }

        bool IqSyncEnabled { get; set;
        }

        #region IQ Sync DB Server
        string IqDbServer { get; set;
        }

        string IqDbUser { get; set;
        }

        string IqDbPassword { get; set;
        }

        string IqDbName { get; set;
        }
        #endregion

        /// <summary>
        /// These flags all have setters, so each can be written back to record state such as a
        /// finished migration.
        /// </summary>
        bool DisableStartUpScan { get; set;
        }

        bool EnableBLEScan { get; set;
        }

        bool IsBLECompatible { get; set;
        }

        bool IsDeviceMigrationCompleted { get; set;
        }

        #endregion
    }
}
