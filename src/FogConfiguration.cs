/*
 * Keeps the program's settings in memory and syncs them with one key/value settings file through
 * IniUtil. The constructor picks the file path from the standard flag, then Load reads every key
 * into a field, using the default passed with each read. Public setters go through SetProperty,
 * which acts only on a real change: it sets any Restart* flags in OnPropertyChanged, then queues
 * the field's name. Save later drains that queue and writes just those keys, then raises
 * delegateRestart, so changes reach the file only after SaveToFile. EnableGlobalProxy turns the
 * stored proxy settings into the process-wide WebRequest.DefaultWebProxy.
 */
using com.honeywell.usp.common.applicationlogger;
using com.honeywell.usp.common.applicationlogger.Classes;
using com.honeywell.usp.Fog.CommonLibrary.ProxyHandler;
using com.honeywell.usp.Fog.CommonLibrary.Utility;
using com.honeywell.usp.Fog.IniConfig;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace com.honeywell.usp.Fog.CommonLibrary
{
    /// <summary>
    /// Setters never touch the file directly; every change waits in concurrentQueue until a save
    /// pass drains it. Nothing here locks the fields themselves. Only the queue is a concurrent
    /// type.
    /// </summary>
    public class FogConfiguration: IFogConfiguration
    {
        /// <summary>
        /// Full path of the settings file, fixed once in the constructor by GetConfigurationFile.
        /// Every IniUtil read and write in Load, Save and SaveEmailSettings targets this path, as
        /// does UpdateHash.
        /// </summary>
        readonly string _strFileName              = string.Empty;
        /// <summary>
        /// Passed unchanged as the first argument of every IniUtil call in this class, for reads,
        /// writes and UpdateHash alike.
        /// </summary>
        readonly string _guid                     = "032a5118-5951-4520-8f21-640408cd1759";
        /// <summary>
        /// Folder part of _strFileName, ending in a backslash. It is filled as a side effect of
        /// GetConfigurationFile, and GetAppDataPath returns it.
        /// </summary>
        string _strAppDataPath                    = string.Empty;

        /// <summary>
        /// True for the gateway layout, the inverse of the constructor's standard flag. It has no
        /// setter and is never read from or written to the file.
        /// </summary>
        bool gateway;
        /// <summary>
        /// These registration values live in the Section_Reg section. Save writes each under a key
        /// named like its property, for example systemId under SystemId.
        /// </summary>
        string systemId                           = string.Empty;
        string systemType                         = string.Empty;
        string gatewayId                          = string.Empty;
        string deployedEnvironment                = string.Empty;
        string registerId                         = string.Empty;
        /// <summary>
        /// Read from Section_Reg key PRMServerURL. It has no setter, so only Load changes it.
        /// EnableGlobalProxy passes it to the PAC file lookup.
        /// </summary>
        string prmServerUrl                       = string.Empty;
        private string organizationId             = string.Empty;
        private string siteId                     = string.Empty;
        /// <summary>
        /// Unlike the registration values around it, this is stored in Section_Sotera under key
        /// PRMServiceType, and Load passes 0 as its default.
        /// </summary>
        int prmServiceType;
        /// <summary>
        /// Stored as an integer under SyncWithCloudType in Section_Sotera, with 0 as both the
        /// initializer and Load's default.
        /// </summary>
        int syncWithCloudType                     = 0;

        /// <summary>
        /// Section names used in the file. Every key that Load reads and Save writes belongs to one
        /// of these eight sections.
        /// </summary>
        readonly string Section_Reg               = "Reg";
        readonly string Section_Sotera            = "Sotera";
        /// <summary>
        /// In the shown reads and writes this section holds only the ApplicationLogLevel key.
        /// </summary>
        readonly string Section_SoteraLog         = "SoteraLog";
        readonly string Section_RAEDeviceService  = "RAEDeviceService";
        readonly string Section_FMDeviceService   = "FMDeviceService";
        readonly string Section_DatabaseService   = "DatabaseService";
        readonly string Section_LMDeviceService   = "LMDeviceService";
        readonly string Section_FMMigrationService= "FMMigrationService";

        /// <summary>
        /// Build information read from Section_Sotera. None of these three fields has a setter, so
        /// they change only when Load runs again.
        /// </summary>
        string systemVersion                      = string.Empty;
        string buildDate                          = string.Empty;
        string distributionTime                   = string.Empty;
        /// <summary>
        /// Starts true and is stored as the 0/1 key AppServiceReady. OnPropertyChanged forces it to
        /// false whenever the application service URL or the application log level changes.
        /// </summary>
        bool appServiceReady                      = true;
        string applicationServiceURL              = string.Empty;
        string applicationLogLevel                = string.Empty;
        string highPriorityServiceURL             = string.Empty;
        string lowPriorityServiceURL              = string.Empty;
        string observerServiceURL                 = string.Empty;
        /// <summary>
        /// Each of these flags is stored as a 0/1 integer, and Load converts any non-zero value to
        /// true. Load passes its own default to each read, and several differ from the initializers
        /// here. For example, EnableUploadDeviceEvent is read with default 0 although the field
        /// starts true, so these initializers only hold until Load runs.
        /// </summary>
        bool enableSynchronizeDatetimeWithCloudDaily = true;
        bool enableAutomaticallyUpgradeSoftware   = true;
        bool enableAutomaticallyRegisterDevices   = true;
        bool enableListenOnCloud                  = true;
        bool enableHighUploadService              = true;
        bool enableLowUploadService               = true;
        bool enableUploadDeviceEvent              = true;
        /// <summary>
        /// Interval settings are plain integers stored under keys named like their properties. Load
        /// passes the same numbers as defaults, 60 here and 10 for the device list.
        /// </summary>
        int uploadDeviceEventInterval             = 60;
        bool enableUploadDeviceTestResult         = true;
        int uploadDeviceTestResultInterval        = 60;
        bool enableUploadDeviceDatalog            = true;
        int uploadDeviceDatalogInterval           = 60;
        bool enableSynchronizeDeviceList          = true;
        int synchronizeDeviceListInterval         = 10;
        bool enableDownloadDeviceEvent            = true;
        int downloadDeviceEventInterval           = 60;
        bool enableDownloadDeviceTestResult       = true;
        int downloadDeviceTestResultInterval      = 60;
        bool enableDownloadDeviceDatalog          = true;
        int downloadDeviceDatalogInterval         = 60;
        /// <summary>
        /// 15 * 60 gives 900. Load passes the same product as the default for both timeout keys.
        /// </summary>
        int request2DeviceServiceTimeout          = 15 * 60;
        int request2AppServiceTimeout             = 15 * 60;
        int radiationDose                         = 1;
        string lemTarget                          = string.Empty;
        string lemServiceIp                       = string.Empty;
        /// <summary>
        /// Receive and send ports for the LEM channel, 50008 and 50007. Load uses the same numbers
        /// as defaults, so the two differ unless the file says otherwise.
        /// </summary>
        int lemUDPReceivePort                     = 50008;
        int lemUDPSendPort                        = 50007;
        /// <summary>
        /// Stored under the generic key LogLevel in Section_Sotera, not under a key named after the
        /// field. The cloud variant uses LogLevelForCloud.
        /// </summary>
        string fogLogLevel                        = "INFO";
        string fogLogLevelForCloud                = "INFO";
        string syncWithCloudURL                   = string.Empty;
        string syncWithCloudTime                  = string.Empty;
        string lastSyncWithCloudTime              = string.Empty;
        string lastHeartBeatFromSentience         = string.Empty;
        /// <summary>
        /// Kept as a string, not a number. It starts as "0", and Load passes "0" as its default
        /// too, so callers parsing it always get a numeric text unless the file holds something
        /// else.
        /// </summary>
        string lastSyncWithCloudTimeInTicks        = "0";
        string timeZoneCode                       = "UTC";
        /// <summary>
        /// Base64 text of an AES key and IV. If either one is blank after Load, the constructor
        /// generates a new pair and saves it. The ProxyPassword getter uses both to decrypt the
        /// stored proxy password.
        /// </summary>
        string idoxPasscodeEncryptionKey          = string.Empty;
        string idoxPasscodeEncryptionIv           = string.Empty;
        string userLocale                         = string.Empty;

        /// <summary>
        /// Email settings, stored in Section_Sotera under the generic keys EmailAccount, Server,
        /// Port, Username and Password. _port is read with default 0.
        /// </summary>
        string _emailAccount = string.Empty;
        string _server = string.Empty;
        string _username = string.Empty;
        string _password = string.Empty;
        int _port;

        /// <summary>
        /// Manual proxy settings that EnableGlobalProxy uses when ProxyOption is 2. A port of 0
        /// means no port is appended to the server text.
        /// </summary>
        int _proxyPort;
        string _proxyServer = string.Empty;
        string _proxyUsername = string.Empty;
        string _proxyPassword = string.Empty;

        /// <summary>
        /// PAC file location that EnableGlobalProxy uses when ProxyOption is 1.
        /// </summary>
        string _proxyPacFileUrl = string.Empty;

        /// <summary>
        /// Service on/off switches stored as 0/1 integers. The LEM switch uses the key
        /// EnableLEService in both Load and Save, not a name matching this field.
        /// </summary>
        bool enableRAEService                     = true;
        bool enableLEMService                     = true;
        bool enableLMService                      = true;
        bool enableFMService                      = true;
        bool enableDBService                      = true;
        bool enableWebService                     = true;
        /// <summary>
        /// Web settings, stored under keys named like their properties. Load's defaults repeat
        /// these initializers: 80, 8003, 50, 900 and 5.
        /// </summary>
        int webPort                               = 80;
        int webServicePort                        = 8003;
        int webMaxSessions                        = 50;
        int webSessionTimeout                     = 15 * 60; // wait to session destroy, default 15 minutes. The unit is second.
        int webMaxCurrentUserNumber               = 5;

        /// <summary>
        /// GUID strings. Load fills each one from the file, or from a fixed default text passed in
        /// Load, so they are never empty after a successful Load.
        /// </summary>
        string  webServiceGuid                    = string.Empty;
        string  mainServiceGuid                   = string.Empty;
        string  raeServiceGuid                    = string.Empty;
        string  fmServiceGuid                     = string.Empty;
        string  dbServiceGuid                     = string.Empty;
        string fmMigrationServiceGuid             = string.Empty;
        string gwDiagnosticsAppGuid               = string.Empty;

        /// <summary>
        /// Stored under SystemLocaleSetting in Section_Sotera with an empty default. It is separate
        /// from UserLocale, which is another key in the same section.
        /// </summary>
        string systemLocaleSetting                = string.Empty;
        /// <summary>
        /// Stored under the key LogLevel in Section_RAEDeviceService. The same key name is also
        /// used in Section_Sotera for the fog log level and in Section_DatabaseService for
        /// dbLogLevel.
        /// </summary>
        int raeLogLevel                           = 1;
        string raeLogFile                         = string.Empty;
        string raeDeviceServiceURL                = string.Empty;
        string autoRAE2IPAddress                  = string.Empty;

        /// <summary>
        /// FM service settings in Section_FMDeviceService. The migration URL is the exception: it
        /// lives in its own Section_FMMigrationService.
        /// </summary>
        string fmDeviceServiceURL                 = string.Empty;
        string idoxIPAddress                      = string.Empty;
        string fmMigrationServiceURL              = string.Empty;

        /// <summary>
        /// LM service settings in Section_LMDeviceService. Its UDP ports default to 50009 and
        /// 50010, so they are distinct from the LEM pair.
        /// </summary>
        string lmDeviceServiceURL                 = string.Empty;
        int lmUDPReceivePort                      = 50009;
        int lmUDPSendPort                         = 50010;

        string databaseServiceURL                 = string.Empty;
        /// <summary>
        /// Stored as LogLevel in Section_DatabaseService. The connection string uses the key
        /// ConnectionString there.
        /// </summary>
        int dbLogLevel                            = 1;
        string dbConnectionString                 = string.Empty;

        /// <summary>
        /// Names of fields changed since the last save pass. SetProperty enqueues, and Save or
        /// SaveEmailSettings dequeue until empty. A field set to two different values in a row is
        /// queued twice and written twice, both times with its latest value.
        /// </summary>
        ConcurrentQueue<string> concurrentQueue   = new ConcurrentQueue<string>();

        /// <summary>
        /// The interval starts at 15, but Load passes 60 as the default for
        /// LogUploadServiceInterval, so the initializer only holds until Load runs.
        /// </summary>
        private bool enableLogUploadService;
        private int logUploadServiceInterval      = 15;
        private int deleteUploadedLogsInterval    = 1;

        /// <summary>
        /// Service names read from Section_Sotera with empty defaults. They have getters only and
        /// no Save case.
        /// </summary>
        string _raeServiceName                = string.Empty;
        string _fmServiceName                 = string.Empty;
        string _dbServiceName                 = string.Empty;
        string _lmServiceName                 = string.Empty;
        string _lemServiceName                = string.Empty;

        /// <summary>
        /// Int and bool pairs. The int fields are what is read from and written to the file, and
        /// the bool fields are what the properties expose. Load sets each bool to true for any
        /// non-zero int. Save rebuilds the int as 1 or 0 from the bool just before writing it.
        /// </summary>
        int isRequireSSL;
        bool _isRequireSSL;
        int isAuthenticationEnabled;
        bool _isAuthenticationEnabled;
        int _proxyOption;
        int proxyAuthenticationEnabled;
        bool _proxyAuthenticationEnabled;

        /// <summary>
        /// Auto-discovery and erase switches of the RAE and FM sections. All start false, and
        /// Load's default of 0 keeps them false when no value is stored.
        /// </summary>
        bool isAutoRAEAutoDiscoveryEnabled        = false;
        bool eraseAutoRae                         = false;
        bool isIDOXAutoDiscoveryEnabled           = false;

        /// <summary>
        /// Read from Section_Sotera key DBServerName and exposed read-only.
        /// </summary>
        string _dbServerName                      = string.Empty;

        /// <summary>
        /// Read-only names. Of these, only ObserverServiceName gets a non-empty default in Load.
        /// </summary>
        string _mainServiceName               = string.Empty;
        string _observerServiceName           = string.Empty;

        /// <summary>
        /// 0 is both the initializer and Load's default for BLESocketServerPort.
        /// </summary>
        int bleSocketServerPort                   = 0;
        string bleSocketServerServiceLogPath      = string.Empty;

        /// <summary>
        /// Iq sync settings stored in Section_Sotera. Load passes 120 as the default for
        /// IqSyncInterval, not the 180 set here.
        /// </summary>
        string iqSyncType                         = string.Empty;
        bool iqSyncEnabled                        = false;
        int iqSyncInterval                        = 180;
        string syncFrom                         = "";
        string syncTo                           = "";
        string iqDbServer                         = "";
        string iqDbUser                           = "";                      
        string iqDbName                           = "";
        string iqDbPassword                       = "";
        /// <summary>
        /// Scan and migration flags stored as 0/1. enableBLEScan starts true, but Load passes 0, so
        /// it reads as false when no value is stored.
        /// </summary>
        bool disableStartUpScan                   = false;
        bool enableBLEScan                        = true;
        bool isBLECompatible                      = false;
        bool isDeviceMigrationCompleted           = false;

        /// <summary>
        /// The order is required: the path must be known before Load, and Load must run before the
        /// key check, because the check looks at loaded values. standard selects the folder and
        /// makes Gateway its inverse.
        /// </summary>
        public FogConfiguration(bool standard)
        {
            this.gateway    = !standard;
            _strFileName    = GetConfigurationFile(standard);
            // Stores the path on the static ConfigData type. Constructing another instance
            // replaces the value with that instance's path.
            ConfigData.fileName = _strFileName;
            Load();
            // Whitespace-only counts as missing. Both setters in SetIdoxPasscodeEncryptionKeys
            // queue their names, and Save writes the pair at once. No handler can be attached to
            // delegateRestart yet, so this Save raises nothing.
            if (string.IsNullOrWhiteSpace(IdoxPasscodeEncryptionKey) || string.IsNullOrWhiteSpace(IdoxPasscodeEncryptionIv))
            {
                SetIdoxPasscodeEncryptionKeys();
                Save();
            }
        }

        /// <summary>
        /// Rereads every key into the fields. It does not clear the change queue or the Restart
        /// flags. Names queued before the reload stay queued, and a later Save writes the reloaded
        /// values for them.
        /// </summary>
        public void LoadFromFile()
        {
            Load();
        }

        /// <summary>
        /// Writes only the fields whose names are queued, then raises delegateRestart. Setting
        /// properties without calling this leaves the file unchanged.
        /// </summary>
        public void SaveToFile()
        {
            Save();
        }

        /// <summary>
        /// Passes the same two values every other IniUtil call here receives, the fixed string and
        /// the file path.
        /// </summary>
        public void UpdateHash()
        {
            IniUtil.UpdateHash(this._guid, this._strFileName);
        }
        /// <summary>
        /// Raised at the end of each Save or SaveEmailSettings pass that does not throw, even when
        /// the queue was empty. The Restart properties set by OnPropertyChanged are public, so a
        /// handler can read them.
        /// </summary>
        public event DelegateRestart delegateRestart;
        /// <summary>
        /// Every GUID setter queues its field name. Save writes each under a key of the same name
        /// in Section_Sotera, except FMMigrationServiceGuid, whose key is MigrationServiceGuid.
        /// </summary>
        public string WebServiceGuid
        {
            get { return this.webServiceGuid; }
            set { SetProperty(nameof(webServiceGuid), ref webServiceGuid, value); }
        }

        public string MainServiceGuid
        {
            get { return this.mainServiceGuid; }
            set { SetProperty(nameof(mainServiceGuid), ref mainServiceGuid, value); }
        }

        public string RAEServiceGuid
        {
            get { return this.raeServiceGuid; }
            set { SetProperty(nameof(raeServiceGuid), ref raeServiceGuid, value); }
        }

        public string FMServiceGuid
        {
            get { return this.fmServiceGuid; }
            set { SetProperty(nameof(fmServiceGuid), ref fmServiceGuid, value); }
        }

        public string GWDiagnosticsAppGuid
        {
            get { return this.gwDiagnosticsAppGuid; }
            set { SetProperty(nameof(gwDiagnosticsAppGuid), ref gwDiagnosticsAppGuid, value); }
        }

        /// <summary>
        /// Load and Save both use the key MigrationServiceGuid for this value.
        /// </summary>
        public string FMMigrationServiceGuid
        {
            get { return this.fmMigrationServiceGuid; }
            set { SetProperty(nameof(fmMigrationServiceGuid), ref fmMigrationServiceGuid, value); }
        }

        public string DBServiceGuid
        {
            get { return this.dbServiceGuid; }
            set { SetProperty(nameof(dbServiceGuid), ref dbServiceGuid, value); }
        }


        /// <summary>
        /// Fixed by the constructor and not stored in the file.
        /// </summary>
        public bool Gateway
        {
            get { return this.gateway; }
        }

        /// <summary>
        /// Stored in Section_Reg under SystemType. Changing it triggers no restart flag.
        /// </summary>
        public string SystemType
        {
            get { return this.systemType; }
            set { SetProperty(nameof(systemType), ref systemType, value); }
        }

        public string SystemId
        {
            get { return this.systemId; }
            set { SetProperty(nameof(systemId), ref systemId, value); }
        }

        public string GatewayId
        {
            get { return this.gatewayId; }
            set { SetProperty(nameof(gatewayId), ref gatewayId, value); }
        }

        public string DeployedEnvironment
        {
            get { return this.deployedEnvironment; }
            set { SetProperty(nameof(deployedEnvironment), ref deployedEnvironment, value); }
        }

        public string RegisterId
        {
            get { return this.registerId; }
            set { SetProperty(nameof(registerId), ref registerId, value); }
        }

        /// <summary>
        /// Read-only, so callers cannot change the server used by the PAC lookup in
        /// EnableGlobalProxy. Only Load updates it.
        /// </summary>
        public string PRMServerUrl
        {
            get { return this.prmServerUrl; }
        }

        public string OrganizationId
        {
            get { return this.organizationId; }
            set { SetProperty(nameof(organizationId), ref organizationId, value); }
        }

        public string SiteId
        {
            get { return this.siteId; }
            set { SetProperty(nameof(siteId), ref siteId, value); }
        }

        /// <summary>
        /// Integer stored in Section_Sotera, not Section_Reg, even though Load reads it next to the
        /// registration keys.
        /// </summary>
        public int PRMServiceType
        {
            get { return this.prmServiceType; }
            set { SetProperty(nameof(prmServiceType), ref prmServiceType, value); }
        }

        /// <summary>
        /// Plain in-memory flags with auto-implemented accessors. Nothing queues them, so they are
        /// never written to or read from the file.
        /// </summary>
        public bool IsDBServiceRunning { get; set; }

        public bool IsFMServiceRunning { get; set; }

        public bool IsRAEServiceRunning { get; set; }

        public bool IsLMServiceRunning { get; set; }

        public bool IsLEMServiceRunning { get; set; }

        /// <summary>
        /// Set to true only inside OnPropertyChanged in this class, and never set back to false
        /// here. They are not stored in the file.
        /// </summary>
        public bool RestartHighPriorityService { get; set; }

        public bool RestartLowPriorityService { get; set; }

        public bool RestartApplicationService { get; set; }

        public bool RestartScheduler { get; set; }

        public bool RestartDBService { get; set; }

        public bool RestartFMService { get; set; }

        public bool RestartRAEService { get; set; }

        public bool RestartLMService { get; set; }

        public bool RestartLEMService { get; set; }

        public bool RestartTimerForRaiseDeviceDiscovery { get; set; }

        /// <summary>
        /// Initialized to false explicitly, which is also the default for an auto-property of type
        /// bool.
        /// </summary>
        public bool RestartMigrationService { get; set; } = false;


        /// <summary>
        /// Service and server names come only from Load. There is no setter and no Save case for
        /// them.
        /// </summary>
        public string DBServiceName
        {
            get { return this._dbServiceName; }
        }

        public string FMServiceName
        {
            get { return this._fmServiceName; }
        }

        public string RAEServiceName
        {
            get { return this._raeServiceName; }
        }

        public string LMServiceName
        {
            get { return this._lmServiceName; }
        }

        public string LEMServiceName
        {
            get { return this._lemServiceName; }
        }

        public string DBServerName
        {
            get { return this._dbServerName; }
        }

        public string MainServiceName
        {
            get { return this._mainServiceName; }
        }

        public string ObserverServiceName
        {
            get { return this._observerServiceName; }
        }

        /// <summary>
        /// SystemVersion uses "1.0.0" as its Load default, while BuildDate and DistributionTime
        /// default to empty.
        /// </summary>
        public string SystemVersion
        {
            get { return this.systemVersion; }
        }

        public string BuildDate
        {
            get { return this.buildDate; }
        }

        public string DistributionTime
        {
            get { return this.distributionTime; }
        }

        /// <summary>
        /// Besides normal assignments, OnPropertyChanged sets this to false through the setter.
        /// That queues appServiceReady, so the next Save writes 0 under AppServiceReady.
        /// </summary>
        public bool AppServiceReady
        {
            get { return this.appServiceReady; }
            set { SetProperty(nameof(appServiceReady), ref appServiceReady, value); }
        }

        /// <summary>
        /// Stored under key AppServiceURL. A change sets RestartApplicationService and clears
        /// AppServiceReady through its setter.
        /// </summary>
        public string ApplicationServiceURL
        {
            get { return this.applicationServiceURL; }
            set { SetProperty(nameof(applicationServiceURL), ref applicationServiceURL, value); }
        }

        /// <summary>
        /// Stored under ObserverServiceURL in Section_Sotera. Changing it triggers no restart flag.
        /// </summary>
        public string ObserverServiceURL
        {
            get { return this.observerServiceURL; }
            set { SetProperty(nameof(observerServiceURL), ref observerServiceURL, value); }
        }

        /// <summary>
        /// Backed by applicationLogLevel in Section_SoteraLog. A change has the same effect as a
        /// new application service URL: RestartApplicationService is set and AppServiceReady goes
        /// false.
        /// </summary>
        public string ApplicationLoggingLevel
        {
            get { return this.applicationLogLevel; }
            set { SetProperty(nameof(applicationLogLevel), ref applicationLogLevel, value); }
        }

        /// <summary>
        /// Stored under UserLocale in Section_Sotera. It is read in the same block as the build
        /// information.
        /// </summary>
        public string UserLocale
        {
            get { return this.userLocale; }
            set { SetProperty(nameof(userLocale), ref userLocale, value); }
        }

        /// <summary>
        /// A change sets RestartHighPriorityService and also RestartFMService and
        /// RestartRAEService.
        /// </summary>
        public string HighPriorityServiceURL
        {
            get { return this.highPriorityServiceURL; }
            set { SetProperty(nameof(highPriorityServiceURL), ref highPriorityServiceURL, value); }
        }

        /// <summary>
        /// A change sets RestartLowPriorityService plus RestartFMService and RestartRAEService, the
        /// same pattern as the high priority URL.
        /// </summary>
        public string LowPriorityServiceURL
        {
            get { return this.lowPriorityServiceURL; }
            set { SetProperty(nameof(lowPriorityServiceURL), ref lowPriorityServiceURL, value); }
        }

        /// <summary>
        /// Saved as 1 or 0. Load passes 0, so the flag is false when no value is stored.
        /// </summary>
        public bool EnableSynchronizeDatetimeWithCloudDaily
        {
            get { return this.enableSynchronizeDatetimeWithCloudDaily; }
            set { SetProperty(nameof(enableSynchronizeDatetimeWithCloudDaily), ref enableSynchronizeDatetimeWithCloudDaily, value); }
        }

        public bool EnableAutomaticallyUpgradeSoftware 
        {
            get { return this.enableAutomaticallyUpgradeSoftware; }
            set { SetProperty(nameof(enableAutomaticallyUpgradeSoftware), ref enableAutomaticallyUpgradeSoftware, value); }
        }

        /// <summary>
        /// One of the few flags Load reads with default 1, so it stays true when no value is
        /// stored.
        /// </summary>
        public bool EnableAutomaticallyRegisterDevices 
        {
            get { return this.enableAutomaticallyRegisterDevices;  }
            set { SetProperty(nameof(enableAutomaticallyRegisterDevices), ref enableAutomaticallyRegisterDevices, value); }
        }

        public bool EnableListenOnCloud
        {
            get { return this.enableListenOnCloud; }
            set { SetProperty(nameof(enableListenOnCloud), ref enableListenOnCloud, value); }
        }

        /// <summary>
        /// The high and low upload switches both use default 1 in Load.
        /// </summary>
        public bool EnableHighUploadService
        {
            get { return this.enableHighUploadService; }
            set { SetProperty(nameof(enableHighUploadService), ref enableHighUploadService, value); }
        }

        public bool EnableLowUploadService
        {
            get { return this.enableLowUploadService; }
            set { SetProperty(nameof(enableLowUploadService), ref enableLowUploadService, value); }
        }

        /// <summary>
        /// Default 0 in Load. Like the other upload and download switches, it is paired with an
        /// interval property stored separately.
        /// </summary>
        public bool EnableUploadDeviceEvent
        {
            get { return this.enableUploadDeviceEvent; }
            set { SetProperty(nameof(enableUploadDeviceEvent), ref enableUploadDeviceEvent, value); }
        }

        public int UploadDeviceEventInterval
        {
            get { return this.uploadDeviceEventInterval; }
            set { SetProperty(nameof(uploadDeviceEventInterval), ref uploadDeviceEventInterval, value); }
        }

        public bool EnableUploadDeviceTestResult
        {
            get { return this.enableUploadDeviceTestResult; }
            set { SetProperty(nameof(enableUploadDeviceTestResult), ref enableUploadDeviceTestResult, value); }
        }

        public int UploadDeviceTestResultInterval
        {
            get { return this.uploadDeviceTestResultInterval; }
            set { SetProperty(nameof(uploadDeviceTestResultInterval), ref uploadDeviceTestResultInterval, value); }
        }

        public bool EnableUploadDeviceDatalog
        {
            get { return this.enableUploadDeviceDatalog; }
            set { SetProperty(nameof(enableUploadDeviceDatalog), ref enableUploadDeviceDatalog, value); }
        }

        public int UploadDeviceDatalogInterval
        {
            get { return this.uploadDeviceDatalogInterval; }
            set { SetProperty(nameof(uploadDeviceDatalogInterval), ref uploadDeviceDatalogInterval, value); }
        }

        public bool EnableSynchronizeDeviceList
        {
            get { return this.enableSynchronizeDeviceList; }
            set { SetProperty(nameof(enableSynchronizeDeviceList), ref enableSynchronizeDeviceList, value); }
        }

        /// <summary>
        /// The only interval whose change sets flags: RestartTimerForRaiseDeviceDiscovery and
        /// RestartScheduler.
        /// </summary>
        public int SynchronizeDeviceListInterval
        {
            get { return this.synchronizeDeviceListInterval; }
            set { SetProperty(nameof(synchronizeDeviceListInterval), ref synchronizeDeviceListInterval, value); }
        }

        public bool EnableDownloadDeviceEvent
        {
            get { return this.enableDownloadDeviceEvent; }
            set { SetProperty(nameof(enableDownloadDeviceEvent), ref enableDownloadDeviceEvent, value); }
        }

        public int DownloadDeviceEventInterval
        {
            get { return this.downloadDeviceEventInterval; }
            set { SetProperty(nameof(downloadDeviceEventInterval), ref downloadDeviceEventInterval, value); }
        }

        public bool EnableDownloadDeviceTestResult
        {
            get { return this.enableDownloadDeviceTestResult; }
            set { SetProperty(nameof(enableDownloadDeviceTestResult), ref enableDownloadDeviceTestResult, value); }
        }

        public int DownloadDeviceTestResultInterval
        {
            get { return this.downloadDeviceTestResultInterval; }
            set { SetProperty(nameof(downloadDeviceTestResultInterval), ref downloadDeviceTestResultInterval, value); }
        }

        public bool EnableDownloadDeviceDatalog
        {
            get { return this.enableDownloadDeviceDatalog; }
            set { SetProperty(nameof(enableDownloadDeviceDatalog), ref enableDownloadDeviceDatalog, value); }
        }

        public int DownloadDeviceDatalogInterval
        {
            get { return this.downloadDeviceDatalogInterval; }
            set { SetProperty(nameof(downloadDeviceDatalogInterval), ref downloadDeviceDatalogInterval, value); }
        }

        /// <summary>
        /// Defaults to 900 (15 * 60), matching Load's default.
        /// </summary>
        public int Request2DeviceServiceTimeout
        {
            get { return this.request2DeviceServiceTimeout; }
            set { SetProperty(nameof(request2DeviceServiceTimeout), ref request2DeviceServiceTimeout, value); }
        }

        public int Request2AppServiceTimeout
        {
            get { return this.request2AppServiceTimeout; }
            set { SetProperty(nameof(request2AppServiceTimeout), ref request2AppServiceTimeout, value); }
        }

        /// <summary>
        /// Integer stored under RadiationDose, with default 1.
        /// </summary>
        public int RadiationDose
        {
            get { return this.radiationDose; }
            set { SetProperty(nameof(radiationDose), ref radiationDose, value); }
        }

        /// <summary>
        /// Load's default is "Mesh", while the field initializer is empty, so the initializer only
        /// holds until Load runs.
        /// </summary>
        public string LEMTarget
        {
            get { return this.lemTarget; }
            set { SetProperty(nameof(lemTarget), ref lemTarget, value); }
        }

        /// <summary>
        /// Load's default is the loopback address 127.0.0.1.
        /// </summary>
        public string LEMServiceIp
        {
            get { return this.lemServiceIp; }
            set { SetProperty(nameof(lemServiceIp), ref lemServiceIp, value); }
        }

        public int LEMUDPReceivePort
        {
            get { return this.lemUDPReceivePort; }
            set { SetProperty(nameof(lemUDPReceivePort), ref lemUDPReceivePort, value); }
        }

        public int LEMUDPSendPort
        {
            get { return this.lemUDPSendPort; }
            set { SetProperty(nameof(lemUDPSendPort), ref lemUDPSendPort, value); }
        }

        /// <summary>
        /// Backed by fogLogLevel, which is stored under the key LogLevel in Section_Sotera.
        /// </summary>
        public string FogLogLevel
        {
            get { return this.fogLogLevel; }
            set { SetProperty(nameof(fogLogLevel), ref fogLogLevel, value); }
        }

        public string FogLogLevelForCloud
        {
            get { return this.fogLogLevelForCloud; }
            set { SetProperty(nameof(fogLogLevelForCloud), ref fogLogLevelForCloud, value); }
        }

        public string SyncWithCloudURL
        {
            get { return this.syncWithCloudURL; }
            set { SetProperty(nameof(syncWithCloudURL), ref syncWithCloudURL, value); }
        }

        /// <summary>
        /// Integer stored under SyncWithCloudType. No other code in this class interprets its
        /// value.
        /// </summary>
        public int SyncWithCloudType
        {
            get { return this.syncWithCloudType; }
            set { SetProperty(nameof(syncWithCloudType), ref syncWithCloudType, value); }
        }

        public string SyncWithCloudTime
        {
            get { return this.syncWithCloudTime; }
            set { SetProperty(nameof(syncWithCloudTime), ref syncWithCloudTime, value); }
        }

        public string LastSyncWithCloudTime
        {
            get { return this.lastSyncWithCloudTime; }
            set { SetProperty(nameof(lastSyncWithCloudTime), ref lastSyncWithCloudTime, value); }
        }

        public string LastHeartBeatFromSentience
        {
            get { return this.lastHeartBeatFromSentience; }
            set { SetProperty(nameof(lastHeartBeatFromSentience), ref lastHeartBeatFromSentience, value); }
        }

        /// <summary>
        /// A string, and Save writes it as given, so callers convert tick counts to and from text.
        /// </summary>
        public string LastSyncWithCloudTimeInTicks
        {
            get { return this.lastSyncWithCloudTimeInTicks; }
            set { SetProperty(nameof(lastSyncWithCloudTimeInTicks), ref lastSyncWithCloudTimeInTicks, value); }
        }

        /// <summary>
        /// Load's default is "UTC", the same as the initializer.
        /// </summary>
        public string TimeZoneCode
        {
            get { return this.timeZoneCode; }
            set { SetProperty(nameof(timeZoneCode), ref timeZoneCode, value); }
        }

        /// <summary>
        /// A change sets RestartRAEService. Load's default is 1.
        /// </summary>
        public bool EnableRAEService
        {
            get { return this.enableRAEService; }
            set { SetProperty(nameof(enableRAEService), ref enableRAEService, value); }
        }

        /// <summary>
        /// Stored under the key EnableLEService. Unlike the RAE and FM switches, a change sets no
        /// restart flag.
        /// </summary>
        public bool EnableLEMService
        {
            get { return this.enableLEMService; }
            set { SetProperty(nameof(enableLEMService), ref enableLEMService, value); }
        }

        /// <summary>
        /// Load's default is 0, so the LM service switch reads false when no value is stored.
        /// </summary>
        public bool EnableLMService
        {
            get { return this.enableLMService; }
            set { SetProperty(nameof(enableLMService), ref enableLMService, value); }
        }

        /// <summary>
        /// A change sets RestartFMService. Load's default is 1.
        /// </summary>
        public bool EnableFMService
        {
            get { return this.enableFMService; }
            set { SetProperty(nameof(enableFMService), ref enableFMService, value); }
        }

        /// <summary>
        /// Load's default is 1. A change sets no restart flag, unlike changing DatabaseServiceURL.
        /// </summary>
        public bool EnableDBService
        {
            get { return this.enableDBService; }
            set { SetProperty(nameof(enableDBService), ref enableDBService, value); }
        }

        public bool EnableWebService
        {
            get { return this.enableWebService; }
            set { SetProperty(nameof(enableWebService), ref enableWebService, value); }
        }

        /// <summary>
        /// Port values are stored as plain integers. Nothing here checks their range.
        /// </summary>
        public int WebPort
        {
            get { return this.webPort; }
            set { SetProperty(nameof(webPort), ref webPort, value); }
        }

        public int WebServicePort
        {
            get { return this.webServicePort; }
            set { SetProperty(nameof(webServicePort), ref webServicePort, value); }
        }

        public int WebMaxSessions
        {
            get { return this.webMaxSessions; }
            set { SetProperty(nameof(webMaxSessions), ref webMaxSessions, value); }
        }

        /// <summary>
        /// The value is in seconds, as noted on the field. Load's default is 900.
        /// </summary>
        public int WebSessionTimeout
        {
            get { return this.webSessionTimeout; }
            set { SetProperty(nameof(webSessionTimeout), ref webSessionTimeout, value); }
        }

        public int WebMaxCurrentUserNumber
        {
            get { return this.webMaxCurrentUserNumber; }
            set { SetProperty(nameof(webMaxCurrentUserNumber), ref webMaxCurrentUserNumber, value); }
        }

        public string SystemLocaleSetting
        {
            get { return this.systemLocaleSetting; }
            set { SetProperty(nameof(systemLocaleSetting), ref systemLocaleSetting, value); }
        }

        /// <summary>
        /// Base64 text. Replacing it, or the IV below, changes what the ProxyPassword getter
        /// returns for the same stored text.
        /// </summary>
        public string IdoxPasscodeEncryptionKey
        {
            get
            {
                return this.idoxPasscodeEncryptionKey;
            }
            set
            {
                SetProperty(nameof(idoxPasscodeEncryptionKey), ref idoxPasscodeEncryptionKey, value);
            }
        }

        public string IdoxPasscodeEncryptionIv
        {
            get
            {
                return this.idoxPasscodeEncryptionIv;
            }
            set
            {
                SetProperty(nameof(idoxPasscodeEncryptionIv), ref idoxPasscodeEncryptionIv, value);
            }
        }

        /// <summary>
        /// The setter passes nameof(_emailAccount), which is the name Save's switch matches, so the
        /// underscore prefix must stay consistent between the two.
        /// </summary>
        public string EmailAccount
        {
            get { return _emailAccount; }
            set { SetProperty(nameof(_emailAccount), ref _emailAccount, value); }
        }

        /// <summary>
        /// Backed by _server and stored under the generic key Server in Section_Sotera.
        /// </summary>
        public string EmailServer
        {
            get { return _server; }
            set { SetProperty(nameof(_server), ref _server, value); }
        }

        /// <summary>
        /// Used as the user name of the proxy credentials when ProxyAuthenticationEnabled is true.
        /// </summary>
        public string ProxyUsername
        {
            get { return _proxyUsername; }
            set { SetProperty(nameof(_proxyUsername), ref _proxyUsername, value); }
        }

        /// <summary>
        /// The getter decrypts on each read, using the current IdoxPasscodeEncryptionKey and
        /// IdoxPasscodeEncryptionIv. The setter stores its input unchanged, so a value set here is
        /// read back through Cryptographer.Decrypt, not as given. An empty stored value returns
        /// empty without calling Decrypt.
        /// </summary>
        public string ProxyPassword
        {
            get {
                string decryptedProxyPassword = string.Empty;
                if (!string.IsNullOrEmpty(_proxyPassword))
                {
                    decryptedProxyPassword = Cryptographer.Decrypt(_proxyPassword, IdoxPasscodeEncryptionKey, IdoxPasscodeEncryptionIv);
                }
                return decryptedProxyPassword;
            }
            set { SetProperty(nameof(_proxyPassword), ref _proxyPassword, value); }
        }

        /// <summary>
        /// A port of 0 makes EnableGlobalProxy use the server text alone. Any other port gives
        /// "server:port/".
        /// </summary>
        public int ProxyPort
        {
            get { return _proxyPort; }
            set { SetProperty(nameof(_proxyPort), ref _proxyPort, value); }
        }

        /// <summary>
        /// With ProxyOption 2 this text alone becomes the proxy address unless ProxyPort is
        /// non-zero.
        /// </summary>
        public string ProxyServer
        {
            get { return _proxyServer; }
            set { SetProperty(nameof(_proxyServer), ref _proxyServer, value); }
        }
        /// <summary>
        /// Backed by a bool with an int mirror. Save writes 1 or 0 under
        /// ProxyAuthenticationEnabled.
        /// </summary>
        public bool ProxyAuthenticationEnabled
        {
            get { return _proxyAuthenticationEnabled; }
            set { SetProperty(nameof(_proxyAuthenticationEnabled), ref _proxyAuthenticationEnabled, value); }
        }

        /// <summary>
        /// EnableGlobalProxy treats 0 as no proxy, 1 as a PAC file lookup and 2 as a manual server.
        /// For any other value the proxy text stays empty.
        /// </summary>
        public int ProxyOption
        {
            get { return _proxyOption; }
            set { SetProperty(nameof(_proxyOption), ref _proxyOption, value); }
        }
        /// <summary>
        /// Used only when ProxyOption is 1, together with PRMServerUrl, to get the proxy text.
        /// </summary>
        public string ProxyPacFileUrl
        {
            get { return _proxyPacFileUrl; }
            set { SetProperty(nameof(_proxyPacFileUrl), ref _proxyPacFileUrl, value); }
        }

        /// <summary>
        /// Backed by _username and stored under the generic key Username.
        /// </summary>
        public string EmailUsername
        {
            get { return _username; }
            set { SetProperty(nameof(_username), ref _username, value); }
        }

        /// <summary>
        /// Stored and returned exactly as given. Unlike ProxyPassword, the getter does not decrypt.
        /// </summary>
        public string EmailPassword
        {
            get { return _password; }
            set { SetProperty(nameof(_password), ref _password, value); }
        }

        /// <summary>
        /// Stored under the generic key Port with default 0.
        /// </summary>
        public int EmailPort
        {
            get { return this._port; }
            set { SetProperty(nameof(_port), ref _port, value); }
        }

        /// <summary>
        /// Backed by _isRequireSSL. Save copies it into the int isRequireSSL as 1 or 0 before
        /// writing IsRequireSSL.
        /// </summary>
        public bool EmailSSLEnabled
        {
            get { return this._isRequireSSL; }
            set { SetProperty(nameof(_isRequireSSL), ref _isRequireSSL, value); }
        }

        /// <summary>
        /// Same int and bool pairing as EmailSSLEnabled, using the key IsAuthenticationEnabled.
        /// </summary>
        public bool EmailAuthenticationEnabled
        {
            get { return this._isAuthenticationEnabled; }
            set { SetProperty(nameof(_isAuthenticationEnabled), ref _isAuthenticationEnabled, value); }
        }

        /// <summary>
        /// Load passes 0 as the default even though the field starts true.
        /// </summary>
        public bool EnableBLEScan
        {
            get { return this.enableBLEScan; }
            set { SetProperty(nameof(enableBLEScan), ref enableBLEScan, value); }
        }

        /// <summary>
        /// Stored as 0/1 under IsBLECompatible with default 0.
        /// </summary>
        public bool IsBLECompatible {
            get { return this.isBLECompatible; }
            set { SetProperty(nameof(isBLECompatible), ref isBLECompatible, value); }
        }
        /// <summary>
        /// Stored as LogLevel in Section_RAEDeviceService, with default 1.
        /// </summary>
        public int RAELogLevel
        {
            get { return this.raeLogLevel; }
            set { SetProperty(nameof(raeLogLevel), ref raeLogLevel, value); }
        }

        /// <summary>
        /// Stored under the key ConfigurationLogFile, not RAELogFile.
        /// </summary>
        public string RAELogFile
        {
            get { return this.raeLogFile; }
            set { SetProperty(nameof(raeLogFile), ref raeLogFile, value); }
        }
        /// <summary>
        /// A change sets RestartRAEService, as does toggling EnableRAEService.
        /// </summary>
        public string RAEDeviceServiceURL
        {
            get { return this.raeDeviceServiceURL; }
            set { SetProperty(nameof(raeDeviceServiceURL), ref raeDeviceServiceURL, value); }
        }
        /// <summary>
        /// Stored in Section_RAEDeviceService with an empty default.
        /// </summary>
        public string AutoRAE2IPAddress
        {
            get { return this.autoRAE2IPAddress; }
            set { SetProperty(nameof(autoRAE2IPAddress), ref autoRAE2IPAddress, value); }
        }
        /// <summary>
        /// 0/1 key in Section_RAEDeviceService with default 0.
        /// </summary>
        public bool IsAutoRAEAutoDiscoveryEnabled
        {
            get { return this.isAutoRAEAutoDiscoveryEnabled; }
            set { SetProperty(nameof(isAutoRAEAutoDiscoveryEnabled), ref isAutoRAEAutoDiscoveryEnabled, value); }
        }

        /// <summary>
        /// Stored as 0/1 under EraseAutoRae in Section_RAEDeviceService. A change sets no restart
        /// flag.
        /// </summary>
        public bool EraseAutoRae
        {
            get { return this.eraseAutoRae; }
            set { SetProperty(nameof(eraseAutoRae), ref eraseAutoRae, value); }
        }

        /// <summary>
        /// A change sets RestartFMService. Stored in Section_FMDeviceService.
        /// </summary>
        public string FMDeviceServiceURL
        {
            get { return this.fmDeviceServiceURL; }
            set { SetProperty(nameof(fmDeviceServiceURL), ref fmDeviceServiceURL, value); }
        }
        /// <summary>
        /// The only setting in Section_FMMigrationService. A change sets RestartMigrationService.
        /// </summary>
        public string FMMigrationServiceURL
        {
            get { return this.fmMigrationServiceURL; }
            set { SetProperty(nameof(fmMigrationServiceURL), ref fmMigrationServiceURL, value); }
        }
       
        /// <summary>
        /// Stored in Section_FMDeviceService with an empty default.
        /// </summary>
        public string IdoxIPAddress
        {
            get { return this.idoxIPAddress; }
            set { SetProperty(nameof(idoxIPAddress), ref idoxIPAddress, value); }
        }
        /// <summary>
        /// 0/1 key in Section_FMDeviceService with default 0.
        /// </summary>
        public bool IsIDOXAutoDiscoveryEnabled
        {
            get { return this.isIDOXAutoDiscoveryEnabled; }
            set { SetProperty(nameof(isIDOXAutoDiscoveryEnabled), ref isIDOXAutoDiscoveryEnabled, value); }
        }

        /// <summary>
        /// Stored in Section_LMDeviceService. Unlike the FM and RAE URLs, a change sets no restart
        /// flag.
        /// </summary>
        public string LMDeviceServiceURL
        {
            get { return this.lmDeviceServiceURL; }
            set { SetProperty(nameof(lmDeviceServiceURL), ref lmDeviceServiceURL, value); }
        }

        /// <summary>
        /// Stored in Section_LMDeviceService, not Section_Sotera where the LEM ports live.
        /// </summary>
        public int LMUDPReceivePort
        {
            get { return this.lmUDPReceivePort; }
            set { SetProperty(nameof(lmUDPReceivePort), ref lmUDPReceivePort, value); }
        }

        public int LMUDPSendPort
        {
            get { return this.lmUDPSendPort; }
            set { SetProperty(nameof(lmUDPSendPort), ref lmUDPSendPort, value); }
        }

        /// <summary>
        /// A change sets RestartDBService, the only setting in this class that does.
        /// </summary>
        public string DatabaseServiceURL
        {
            get { return this.databaseServiceURL; }
            set { SetProperty(nameof(databaseServiceURL), ref databaseServiceURL, value); }
        }

        /// <summary>
        /// Stored under the key ConnectionString in Section_DatabaseService and written as given.
        /// </summary>
        public string DbConnectionString
        {
            get { return this.dbConnectionString; }
            set { SetProperty(nameof(dbConnectionString), ref dbConnectionString, value); }
        }

        /// <summary>
        /// Stored as LogLevel in Section_DatabaseService with default 1.
        /// </summary>
        public int DBLogLevel
        {
            get { return this.dbLogLevel; }
            set { SetProperty(nameof(dbLogLevel), ref dbLogLevel, value); }
        }

        /// <summary>
        /// Load reads this with default 1, so it is true when no value is stored, although the
        /// field starts false.
        /// </summary>
        public bool EnableLogUploadService
        {
            get { return this.enableLogUploadService; }
            set { SetProperty(nameof(enableLogUploadService), ref enableLogUploadService, value); }
        }

        /// <summary>
        /// Load passes 60 as the default, not the field's initial 15.
        /// </summary>
        public int LogUploadServiceInterval
        {
            get { return this.logUploadServiceInterval; }
            set { SetProperty(nameof(logUploadServiceInterval), ref logUploadServiceInterval, value); }
        }

        /// <summary>
        /// Stored under DeleteUploadedLogsInterval with default 1.
        /// </summary>
        public int DeleteUploadedLogsInterval
        {
            get { return this.deleteUploadedLogsInterval; }
            set { SetProperty(nameof(deleteUploadedLogsInterval), ref deleteUploadedLogsInterval, value); }
        }

        /// <summary>
        /// Stored in Section_Sotera. 0 is both the initializer and Load's default.
        /// </summary>
        public int BLESocketServerPort
        {
            get { return this.bleSocketServerPort; }
            set { SetProperty(nameof(bleSocketServerPort), ref bleSocketServerPort, value); }
        }

        public string BLESocketServerServiceLogPath
        {
            get { return this.bleSocketServerServiceLogPath; }
            set { SetProperty(nameof(bleSocketServerServiceLogPath), ref bleSocketServerServiceLogPath, value); }
        }

        /// <summary>
        /// Iq settings are stored in Section_Sotera under keys named like their properties.
        /// </summary>
        public string IqSyncType
        {
            get { return this.iqSyncType; }
            set { SetProperty(nameof(iqSyncType), ref iqSyncType, value); }
        }
        public bool IqSyncEnabled
        {
            get { return this.iqSyncEnabled; }
            set { SetProperty(nameof(iqSyncEnabled), ref iqSyncEnabled, value); }
        }
        /// <summary>
        /// Load passes 120 as the default, while the field starts at 180.
        /// </summary>
        public int IqSyncInterval
        {
            get { return this.iqSyncInterval; }
            set { SetProperty(nameof(iqSyncInterval), ref iqSyncInterval, value); }
        }
        public string IqDbServer
        {
            get { return this.iqDbServer; }
            set { SetProperty(nameof(iqDbServer), ref iqDbServer, value); }
        }
        public string IqDbUser
        {
            get { return this.iqDbUser; }
            set { SetProperty(nameof(iqDbUser), ref iqDbUser, value); }
        }
        public string IqDbName
        {
            get { return this.iqDbName; }
            set { SetProperty(nameof(iqDbName), ref iqDbName, value); }
        }
        /// <summary>
        /// Stored and returned as given, with no decryption step.
        /// </summary>
        public string IqDbPassword
        {
            get { return this.iqDbPassword; }
            set { SetProperty(nameof(iqDbPassword), ref iqDbPassword, value); }
        }

        /// <summary>
        /// 0/1 key with default 0.
        /// </summary>
        public bool DisableStartUpScan
        {
            get { return this.disableStartUpScan; }
            set { SetProperty(nameof(disableStartUpScan), ref disableStartUpScan, value); }
        }
        /// <summary>
        /// 0/1 key with default 0. A change sets no restart flag.
        /// </summary>
        public bool IsDeviceMigrationCompleted
        {
            get { return this.isDeviceMigrationCompleted; }
            set { SetProperty(nameof(isDeviceMigrationCompleted), ref isDeviceMigrationCompleted, value); }
        }

        /// <summary>
        /// Returns the folder computed in the constructor, which ends with a backslash.
        /// </summary>
        public string GetAppDataPath()
        {
            return this._strAppDataPath;
        }

        /// <summary>
        /// Builds the path from the common application data folder plus a subfolder chosen by
        /// standard, then appends Configuration.dat. As a side effect it stores the folder in
        /// _strAppDataPath.
        /// </summary>
        string GetConfigurationFile(bool standard)
        {
            var baseAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Both literals start and end with a backslash, so the base folder, the subfolder and
            // the file name join without extra separators.
            string configPath = standard ? "\\Honeywell\\SafetySuite\\DeviceConfigurator\\" : @"\Honeywell\SafetySuite\Gateway\";
            this._strAppDataPath = baseAppDataPath+ configPath;
            return this._strAppDataPath +  "Configuration.dat";
        }

        /// <summary>
        /// Reads every key into its field through IniUtil.GetKey, passing the default for that key
        /// as the last argument. It writes fields directly, not through setters, so it neither
        /// queues names nor sets Restart flags.
        /// </summary>
        void Load()
        {
            try
            {
                // value is the file path, passed to every read below.
                string value = this._strFileName;
                // Shared scratch integer for every 0/1 key. Each flag is converted right after its
                // own read, so the reads must stay paired with their conversions.
                int tempValue = 1;

                // Registration keys come from Section_Reg with empty defaults.
                IniUtil.GetKey(_guid, value, this.Section_Reg, "SystemId", ref this.systemId, "");
                IniUtil.GetKey(_guid, value, this.Section_Reg, "SystemType", ref this.systemType, "");
                IniUtil.GetKey(_guid, value, this.Section_Reg, "GatewayId", ref this.gatewayId, "");
                IniUtil.GetKey(_guid, value, this.Section_Reg, "DeployedEnvironment", ref this.deployedEnvironment, "");
                IniUtil.GetKey(_guid, value, this.Section_Reg, "RegisterId", ref this.registerId, "");
                IniUtil.GetKey(_guid, value, this.Section_Reg, "PRMServerURL", ref this.prmServerUrl, "");
                IniUtil.GetKey(_guid, value, this.Section_Reg, "OrganizationId", ref this.organizationId, "");
                IniUtil.GetKey(_guid, value, this.Section_Reg, "SiteId", ref this.siteId, "");
                // PRMServiceType is read from Section_Sotera despite sitting among the
                // registration reads.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "PRMServiceType", ref this.prmServiceType, 0);

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "SystemVersion", ref this.systemVersion, "1.0.0");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "BuildDate", ref this.buildDate, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DistributionTime", ref this.distributionTime, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "UserLocale", ref this.userLocale, "");
                // Any non-zero integer becomes true. For example, 2 also gives true, while 0 gives
                // false.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "AppServiceReady", ref tempValue, 1);
                this.appServiceReady                        = (tempValue == 0 ? false : true);
                // Service URL defaults point at localhost HTTPS endpoints on distinct ports.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "AppServiceURL", ref this.applicationServiceURL, "https://localhost:9100/Sotera/AppService/");
                // The only read from Section_SoteraLog, with default "Error".
                IniUtil.GetKey(_guid, value, this.Section_SoteraLog, "ApplicationLogLevel", ref this.applicationLogLevel, "Error");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "HighPriorityServiceURL", ref this.highPriorityServiceURL, "https://localhost:9101/Sotera/HighPriorityService/");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LowPriorityServiceURL", ref this.lowPriorityServiceURL, "https://localhost:9102/Sotera/LowPriorityService/");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ObserverServiceURL", ref this.observerServiceURL, "https://localhost:7106/SafetySuite/ObserverService/");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableSynchronizeDatetimeWithCloudDaily", ref tempValue, 0);
                this.enableSynchronizeDatetimeWithCloudDaily = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableAutomaticallyUpgradeSoftware", ref tempValue, 0);
                this.enableAutomaticallyUpgradeSoftware     = (tempValue == 0 ? false : true);

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableAutomaticallyRegisterDevices", ref tempValue, 1);
                this.enableAutomaticallyRegisterDevices   = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableListenOnCloud", ref tempValue, 0);
                this.enableListenOnCloud                    = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableHighUploadService", ref tempValue, 1);
                this.enableHighUploadService                = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableLowUploadService", ref tempValue, 1);
                this.enableLowUploadService                 = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableUploadDeviceEvent", ref tempValue, 0);
                this.enableUploadDeviceEvent                = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "UploadDeviceEventInterval", ref this.uploadDeviceEventInterval, 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableUploadDeviceTestResult", ref tempValue, 0);
                this.enableUploadDeviceTestResult           = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "UploadDeviceTestResultInterval", ref this.uploadDeviceTestResultInterval, 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableUploadDeviceDatalog", ref tempValue, 0);
                this.enableUploadDeviceDatalog              = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "UploadDeviceDatalogInterval", ref this.uploadDeviceDatalogInterval, 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableSynchronizeDeviceList", ref tempValue, 0);
                this.enableSynchronizeDeviceList            = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "SynchronizeDeviceListInterval", ref this.synchronizeDeviceListInterval, 10);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableDownloadDeviceEvent", ref tempValue, 0);
                this.enableDownloadDeviceEvent              = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DownloadDeviceEventInterval", ref this.downloadDeviceEventInterval, 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableDownloadDeviceTestResult", ref tempValue, 0);
                this.enableDownloadDeviceTestResult         = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DownloadDeviceTestResultInterval", ref this.downloadDeviceTestResultInterval, 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableDownloadDeviceDatalog", ref tempValue, 0);
                this.enableDownloadDeviceDatalog            = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DownloadDeviceDatalogInterval", ref this.downloadDeviceDatalogInterval, 60);
                // 15 * 60 gives a default of 900 for both request timeouts.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "Request2DeviceServiceTimeout", ref this.request2DeviceServiceTimeout, 15 * 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "Request2AppServiceTimeout", ref this.request2AppServiceTimeout, 15 * 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "RadiationDose", ref this.radiationDose, 1);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LEMTarget", ref this.lemTarget, "Mesh");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LEMServiceIp", ref this.lemServiceIp, "127.0.0.1");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LEMUDPReceivePort", ref this.lemUDPReceivePort, 50008);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LEMUDPSendPort", ref this.lemUDPSendPort, 50007);
                // Key LogLevel in Section_Sotera feeds fogLogLevel. Other sections reuse the key
                // name for other fields.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LogLevel", ref this.fogLogLevel, "INFO");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LogLevelForCloud", ref this.fogLogLevelForCloud, "INFO");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "SyncWithCloudType", ref this.syncWithCloudType, 0);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "SyncWithCloudTime", ref this.syncWithCloudTime, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "SyncWithCloudURL", ref this.syncWithCloudURL, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LastSyncWithCloudTime", ref this.lastSyncWithCloudTime, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LastSyncWithCloudTimeInTicks", ref this.lastSyncWithCloudTimeInTicks, "0");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "TimeZoneCode", ref this.timeZoneCode, "UTC");
                // Empty defaults here are what make the constructor generate a new key and IV.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IdoxPasscodeEncryptionKey", ref this.idoxPasscodeEncryptionKey, string.Empty);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IdoxPasscodeEncryptionIv", ref this.idoxPasscodeEncryptionIv, string.Empty);

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "RAEServiceName", ref this._raeServiceName, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LEMServiceName", ref this._lemServiceName, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LMServiceName", ref this._lmServiceName, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "FMServiceName", ref this._fmServiceName, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DBServiceName", ref this._dbServiceName, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DBServerName", ref this._dbServerName, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "MainServiceName", ref this._mainServiceName, "");
                // The only service name with a non-empty default.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ObserverServiceName", ref this._observerServiceName, "SafetySuite.DMObserverService");

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableRAEService", ref tempValue, 1);
                this.enableRAEService = (tempValue == 0 ? false : true);
                // The key is EnableLEService. Save writes the same key, so reads and writes stay
                // matched.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableLEService", ref tempValue, 0);
                this.enableLEMService = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableLMService", ref tempValue, 0);
                this.enableLMService = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableFMService", ref tempValue, 1);
                this.enableFMService = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableDBService", ref tempValue, 1);
                this.enableDBService = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableWebService", ref tempValue, 1);
                this.enableWebService = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "WebPort", ref this.webPort, 80);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "WebServicePort", ref this.webServicePort, 8003);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "WebMaxSessions", ref this.webMaxSessions, 50);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "WebSessionTimeout", ref this.webSessionTimeout, 15 * 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "WebMaxCurrentUserNumber", ref this.webMaxCurrentUserNumber, 5);

                // Default GUID texts are used as given whenever the file lacks the key.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "WebServiceGuid", ref this.webServiceGuid, "65F2ACD4-8AFB-48D7-B816-C21839F629C3");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "MainServiceGuid", ref this.mainServiceGuid, "032a5118-5951-4520-8f21-640408cd1759");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "RAEServiceGuid", ref this.raeServiceGuid, "77dc2309-ecd5-44a1-9853-48b24f4a7b7b");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "FMServiceGuid", ref this.fmServiceGuid, "50e931ab-8c6b-4761-a0bd-07f13f87dabb");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DBServiceGuid", ref this.dbServiceGuid, "45649cfa-f7cc-4383-a35c-8a6af9ba73a7");
                // The migration GUID is read from MigrationServiceGuid.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "MigrationServiceGuid", ref this.fmMigrationServiceGuid, "FB1AF954-D1AB-48F4-8786-2C87697A68A8");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "GWDiagnosticsAppGuid", ref this.gwDiagnosticsAppGuid, "aee68c59-019b-4654-8999-3f5ef8bde040");

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "SystemLocaleSetting", ref this.systemLocaleSetting, "");

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IqSyncType", ref this.iqSyncType, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IqSyncEnabled", ref tempValue, 0);
                this.iqSyncEnabled = (tempValue == 0 ? false : true);
                // Default 120 for the Iq sync interval.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IqSyncInterval", ref this.iqSyncInterval, 120);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IqDbServer", ref this.iqDbServer, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IqDbName", ref this.iqDbName, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IqDbUser", ref this.iqDbUser, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IqDbPassword", ref this.iqDbPassword, "");
                
                //Logger
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableLogUploadService", ref tempValue, 1);
                // EnableLogUploadService is read with default 1, one of the few switches that
                // defaults to on.
                this.enableLogUploadService = (tempValue == 0 ? false : true);
                // Default 60, overriding the field's initial 15.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "LogUploadServiceInterval", ref this.logUploadServiceInterval, 60);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DeleteUploadedLogsInterval", ref deleteUploadedLogsInterval, 1);

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "BLESocketServerPort", ref this.bleSocketServerPort, 0);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "BLESocketServerServiceLogPath", ref this.bleSocketServerServiceLogPath, "");
                // Email to/from
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EmailAccount", ref this._emailAccount, "");
                // Email keys use generic names such as Server and Port within Section_Sotera.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "Server", ref this._server, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "Port", ref this._port, 0);
                // The int mirror is read first, then the exposed bool is derived from it.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IsRequireSSL", ref this.isRequireSSL, 0);
                this._isRequireSSL = (this.isRequireSSL == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IsAuthenticationEnabled", ref this.isAuthenticationEnabled, 0);
                this._isAuthenticationEnabled = (this.isAuthenticationEnabled == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "Username", ref this._username, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "Password", ref this._password, "");
               
                // ProxyOption default 0 means EnableGlobalProxy clears the default proxy unless
                // the file selects an option.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ProxyOption", ref this._proxyOption, 0);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ProxyPacFileUrl", ref this._proxyPacFileUrl, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ProxyServer", ref this._proxyServer, "");
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ProxyPort", ref this._proxyPort, 0);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ProxyAuthenticationEnabled", ref this.proxyAuthenticationEnabled, 0);
                // Same int-then-bool pattern as the email SSL and authentication flags.
                this._proxyAuthenticationEnabled = (this.proxyAuthenticationEnabled == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ProxyUsername", ref this._proxyUsername, "");
                // Kept as stored. The ProxyPassword getter decrypts it on every read.
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "ProxyPassword", ref this._proxyPassword, "");

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "DisableStartUpScan", ref tempValue, 0);
                this.disableStartUpScan = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "EnableBLEScan", ref tempValue, 0);
                this.enableBLEScan = (tempValue == 0 ? false : true);
                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IsBLECompatible", ref tempValue, 0);
                this.isBLECompatible = (tempValue == 0 ? false : true);

                IniUtil.GetKey(_guid, value, this.Section_Sotera, "IsDeviceMigrationCompleted", ref tempValue, 0);
                this.isDeviceMigrationCompleted = (tempValue == 0 ? false : true);

                // start config for RAEDevice service section
                IniUtil.GetKey(_guid, value, this.Section_RAEDeviceService, "LogLevel", ref this.raeLogLevel, 1);
                // RAE device settings, read from Section_RAEDeviceService.
                IniUtil.GetKey(_guid, value, this.Section_RAEDeviceService, "ConfigurationLogFile", ref this.raeLogFile, "");
                IniUtil.GetKey(_guid, value, this.Section_RAEDeviceService, "RAEDeviceServiceURL", ref this.raeDeviceServiceURL, "https://localhost:9103/Sotera/RAEDeviceService/");
                IniUtil.GetKey(_guid, value, this.Section_RAEDeviceService, "AutoRAE2IPAddress", ref this.autoRAE2IPAddress, "");

                IniUtil.GetKey(_guid, value, this.Section_RAEDeviceService, "IsAutoRAEAutoDiscoveryEnabled", ref tempValue, 0);
                this.isAutoRAEAutoDiscoveryEnabled  = (tempValue == 0 ? false : true);

                IniUtil.GetKey(_guid, value, this.Section_RAEDeviceService, "EraseAutoRae", ref tempValue, 0);
                this.eraseAutoRae = (tempValue == 0 ? false : true);
                // end config for RAEDevice service section

                // start config for FMDevice service section
                IniUtil.GetKey(_guid, value, this.Section_FMDeviceService, "FMDeviceServiceURL", ref this.fmDeviceServiceURL, "https://localhost:7104/SafetySuite/FMDeviceService/");
                // FM device settings, read from Section_FMDeviceService.
                IniUtil.GetKey(_guid, value, this.Section_FMDeviceService, "IdoxIPAddress", ref this.idoxIPAddress, "");
                IniUtil.GetKey(_guid, value, this.Section_FMDeviceService, "IsIDOXAutoDiscoveryEnabled", ref tempValue, 0);
                this.isIDOXAutoDiscoveryEnabled = (tempValue == 0 ? false : true);
                // end config for FMDevice service section

                // start config for LMDevice service section                
                IniUtil.GetKey(_guid, value, this.Section_LMDeviceService, "LMDeviceServiceURL", ref this.lmDeviceServiceURL, "https://localhost:9105/Sotera/LMDeviceService/");
                // LM UDP ports default to 50009 and 50010.
                IniUtil.GetKey(_guid, value, this.Section_LMDeviceService, "LMUDPReceivePort", ref this.lmUDPReceivePort, 50009);
                IniUtil.GetKey(_guid, value, this.Section_LMDeviceService, "LMUDPSendPort", ref this.lmUDPSendPort, 50010);
                // end config for LMDevice service section

                // start for Database service
                IniUtil.GetKey(_guid, value, this.Section_DatabaseService, "LogLevel", ref this.dbLogLevel, 1);
                // Database service settings, read from Section_DatabaseService.
                IniUtil.GetKey(_guid, value, this.Section_DatabaseService, "DatabaseServiceURL", ref this.databaseServiceURL, "https://localhost:9106/Sotera/DatabaseService/");
                IniUtil.GetKey(_guid, value, this.Section_DatabaseService, "ConnectionString", ref this.dbConnectionString, "");
                // end for Database service

                // start for FM_Migration service
                IniUtil.GetKey(_guid, value, this.Section_FMMigrationService, "FMMigrationServiceURL", ref this.fmMigrationServiceURL, "https://localhost:9104/SoteraMigration/FMMigrationService/");
                // end config for FM_Migration service section
            }
            catch (Exception ex)
            {
                // An exception stops the remaining reads. Fields already read keep their new
                // values and the rest keep their previous ones. The failure is only logged, so the
                // constructor continues with a partly loaded state.
                ApplicationLogger.Instance.LogFATALException("FogConfiguration", ex);
            }
        }

        /// <summary>
        /// Drains the change queue and writes one key per dequeued name, then raises
        /// delegateRestart. Fields that were not changed through a setter since the last drain are
        /// not written.
        /// </summary>
        void Save()
        {
            try
            {
                // value is the file path, and tempValue carries 0/1 conversions of bool fields.
                string value = this._strFileName;
                int tempValue = 0;
                string propertyName = string.Empty;
                // Names enqueued by other threads while this loop runs are picked up in the same
                // pass if they arrive before the queue is seen empty.
                while (concurrentQueue.TryDequeue(out propertyName))
                {
                    // Case labels use nameof on the private fields, so they match exactly the
                    // names SetProperty receives from the setters.
                    switch (propertyName)
                    {
                        // registration info
                        case nameof(systemId):
                            // Registration values go back to Section_Reg, mirroring Load.
                            IniUtil.SetKey(_guid, value, this.Section_Reg, "SystemId", this.systemId);
                            break;
                        case nameof(systemType):
                            IniUtil.SetKey(_guid, value, this.Section_Reg, "SystemType", this.systemType);
                            break;
                        case nameof(gatewayId):
                            IniUtil.SetKey(_guid, value, this.Section_Reg, "GatewayId", this.gatewayId);
                            break;
                        case nameof(deployedEnvironment):
                            IniUtil.SetKey(_guid, value, this.Section_Reg, "DeployedEnvironment", this.deployedEnvironment);
                            break;
                        case nameof(registerId):
                            IniUtil.SetKey(_guid, value, this.Section_Reg, "RegisterId", this.registerId);
                            break;
                        case nameof(organizationId):
                            IniUtil.SetKey(_guid, value, this.Section_Reg, "OrganizationId", this.organizationId);
                            break;
                        case nameof(siteId):
                            IniUtil.SetKey(_guid, value, this.Section_Reg, "SiteId", this.siteId);
                            break;
                        case nameof(prmServiceType):
                            // Written to Section_Sotera, matching where Load reads it.
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "PRMServiceType", this.prmServiceType);
                            break;

                        case nameof(applicationLogLevel):
                            // Written to Section_SoteraLog, the same section Load reads from.
                            IniUtil.SetKey(_guid, value, this.Section_SoteraLog, "ApplicationLogLevel", this.applicationLogLevel);
                            break;

                        case nameof(systemVersion):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "SystemVersion", this.systemVersion);
                            break;
                        case nameof(userLocale):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "UserLocale", this.userLocale);
                            break;

                        case nameof(appServiceReady):
                            // Each bool is written as 1 for true and 0 for false, which Load turns
                            // back into the same bool.
                            tempValue = (this.appServiceReady == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "AppServiceReady", tempValue);
                            break;
                        case nameof(applicationServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "AppServiceURL", this.applicationServiceURL);
                            break;
                        case nameof(highPriorityServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "HighPriorityServiceURL", this.highPriorityServiceURL);
                            break;

                        case nameof(lowPriorityServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LowPriorityServiceURL", this.lowPriorityServiceURL);
                            break;
                        case nameof(observerServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "ObserverServiceURL", this.observerServiceURL);
                            break;

                        case nameof(enableSynchronizeDatetimeWithCloudDaily):
                            tempValue = (this.enableSynchronizeDatetimeWithCloudDaily == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableSynchronizeDatetimeWithCloudDaily", tempValue);
                            break;
                        case nameof(enableAutomaticallyUpgradeSoftware):
                            tempValue = (this.enableAutomaticallyUpgradeSoftware == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableAutomaticallyUpgradeSoftware", tempValue);
                            break;
                        case nameof(enableAutomaticallyRegisterDevices):
                            tempValue = (this.enableAutomaticallyRegisterDevices == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableAutomaticallyRegisterDevices", tempValue);
                            break;
                        case nameof(enableListenOnCloud):
                            tempValue = (this.enableListenOnCloud == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableListenOnCloud", tempValue);
                            break;
                        case nameof(enableHighUploadService):
                            tempValue = (this.enableHighUploadService == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableHighUploadService", tempValue);
                            break;
                        case nameof(enableLowUploadService):
                            tempValue = (this.enableLowUploadService == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableLowUploadService", tempValue);
                            break;
                        case nameof(enableUploadDeviceEvent):
                            tempValue = (this.enableUploadDeviceEvent == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableUploadDeviceEvent", tempValue);
                            break;
                        case nameof(uploadDeviceEventInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "UploadDeviceEventInterval", this.uploadDeviceEventInterval);
                            break;
                        case nameof(enableUploadDeviceTestResult):
                            tempValue = (this.enableUploadDeviceTestResult == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableUploadDeviceTestResult", tempValue);
                            break;
                        case nameof(uploadDeviceTestResultInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "UploadDeviceTestResultInterval", this.uploadDeviceTestResultInterval);
                            break;
                        case nameof(enableUploadDeviceDatalog):
                            tempValue = (this.enableUploadDeviceDatalog == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableUploadDeviceDatalog", tempValue);
                            break;
                        case nameof(uploadDeviceDatalogInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "UploadDeviceDatalogInterval", this.uploadDeviceDatalogInterval);
                            break;
                        case nameof(enableSynchronizeDeviceList):
                            tempValue = (this.enableSynchronizeDeviceList == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableSynchronizeDeviceList", tempValue);
                            break;
                        case nameof(synchronizeDeviceListInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "SynchronizeDeviceListInterval", this.synchronizeDeviceListInterval);
                            break;
                    
                        case nameof(enableDownloadDeviceEvent):
                            tempValue = (this.enableDownloadDeviceEvent == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableDownloadDeviceEvent", tempValue);
                            break;
                        case nameof(downloadDeviceEventInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "DownloadDeviceEventInterval", this.downloadDeviceEventInterval);
                            break;
                        case nameof(enableDownloadDeviceTestResult):
                            tempValue = (this.enableDownloadDeviceTestResult == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableDownloadDeviceTestResult", tempValue);
                            break;
                        case nameof(downloadDeviceTestResultInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "DownloadDeviceTestResultInterval", this.downloadDeviceTestResultInterval);
                            break;
                        case nameof(enableDownloadDeviceDatalog):
                            tempValue = (this.enableDownloadDeviceDatalog == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableDownloadDeviceDatalog", tempValue);
                            break;
                        case nameof(downloadDeviceDatalogInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "DownloadDeviceDatalogInterval", this.downloadDeviceDatalogInterval);
                            break;

                        case nameof(request2DeviceServiceTimeout):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Request2DeviceServiceTimeout", this.request2DeviceServiceTimeout);
                            break;
                        case nameof(request2AppServiceTimeout):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Request2AppServiceTimeout", this.request2AppServiceTimeout);
                            break;
                        case nameof(radiationDose):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "RadiationDose", this.radiationDose);
                            break;
                        case nameof(lemTarget):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LEMTarget", this.lemTarget);
                            break;
                        case nameof(lemServiceIp):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LEMServiceIp", this.lemServiceIp);
                            break;
                        case nameof(lemUDPReceivePort):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LEMUDPReceivePort", this.lemUDPReceivePort);
                            break;
                        case nameof(lemUDPSendPort):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LEMUDPSendPort", this.lemUDPSendPort);
                            break;
                        case nameof(fogLogLevel):
                            // fogLogLevel is written under the key LogLevel in Section_Sotera,
                            // matching Load.
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LogLevel", this.fogLogLevel);
                            break;
                        case nameof(fogLogLevelForCloud):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LogLevelForCloud", this.fogLogLevelForCloud);
                            break;
                        case nameof(syncWithCloudType):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "SyncWithCloudType", this.syncWithCloudType);
                            break;
                        case nameof(syncWithCloudTime):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "SyncWithCloudTime", this.syncWithCloudTime);
                            break;
                        case nameof(syncWithCloudURL):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "SyncWithCloudURL", this.syncWithCloudURL);
                            break;
                        case nameof(lastSyncWithCloudTime):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LastSyncWithCloudTime", this.LastSyncWithCloudTime);
                            break;
                        case nameof(lastSyncWithCloudTimeInTicks):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LastSyncWithCloudTimeInTicks", this.lastSyncWithCloudTimeInTicks);
                            break;
                        case nameof(lastHeartBeatFromSentience):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LastHearBeatFromSentience", this.LastHeartBeatFromSentience);
                            break;

                        // service management
                        case nameof(enableRAEService):
                            tempValue = (this.enableRAEService == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableRAEService", tempValue);
                            break;
                        case nameof(enableLEMService):
                            tempValue = (this.enableLEMService == true ? 1 : 0);
                            // The LEM switch uses the key EnableLEService, the same key Load
                            // reads.
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableLEService", tempValue);
                            break;
                        case nameof(enableLMService):
                            tempValue = (this.enableLMService == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableLMService", tempValue);
                            break;
                        case nameof(enableFMService):
                            tempValue = (this.enableFMService == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableFMService", tempValue);
                            break;
                        case nameof(enableDBService):
                            tempValue = (this.enableDBService == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableDBService", tempValue);
                            break;
                        case nameof(enableWebService):
                            tempValue = (this.enableWebService == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableWebService", tempValue);
                            break;
                        case nameof(webPort):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "WebPort", this.webPort);
                            break;
                        case nameof(webServicePort):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "WebServicePort", this.webServicePort);
                            break;
                        case nameof(webMaxSessions):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "WebMaxSessions", this.webMaxSessions);
                            break;
                        case nameof(webSessionTimeout):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "WebSessionTimeout", this.webSessionTimeout);
                            break;
                        case nameof(webMaxCurrentUserNumber):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "WebMaxCurrentUserNumber", this.webMaxCurrentUserNumber);
                            break;
                        case nameof(webServiceGuid):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "WebServiceGuid", this.webServiceGuid);
                            break;
                        case nameof(mainServiceGuid):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "MainServiceGuid", this.mainServiceGuid);
                            break;
                        case nameof(raeServiceGuid):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "RAEServiceGuid", this.raeServiceGuid);
                            break;
                        case nameof(fmServiceGuid):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "FMServiceGuid", this.fmServiceGuid);
                            break;
                        case nameof(dbServiceGuid):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "DBServiceGuid", this.dbServiceGuid);
                            break;
                        case nameof(fmMigrationServiceGuid):
                            // Uses the key MigrationServiceGuid, the same key Load reads.
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "MigrationServiceGuid", this.fmMigrationServiceGuid);
                            break;
                        case nameof(gwDiagnosticsAppGuid):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "GWDiagnosticsAppGuid", this.gwDiagnosticsAppGuid);
                            break;
                        case nameof(systemLocaleSetting):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "SystemLocaleSetting", this.systemLocaleSetting);
                            break;
                        case nameof(idoxPasscodeEncryptionKey):
                            // Reached when the constructor generates a new key, or when a caller
                            // sets the property.
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IdoxPasscodeEncryptionKey", this.idoxPasscodeEncryptionKey);
                            break;
                        case nameof(idoxPasscodeEncryptionIv):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IdoxPasscodeEncryptionIv", this.idoxPasscodeEncryptionIv);
                            break;
                        case nameof(timeZoneCode):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "TimeZoneCode", this.timeZoneCode);
                            break;

                        // for RAE device service
                        case nameof(raeLogLevel):
                            // LogLevel written to Section_RAEDeviceService, separate from the fog
                            // LogLevel key in Section_Sotera.
                            IniUtil.SetKey(_guid, value, this.Section_RAEDeviceService, "LogLevel", this.raeLogLevel);
                            break;
                        case nameof(raeLogFile):
                            IniUtil.SetKey(_guid, value, this.Section_RAEDeviceService, "ConfigurationLogFile", this.raeLogFile);
                            break;
                        case nameof(raeDeviceServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_RAEDeviceService, "RAEDeviceServiceURL", this.raeDeviceServiceURL);
                            break;

                        case nameof(autoRAE2IPAddress):
                            IniUtil.SetKey(_guid, value, this.Section_RAEDeviceService, "AutoRAE2IPAddress", this.autoRAE2IPAddress);
                            break;

                        case nameof(isAutoRAEAutoDiscoveryEnabled):
                            tempValue = (this.isAutoRAEAutoDiscoveryEnabled == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_RAEDeviceService, "IsAutoRAEAutoDiscoveryEnabled", tempValue);
                            break;

                        case nameof(eraseAutoRae):
                            tempValue = (this.eraseAutoRae == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_RAEDeviceService, "EraseAutoRae", tempValue);
                            break;

                        // for FM device service
                        case nameof(fmDeviceServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_FMDeviceService, "FMDeviceServiceURL", this.fmDeviceServiceURL);
                            break;

                        case nameof(idoxIPAddress):
                            IniUtil.SetKey(_guid, value, this.Section_FMDeviceService, "IdoxIPAddress", this.idoxIPAddress);
                            break;

                        case nameof(isIDOXAutoDiscoveryEnabled):
                            tempValue = (this.isIDOXAutoDiscoveryEnabled == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_FMDeviceService, "IsIDOXAutoDiscoveryEnabled", tempValue);
                            break;

                        // for LM device service
                        case nameof(lmDeviceServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_LMDeviceService, "LMDeviceServiceURL", this.lmDeviceServiceURL);
                            break;
                        case nameof(lmUDPReceivePort):
                            IniUtil.SetKey(_guid, value, this.Section_LMDeviceService, "LMUDPReceivePort", this.lmUDPReceivePort);
                            break;
                        case nameof(lmUDPSendPort):
                            IniUtil.SetKey(_guid, value, this.Section_LMDeviceService, "LMUDPSendPort", this.lmUDPSendPort);
                            break;

                        // for database service
                        case nameof(dbLogLevel):
                            // LogLevel written to Section_DatabaseService.
                            IniUtil.SetKey(_guid, value, this.Section_DatabaseService, "LogLevel", this.dbLogLevel);
                            break;
                        case nameof(databaseServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_DatabaseService, "DatabaseServiceURL", this.databaseServiceURL);
                            break;
                        case nameof(dbConnectionString):
                            IniUtil.SetKey(_guid, value, this.Section_DatabaseService, "ConnectionString", this.dbConnectionString);
                            break;

                        //for Migration service
                        case nameof(fmMigrationServiceURL):
                            IniUtil.SetKey(_guid, value, this.Section_FMMigrationService, "FMMigrationServiceURL", this.fmMigrationServiceURL);
                            break;

                        // for Iq Sync
                        case nameof(iqSyncType):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IqSyncType", this.iqSyncType);
                            break;
                        // for Iq Sync Interval
                        case nameof(iqSyncInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IqSyncInterval", this.iqSyncInterval);
                            break;


                        case nameof(iqSyncEnabled):
                            tempValue = (this.iqSyncEnabled == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IqSyncEnabled", tempValue);
                            break;
                        case nameof(iqDbServer):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IqDbServer", this.iqDbServer);
                            break;
                        case nameof(iqDbUser):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IqDbUser", this.iqDbUser);
                            break;
                        case nameof(iqDbPassword):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IqDbPassword", this.iqDbPassword);
                            break;
                        case nameof(iqDbName):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IqDbName", this.iqDbName);
                            break;

                        // Logger
                        case nameof(enableLogUploadService):
                            tempValue = (this.enableLogUploadService == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableLogUploadService", tempValue);
                            break;
                        case nameof(logUploadServiceInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "LogUploadServiceInterval", this.logUploadServiceInterval);
                            break;
                        case nameof(deleteUploadedLogsInterval):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "DeleteUploadedLogsInterval", this.deleteUploadedLogsInterval);
                            break;
                        case nameof(bleSocketServerPort):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "BLESocketServerPort", this.bleSocketServerPort);
                            break;
                        case nameof(bleSocketServerServiceLogPath):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "BLESocketServerServiceLogPath", this.bleSocketServerServiceLogPath);
                            break;

                        // For email configuration settings
                        case nameof(_isRequireSSL):
                            // The int mirror is refreshed from the bool first, so the field and
                            // the file agree after the write.
                            this.isRequireSSL = (this._isRequireSSL == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IsRequireSSL", this.isRequireSSL);
                            break;
                        case nameof(_emailAccount):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EmailAccount", this._emailAccount);
                            break;
                        case nameof(_server):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Server", this._server);
                            break;
                        case nameof(_port):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Port", this._port);
                            break;
                        case nameof(_username):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Username", this._username);
                            break;
                        case nameof(_password):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Password", this._password);
                            break;
                        case nameof(_isAuthenticationEnabled):
                            this.isAuthenticationEnabled = (this._isAuthenticationEnabled == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IsAuthenticationEnabled", this.isAuthenticationEnabled);
                            break;

                        case nameof(_proxyServer):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "ProxyServer", this._proxyServer);
                            break;
                        case nameof(_proxyPort):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "ProxyPort", this._proxyPort);
                            break;
                        case nameof(_proxyUsername):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "ProxyUsername", this._proxyUsername);
                            break;
                        case nameof(_proxyPassword):
                            // Writes the stored text as is. It is not run through the decryption
                            // the getter applies.
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "ProxyPassword", this._proxyPassword);
                            break;
                        case nameof(_proxyAuthenticationEnabled):
                            // Same pattern as the SSL flag: the bool is the source, and the int
                            // mirror is rebuilt before writing.
                            this.proxyAuthenticationEnabled = (this._proxyAuthenticationEnabled == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "ProxyAuthenticationEnabled", this.proxyAuthenticationEnabled);
                            break;
                            
                        case nameof(_proxyOption):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "ProxyOption", this._proxyOption);
                            break;
                        case nameof(_proxyPacFileUrl):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "ProxyPacFileUrl", this._proxyPacFileUrl);
                            break;

                        case nameof(disableStartUpScan):
                            tempValue = (this.disableStartUpScan == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "DisableStartUpScan", tempValue);
                            break;
                        case nameof(enableBLEScan):
                            tempValue = (this.enableBLEScan == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EnableBLEScan", tempValue);
                            break;

                        case nameof(isBLECompatible):
                            tempValue = (this.isBLECompatible == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IsBLECompatible", tempValue);
                            break;
                        case nameof(isDeviceMigrationCompleted):
                            tempValue = (this.isDeviceMigrationCompleted == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IsDeviceMigrationCompleted", tempValue);
                            break;
                            // Names without a case here are consumed without being written.
                            default: break;
                    }
                }
                // Invoked after the queue is empty. If a write throws, control jumps to the catch
                // and the event is not raised.
                this.delegateRestart?.Invoke();
            }
            catch (Exception ie)
            {
                // The name being written when the exception occurred has already been dequeued, so
                // a later Save will not retry it. Names still in the queue remain for the next
                // pass.
                ApplicationLogger.Instance.LogFATALException("FogConfiguration", ie);
            }
        }

        /// <summary>
        /// Drains the same shared queue as Save, but writes only the seven email settings. Any
        /// other queued name is removed without being written, so a later Save will not write it.
        /// </summary>
        void SaveEmailSettings()
        {
            try
            {
                string value = this._strFileName;
                string propertyName = string.Empty;
                // Takes every queued name, not just email ones, because it shares concurrentQueue
                // with Save.
                while (concurrentQueue.TryDequeue(out propertyName))
                {
                    switch (propertyName)
                    {
                        // For email configuration settings
                        case nameof(_isRequireSSL):
                            // Same int-mirror refresh as in Save before writing IsRequireSSL.
                            this.isRequireSSL = (this._isRequireSSL == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IsRequireSSL", this.isRequireSSL);
                            break;
                        case nameof(_emailAccount):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "EmailAccount", this._emailAccount);
                            break;
                        case nameof(_server):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Server", this._server);
                            break;
                        case nameof(_port):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Port", this._port);
                            break;
                        case nameof(_username):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Username", this._username);
                            break;
                        case nameof(_password):
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "Password", this._password);
                            break;
                        case nameof(_isAuthenticationEnabled):
                            this.isAuthenticationEnabled = (this._isAuthenticationEnabled == true ? 1 : 0);
                            IniUtil.SetKey(_guid, value, this.Section_Sotera, "IsAuthenticationEnabled", this.isAuthenticationEnabled);
                            break;
                            default: break;
                    }
                }
                // Raised after the drain, just as in Save.
                this.delegateRestart?.Invoke();
            }
            catch (Exception Ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogConfiguration", Ex);
            }
        }

        /// <summary>
        /// Compares with EqualityComparer&lt;T&gt;.Default, so setting an equal value does nothing.
        /// For example, setting WebPort to 80 when it is already 80 queues nothing and sets no
        /// flag. A different value is assigned first, then restart flags are set, then the name is
        /// queued.
        /// </summary>
        private void SetProperty<T>(string propertyName, ref T property, T newValue)
        {
            if (!EqualityComparer<T>.Default.Equals(property, newValue))
            {
                property = newValue;
                // Runs before the enqueue. When applicationServiceURL changes while
                // AppServiceReady is true, the nested setter queues appServiceReady first, so Save
                // writes it before AppServiceURL.
                OnPropertyChanged(propertyName);
                // The name passed in is the private field name, which must match a case label in
                // Save for the value to be written.
                concurrentQueue.Enqueue(propertyName);
            }
        }

        /// <summary>
        /// Maps a changed field name to the Restart flags it needs. Names without a case set
        /// nothing. It only ever sets flags to true or AppServiceReady to false, never the reverse.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {

            switch (propertyName)
            {
                // The high priority URL change also flags the FM and RAE services.
                case nameof(highPriorityServiceURL):
                    RestartHighPriorityService                  = true;
                    RestartFMService                            = true;
                    RestartRAEService                           = true;
                    break;
                case nameof(lowPriorityServiceURL):
                    RestartLowPriorityService                   = true;
                    RestartFMService                            = true;
                    RestartRAEService                           = true;
                    break;
                // Both cases clear AppServiceReady through its setter, which runs SetProperty
                // again. That nested call lands in the default case and does not recurse further.
                case nameof(applicationServiceURL):
                case nameof(applicationLogLevel):
                    RestartApplicationService                   = true;
                    AppServiceReady                             = false;
                    break;
                // The sync interval change sets both the discovery timer flag and the scheduler
                // flag.
                case nameof(synchronizeDeviceListInterval):
                    RestartTimerForRaiseDeviceDiscovery         = true;
                    RestartScheduler                            = true;
                    break;
                case nameof(databaseServiceURL):
                    RestartDBService                            = true;
                    break;
                // Both the switch and the URL of the FM service flag the same restart.
                case nameof(enableFMService):
                case nameof(fmDeviceServiceURL): 
                    RestartFMService                            = true;
                    break;
                // Both the switch and the URL of the RAE service flag the same restart.
                case nameof(enableRAEService):
                case nameof(raeDeviceServiceURL):
                    RestartRAEService                           = true;
                    break;

                case nameof(fmMigrationServiceURL):
                    RestartMigrationService                     = true;
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Aes.Create produces a fresh random key and IV, by default 32 and 16 bytes, whose Base64
        /// texts are 44 and 24 characters. Assigning through the properties queues both names. The
        /// caller must save, as the constructor does.
        /// </summary>
        void SetIdoxPasscodeEncryptionKeys()
        {
            using (Aes aes = Aes.Create())
            {
                this.IdoxPasscodeEncryptionKey = Convert.ToBase64String(aes.Key);
                this.IdoxPasscodeEncryptionIv = Convert.ToBase64String(aes.IV);
            }
        }

        /// <summary>
        /// Applies the proxy settings to the process-wide WebRequest.DefaultWebProxy. It returns
        /// true when that succeeds and false if anything throws, including the PAC lookup or the
        /// WebProxy construction.
        /// </summary>
        public bool EnableGlobalProxy()
        {
            try
            {
                // ProxyOption 0 goes to the else branch, which sets the default proxy to null, so
                // requests use no proxy.
                if (!this.ProxyOption.Equals(0))
                {
                    string proxy = string.Empty;
                    if (this.ProxyOption.Equals(1))
                    {
                        // Option 1 takes the proxy text from the PAC file at ProxyPacFileUrl,
                        // evaluated for PRMServerUrl.
                        proxy = PacFileProcessor.GetProxyUrlFromPacFile(this.ProxyPacFileUrl, PRMServerUrl);
                    }

                    // Option 2 is checked separately, not as an else. Any value other than 1 or 2
                    // leaves proxy as the empty string.
                    if (this.ProxyOption.Equals(2))
                    {
                        proxy = this.ProxyServer;
                        if (!this.ProxyPort.Equals(0))
                        {
                            // For example, server "srv" with port 8080 gives "srv:8080/". With
                            // port 0 the text is just "srv".
                            proxy = $"{this.ProxyServer}:{this.ProxyPort}/";
                        }
                    }

                    var proxyObject = new WebProxy(proxy);
                    // The same object is assigned before its credentials are set below, so the
                    // credential changes still apply to the default proxy.
                    WebRequest.DefaultWebProxy = proxyObject;
                    // With authentication on, the proxy uses the stored user name and the
                    // decrypted ProxyPassword, not the current account.
                    if (ProxyAuthenticationEnabled)
                    {
                        proxyObject.UseDefaultCredentials = false;
                        proxyObject.Credentials = new NetworkCredential
                        {
                            UserName = ProxyUsername,
                            Password = ProxyPassword
                        };
                    }
                    else
                    {
                        // Without authentication, the proxy sends the credentials of the current
                        // security context.
                        proxyObject.UseDefaultCredentials = true;
                    }
                }
                else
                {
                    WebRequest.DefaultWebProxy = null;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the credentials before assigning the proxy as the default, so other code never sees
        /// it without credentials. Authentication uses ProxyUsername and the decrypted
        /// ProxyPassword, otherwise the current account's default credentials.
        /// </summary>
        void SetDefaultWebProxy(WebProxy proxyObject)
        {
            if (ProxyAuthenticationEnabled)
            {
                proxyObject.UseDefaultCredentials = false;
                proxyObject.Credentials = new NetworkCredential
                {
                    UserName = ProxyUsername,
                    Password = ProxyPassword
                };
            }
            else
            {
                proxyObject.UseDefaultCredentials = true;
            }
            WebRequest.DefaultWebProxy = proxyObject;
        }
        /// <summary>
        /// Builds the proxy text with the same three-way ProxyOption logic as EnableGlobalProxy,
        /// but assigns it through SetDefaultWebProxy. It returns false if anything throws.
        /// </summary>
        bool EnableGlobalProxyForStandardVersion()
        {
            try
            {
                if (!this.ProxyOption.Equals(0))
                {
                    string proxy = string.Empty;
                    if (this.ProxyOption.Equals(1))
                    {
                        proxy = PacFileProcessor.GetProxyUrlFromPacFile(this.ProxyPacFileUrl, PRMServerUrl);
                    }

                    if (this.ProxyOption.Equals(2))
                    {
                        proxy = this.ProxyServer;
                        if (!this.ProxyPort.Equals(0))
                        {
                            proxy = $"{this.ProxyServer}:{this.ProxyPort}/";
                        }
                    }

                    var proxyObject = new WebProxy(proxy);
                    // WebProxy construction comes first, so a proxy text it rejects throws before
                    // the default proxy is changed.
                    SetDefaultWebProxy(proxyObject);
                }
                else
                {
                    // Option 0 clears the default proxy, as in EnableGlobalProxy.
                    WebRequest.DefaultWebProxy = null;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
