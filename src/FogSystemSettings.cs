/*
 * Maps the host's settings between an IFogConfiguration store and the message models. The store
 * holds flat URLs and delimited strings; the models hold typed objects for services, email,
 * scheduling, display, system details and migration. GetSystemSettings builds the model from one
 * private getter per section. SetSystemSettings first captures the running application service
 * URL, then applies each section in a fixed order and saves once. Changing a service port goes
 * through SwitchServicePort, which contacts the running application service to read its TLS
 * certificate and then runs netsh to move the HTTP.sys bindings to the new port. IsPortsAvailable
 * only checks a proposed port set and changes nothing. Many methods log and swallow exceptions,
 * returning null or false, while some rethrow.
 */
using com.honeywell.usp.common.applicationlogger;
using com.honeywell.usp.Fog.CommonLibrary.Utility;
using com.honeywell.usp.message.models.systemsettings;
using com.honeywell.usp.message.operations.systemsettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using SystemSettings = com.honeywell.usp.message.models.systemsettings.SystemSettings;
using SystemDetails = com.honeywell.usp.message.models.systemsettings.SystemDetails;

namespace com.honeywell.usp.Fog.CommonLibrary
{
    /// <summary>
    /// Holds state across calls: SetSystemSettings writes _applicationServiceURL and
    /// SwitchServicePort reads it, so a port switch only has a URL to contact after
    /// SetSystemSettings has set one.
    /// </summary>
    public class FogSystemSettings : IFogSystemSettings
    {
        #region Private members
        /// <summary>
        /// The store every getter reads and every setter writes; only the public Set and Iq methods
        /// call SaveToFile, and the private section setters never do.
        /// </summary>
        private IFogConfiguration _configuration;
        // The application service's URL when SetSystemSettings began: the service still answers
        // there after its own port is switched, until it restarts.
        private string _applicationServiceURL;
        #endregion

        #region Constructors
        
        /// <summary>
        /// The configuration is stored without a null check, so a null value surfaces later as
        /// exceptions inside each method's own handler.
        /// </summary>
        public FogSystemSettings(IFogConfiguration configuration)
        {
            _configuration = configuration;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each section comes from its own getter, and most of them catch, log and return null, so
        /// one bad section leaves just that property null. GetSystemDetails rethrows instead, which
        /// this catch logs before the whole result becomes null.
        /// </summary>
        public SystemSettings GetSystemSettings()
        {
            try
            {
                var systemSettings         = new SystemSettings();
                // The ServicesSettings container has to exist before its five child sections are
                // assigned to it.
                systemSettings.ServicesSettings              = new com.honeywell.usp.message.models.systemsettings.ServicesSettings();
                systemSettings.ServicesSettings.MainServiceSettings = GetMainServiceSettings();
                systemSettings.ServicesSettings.DBServiceSettings   = GetDBServiceSettings();
                systemSettings.ServicesSettings.RAEServiceSettings  = GetRAEServiceSettings();
                systemSettings.ServicesSettings.FMServiceSettings   = GetFMServiceSettings();
                systemSettings.ServicesSettings.WebServiceSettings  = GetWebServiceSettings();
                systemSettings.SchedulingSettings                   = GetSchedulingSettings();
                systemSettings.DisplaySettings                      = GetDisplaySettings();
                systemSettings.SystemDetails                        = GetSystemDetails();
                return systemSettings;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetSystemSettings", ex, "GetSystemSettings");
            }
            return null;
        }
        /// <summary>
        /// The password is kept encrypted in the configuration and decrypted here with the
        /// configured key and IV. If decryption or any read throws, the error is logged and null is
        /// returned instead of a partly filled object.
        /// </summary>
        public EmailSettings GetEmailSettings()
        {
            try
            {
                var systemSettings = new EmailSettings();
                systemSettings.EmailAccount   = _configuration.EmailAccount;
                systemSettings.Username       = _configuration.EmailUsername;
                // The if has no braces and guards only the decrypt line; an empty stored password
                // skips decryption and leaves Password at its default.
                if(!string.IsNullOrEmpty(_configuration.EmailPassword))
                systemSettings.Password       = Cryptographer.Decrypt(_configuration.EmailPassword, _configuration.IdoxPasscodeEncryptionKey, _configuration.IdoxPasscodeEncryptionIv);
                systemSettings.Server         = _configuration.EmailServer;
                systemSettings.Port           = _configuration.EmailPort;                
                systemSettings.IsRequireSSL   = _configuration.EmailSSLEnabled;                
                systemSettings.IsAuthenticationEnabled = _configuration.EmailAuthenticationEnabled;
                return systemSettings;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetSystemSettings", ex, "GetEmailSettings");
            }
            return null;
        }
        /// <summary>
        /// Writes every field and then saves, returning true. A null or empty Password keeps the
        /// stored encrypted password, so a client can resend the settings without knowing it. Any
        /// exception, including a null argument, is logged and returns false.
        /// </summary>
        public bool SetEmailSettings(EmailSettings emailSettings)
        {
            try
            {
                _configuration.EmailAccount             = emailSettings.EmailAccount;
                _configuration.EmailUsername            = emailSettings.Username;
                // Uses the same key and IV that GetEmailSettings decrypts with, so a saved
                // password reads back as the same plain text.
                if (!string.IsNullOrEmpty(emailSettings.Password))
                    _configuration.EmailPassword            = Cryptographer.Encrypt(emailSettings.Password, _configuration.IdoxPasscodeEncryptionKey, _configuration.IdoxPasscodeEncryptionIv);
                _configuration.EmailServer              = emailSettings.Server;
                _configuration.EmailPort                = emailSettings.Port;
                _configuration.EmailSSLEnabled          = emailSettings.IsRequireSSL;
                _configuration.EmailAuthenticationEnabled = emailSettings.IsAuthenticationEnabled;
                // The save comes only after all assignments; if one throws first, the earlier
                // values sit on the configuration object unsaved.
                _configuration.SaveToFile();
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetEmailSettings", ex, "SetEmailSettings");
                return false;
            }
        }
        /// <summary>
        /// Each section setter catches its own exceptions, so a failed port switch in one section
        /// does not stop the later sections, and the save still runs. Only a failure outside the
        /// setters stops the method. An example is a null ServicesSettings, which throws before
        /// anything is written and is logged. The caller gets no result either way.
        /// </summary>
        public void SetSystemSettings(SystemSettings systemSettings)
        {
            try
            {
                // Must run before SetMainServiceSettings, which replaces ApplicationServiceURL
                // once its own port switch succeeds; the later services' switches must still reach
                // the old address.
                _applicationServiceURL = _configuration.ApplicationServiceURL;
                SetMainServiceSettings(systemSettings.ServicesSettings.MainServiceSettings);
                SetDBServiceSettings(systemSettings.ServicesSettings.DBServiceSettings);
                SetRAEServiceSettings(systemSettings.ServicesSettings.RAEServiceSettings);
                SetFMServiceSettings(systemSettings.ServicesSettings.FMServiceSettings);
                SetWebServiceSettings(systemSettings.ServicesSettings.WebServiceSettings);
                SetSchedulingSettings(systemSettings.SchedulingSettings);
                SetDisplaySettings(systemSettings.DisplaySettings);
                // One save covers every section, including those whose setters failed part-way.
                _configuration.SaveToFile();
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetSystemSettings", ex, "SetSystemSettings");
            }
        }
        /// <summary>
        /// Returns true when the four proposed ports (main, RAE, FM, DB) are distinct and each
        /// changed one is either free on this machine or currently held by another of the four
        /// services. invalidPorts must be a non-null list; offending ports are added to it as
        /// "TypeFullName.Property" strings. The web ports are not checked.
        /// </summary>
        public bool IsPortsAvailable(SystemSettings systemSettings, ref List<string> invalidPorts)
        {
            try
            {
                var mspv = systemSettings.ServicesSettings.MainServiceSettings.AppServicePort;
                var raesv = systemSettings.ServicesSettings.RAEServiceSettings.ServicePort;
                var fmsv = systemSettings.ServicesSettings.FMServiceSettings.ServicePort;
                var dbsv = systemSettings.ServicesSettings.DBServiceSettings.ServicePort;

                // These names are what the caller receives in invalidPorts to identify which field
                // was rejected.
                var name1 = typeof(MainServiceSettings).FullName + ".AppServicePort";
                var name2 = typeof(RAEServiceSettings).FullName + ".ServicePort";
                var name3 = typeof(FMServiceSettings).FullName + ".ServicePort";
                var name4 = typeof(DBServiceSettings).FullName + ".ServicePort";

                var ports = new List<KeyValuePair<int, string>>();
                ports.Add(new KeyValuePair<int, string>(mspv, name1));
                ports.Add(new KeyValuePair<int, string>(raesv, name2));
                ports.Add(new KeyValuePair<int, string>(fmsv, name3));
                ports.Add(new KeyValuePair<int, string>(dbsv, name4));

                // Equal ports fall into one group, so fewer groups than entries means a clash.
                // Example: main 8080, RAE 8080, FM 9000, DB 9001 gives three groups for four
                // entries; the 8080 group has two entries, so both names are added and false is
                // returned.
                var duplicated = ports.GroupBy(e => e.Key);

                //Check if array has duplicated ports
                if (duplicated.Count() != ports.Count())
                {
                    // Every member of each repeated group is reported, not just the second
                    // occurrence.
                    foreach(var grouped in duplicated)
                    {
                        if(grouped.Count() > 1)
                        {
                            for(var index=0; index<grouped.Count(); index++)
                            {
                                invalidPorts.Add(grouped.ElementAt(index).Value);
                            }
                        }
                    }
                    return false;
                }

                // Current ports come from the configured URLs; Uri.Port yields the scheme's
                // default, such as 443 for https, when a URL names no port.
                var _mspv = new Uri(_configuration.ApplicationServiceURL).Port;
                var _raesv = new Uri(_configuration.RAEDeviceServiceURL).Port;
                var _fmsv = new Uri(_configuration.FMDeviceServiceURL).Port;
                var _dbsv = new Uri(_configuration.DatabaseServiceURL).Port;

                // Each flag marks a service whose port is being changed; unchanged services need
                // no check.
                var notEqual1 = _mspv != mspv ? true : false;
                var notEqual2 = _raesv != raesv ? true : false;
                var notEqual3 = _fmsv != fmsv ? true : false;
                var notEqual4 = _dbsv != dbsv ? true : false;


                // A changed port that another service holds now is allowed only if that service is
                // also moving away; otherwise false is returned. Example: current main 8000 and
                // RAE 8001, proposed main 8001 and RAE 8002. Main takes 8001, RAE leaves it, so
                // this block passes and the RAE block then checks 8002. Ports held by no service
                // go to IsPortAvailable.
                if (notEqual1)
                {
                    // condition (_mspv != mspv) == TRUE
                    // 1. check the mspv number is the same as existing serivces port

                    // if the mspv matches an existing port and the ip:port is available
                    // there is no reason to fail!                    

                    if (mspv == _raesv)
                    {
                        // This path and its siblings return false without adding anything to
                        // invalidPorts, so a caller can receive false with an empty list.
                        if (!notEqual2) return false;
                    }
                    else if (mspv == _fmsv)
                    {
                        if (!notEqual3) return false;
                    }
                    else if (mspv == _dbsv)
                    {
                        if (!notEqual4) return false;
                    }
                    else if (!IsPortAvailable(mspv))
                    {
                        // the port is already taken (and it doesn't belong to any service)
                        invalidPorts.Add(name1);
                        return false;
                    }
                }

                // Same rule for the RAE port against the main, FM and DB ports currently
                // configured.
                if (notEqual2)
                {
                    if (raesv == _mspv)
                    {
                        if (!notEqual1) return false;
                    }
                    else if (raesv == _fmsv)
                    {
                        if (!notEqual3) return false;
                    }
                    else if (raesv == _dbsv)
                    {
                        if (!notEqual4) return false;
                    }
                    else if (!IsPortAvailable(raesv))
                    {
                        // the port is already taken (and it doesn't belong to any service)
                        invalidPorts.Add(name2);
                        return false;
                    }
                }

                // Same rule for the FM port against the main, RAE and DB ports currently
                // configured.
                if (notEqual3)
                {
                    if (fmsv == _mspv)
                    {
                        if (!notEqual1) return false;
                    }
                    else if (fmsv == _raesv)
                    {
                        if (!notEqual2) return false;
                    }
                    else if (fmsv == _dbsv)
                    {
                        if (!notEqual4) return false;
                    }
                    else if (!IsPortAvailable(fmsv))
                    {
                        // the port is already taken (and it doesn't belong to any service)
                        invalidPorts.Add(name3);
                        return false;
                    }
                }

                // Same rule for the DB port against the main, RAE and FM ports currently
                // configured.
                if (notEqual4)
                {
                    if (dbsv == _mspv)
                    {
                        if (!notEqual1) return false;
                    }
                    else if (dbsv == _raesv)
                    {
                        if (!notEqual2) return false;
                    }
                    else if (dbsv == _fmsv)
                    {
                        if (!notEqual3) return false;
                    }
                    else if (!IsPortAvailable(dbsv))
                    {
                        // the port is already taken (and it doesn't belong to any service)
                        invalidPorts.Add(name4);
                        return false;
                    }
                }

                // Reached only when no ports repeat and every changed port is either free or being
                // vacated by another service.
                return true;
            }
            catch (Exception e) { throw; }
        }
        /// <summary>
        /// Takes a snapshot of the current culture's date, time and number formatting plus the
        /// region's metric flag, so a client can format values the way this host does. Exceptions
        /// are not caught here; they reach the caller.
        /// </summary>
        public static GetLocalSystemSettingResponse.LocalSystemSetting GetLocalSystemSetting()
        {
            try
            {
                var response = new GetLocalSystemSettingResponse.LocalSystemSetting();
                if (CultureInfo.CurrentCulture != null)
                {
                    // ClearCachedData drops cached culture and region data, so changes made to the
                    // system's regional settings since startup are picked up. That includes
                    // RegionInfo.CurrentRegion, which is read further down.
                    CultureInfo.CurrentCulture.ClearCachedData();
                    var dateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat;
                    if (dateTimeFormat != null)
                    {
                        response.ShortDatePattern = dateTimeFormat.ShortDatePattern;
                        response.ShortTimePattern = dateTimeFormat.ShortTimePattern;
                        response.LongDatePattern = dateTimeFormat.LongDatePattern;
                        response.LongTimePattern = dateTimeFormat.LongTimePattern;
                        response.AMDesignator = dateTimeFormat.AMDesignator;
                        response.PMDesignator = dateTimeFormat.PMDesignator;
                        response.TimeSeparator = dateTimeFormat.TimeSeparator;
                        // DayOfWeek is sent as its integer, with Sunday as 0 and Monday as 1.
                        response.FirstDayOfWeek = (int)dateTimeFormat.FirstDayOfWeek;
                        response.DateSeparator = dateTimeFormat.DateSeparator;
                        if (dateTimeFormat.Calendar != null)
                        {
                            // Two-digit years at or below this value map into its century, and
                            // later ones into the century before. With 2049, "49" becomes 2049 and
                            // "50" becomes 1950.
                            response.TwoDigitYearMax = dateTimeFormat.Calendar.TwoDigitYearMax;
                        }
                        // Sent as its integer: FirstDay is 0, FirstFullWeek 1 and FirstFourDayWeek
                        // 2.
                        response.CalendarWeekRule = (int)dateTimeFormat.CalendarWeekRule;
                        response.FullDateTimePattern = dateTimeFormat.FullDateTimePattern;
                        response.MonthDayPattern = dateTimeFormat.MonthDayPattern;
                        response.NativeCalendarName = dateTimeFormat.NativeCalendarName;
                        response.RFC1123Pattern = dateTimeFormat.RFC1123Pattern;
                        response.SortableDateTimePattern = dateTimeFormat.SortableDateTimePattern;
                        response.UniversalSortableDateTimePattern = dateTimeFormat.UniversalSortableDateTimePattern;
                        response.YearMonthPattern = dateTimeFormat.YearMonthPattern;


                        // The name arrays are copied element by element into the response's lists;
                        // month arrays have thirteen entries, the last empty for twelve-month
                        // calendars.
                        if (dateTimeFormat.AbbreviatedDayNames != null)
                        {
                            foreach (var day in dateTimeFormat.AbbreviatedDayNames)
                            {
                                response.AbbreviatedDayNames.Add(day);
                            }
                        }
                        if (dateTimeFormat.AbbreviatedMonthGenitiveNames != null)
                            foreach (var day in dateTimeFormat.AbbreviatedMonthGenitiveNames)
                                response.AbbreviatedMonthGenitiveNames.Add(day);

                        if (dateTimeFormat.AbbreviatedMonthNames != null)
                            foreach (var day in dateTimeFormat.AbbreviatedMonthNames)
                                response.AbbreviatedMonthNames.Add(day);

                        if (dateTimeFormat.DayNames != null)
                            foreach (var day in dateTimeFormat.DayNames)
                                response.DayNames.Add(day);

                        if (dateTimeFormat.MonthGenitiveNames != null)
                            foreach (var day in dateTimeFormat.MonthGenitiveNames)
                                response.MonthGenitiveNames.Add(day);

                        if (dateTimeFormat.MonthNames != null)
                            foreach (var day in dateTimeFormat.MonthNames)
                                response.MonthNames.Add(day);

                        if (dateTimeFormat.ShortestDayNames != null)
                            foreach (var day in dateTimeFormat.ShortestDayNames)
                                response.ShortestDayNames.Add(day);
                    }

                    // Read from the same culture whose cache was cleared above.
                    var numberFormat = CultureInfo.CurrentCulture.NumberFormat;
                    if (numberFormat != null)
                    {
                        response.CurrencySymbol = numberFormat.CurrencySymbol;
                        response.CurrencyPositivePattern = numberFormat.CurrencyPositivePattern;
                        response.CurrencyNegativePattern = numberFormat.CurrencyNegativePattern;
                        response.CurrencyDecimalSeparator = numberFormat.CurrencyDecimalSeparator;
                        response.CurrencyDecimalDigits = numberFormat.CurrencyDecimalDigits;
                        response.CurrencyGroupSeparator = numberFormat.CurrencyGroupSeparator;

                        // Group sizes give the digits per group from the decimal point leftwards:
                        // {3} formats 1234567 as 1,234,567, while {3,2} gives 12,34,567.
                        if (numberFormat.CurrencyGroupSizes != null)
                            foreach (var day in numberFormat.CurrencyGroupSizes)
                                response.CurrencyGroupSizes.Add(day);

                        response.NumberDecimalSeparator = numberFormat.NumberDecimalSeparator;
                        response.NumberDecimalDigits = numberFormat.NumberDecimalDigits;
                        response.NumberGroupSeparator = numberFormat.NumberGroupSeparator;
                        response.NegativeSign = numberFormat.NegativeSign;
                        response.NumberNegativePattern = numberFormat.NumberNegativePattern;
                        response.NegativeInfinitySymbol = numberFormat.NegativeInfinitySymbol;
                        response.NaNSymbol = numberFormat.NaNSymbol;
                        // Sent as its integer: Context is 0, None 1 and NativeNational 2.
                        response.DigitSubstitution = (int)numberFormat.DigitSubstitution;
                        response.PositiveSign = numberFormat.PositiveSign;
                        response.PositiveInfinitySymbol = numberFormat.PositiveInfinitySymbol;
                        response.PercentDecimalDigits = numberFormat.PercentDecimalDigits;
                        response.PercentDecimalSeparator = numberFormat.PercentDecimalSeparator;
                        response.PercentGroupSeparator = numberFormat.PercentGroupSeparator;
                        response.PercentNegativePattern = numberFormat.PercentNegativePattern;
                        response.PercentPositivePattern = numberFormat.PercentPositivePattern;
                        response.PercentSymbol = numberFormat.PercentSymbol;
                        response.PerMilleSymbol = numberFormat.PerMilleSymbol;

                        if (numberFormat.NumberGroupSizes != null)
                            foreach (var day in numberFormat.NumberGroupSizes)
                                response.NumberGroupSizes.Add(day);

                        if (numberFormat.NativeDigits != null)
                            foreach (var day in numberFormat.NativeDigits)
                                response.NativeDigits.Add(day);

                        if (numberFormat.PercentGroupSizes != null)
                            foreach (var day in numberFormat.PercentGroupSizes)
                                response.PercentGroupSizes.Add(day);
                    }
                }

                // IsMetric reflects the refreshed current region, not the culture's own settings.
                if (RegionInfo.CurrentRegion != null)
                {
                    response.IsMetric = RegionInfo.CurrentRegion.IsMetric;
                }
                return response;
            }
            catch (Exception e) { throw; }
        }
        /// <summary>
        /// Reads the stored values and maps them to a response. The password is not copied, and
        /// SyncFrom and SyncTo stay at their defaults because the stored config does not supply
        /// them.
        /// </summary>
        public GetIqMigrationConfigResponse GetIqMigrationConfig()
        {
            return GetIqMigrationConfigResponse(IqMigrationConfig());
        }
        /// <summary>
        /// Copies every field except DatabasePassword and leaves ErrorCode unset; callers that need
        /// it set it afterwards.
        /// </summary>
        static GetIqMigrationConfigResponse GetIqMigrationConfigResponse(IqMigrationConfig iqMigrationConfig)
        {
            return new GetIqMigrationConfigResponse
            {
                DatabaseServer = iqMigrationConfig.DatabaseServer,
                DatabaseUser = iqMigrationConfig.DatabaseUser,
                MigrationEnabled = iqMigrationConfig.MigrationEnabled,
                SyncType = iqMigrationConfig.SyncType,
                SyncFrom = iqMigrationConfig.SyncFrom,
                SyncTo = iqMigrationConfig.SyncTo,
                SyncInterval = iqMigrationConfig.SyncInterval,
                DatabaseName = iqMigrationConfig.DatabaseName
            };
        }
        /// <summary>
        /// Builds the config from the store, with the password copied as it is stored; there is no
        /// try block, so read failures reach the caller.
        /// </summary>
        public IqMigrationConfig IqMigrationConfig()
        {
            return new IqMigrationConfig
            {
                SyncType = _configuration.IqSyncType,
                MigrationEnabled = _configuration.IqSyncEnabled,
                DatabaseServer = _configuration.IqDbServer,
                DatabasePassword = _configuration.IqDbPassword,
                DatabaseUser = _configuration.IqDbUser,
                SyncInterval = _configuration.IqSyncInterval,
                DatabaseName = _configuration.IqDbName
            };
        }
        /// <summary>
        /// Writes each field, keeping the stored password when the new one is null or empty, then
        /// saves. On success it echoes the input without the password, with ErrorCode 0. On any
        /// exception it returns a blank response with ErrorCode 1 and logs nothing; fields written
        /// before the failure stay on the unsaved configuration object.
        /// </summary>
        public GetIqMigrationConfigResponse SetIqMigrationConfig(IqMigrationConfig iqMigrationConfig)
        {
            var response = new GetIqMigrationConfigResponse();
            try
            {
                _configuration.IqSyncType = iqMigrationConfig.SyncType;
                _configuration.IqSyncEnabled = iqMigrationConfig.MigrationEnabled;
                _configuration.IqSyncInterval = iqMigrationConfig.SyncInterval;
                _configuration.IqDbServer = iqMigrationConfig.DatabaseServer;
                _configuration.IqDbUser = iqMigrationConfig.DatabaseUser;
                _configuration.IqDbName = iqMigrationConfig.DatabaseName;
                if (!string.IsNullOrEmpty(iqMigrationConfig.DatabasePassword))
                {
                    _configuration.IqDbPassword = iqMigrationConfig.DatabasePassword;
                }
                _configuration.SaveToFile();
                response = GetIqMigrationConfigResponse(iqMigrationConfig);
                response.ErrorCode = 0;
            }
            catch (Exception e)
            {
                response.ErrorCode = 1;
            }
            return response;
        }
        /// <summary>
        /// The returned object is the caller's own IqMigrationConfig instance, so ErrorCode is set
        /// on that instance. It gets 0 after a successful save, and 1 if a write or the save
        /// throws. SyncFrom and SyncTo are kept on that object but are never written to the
        /// configuration.
        /// </summary>
        public IqMigrationConfig StartIqMigrationByTime(StartIqMigrationByTime startIqMigrationByTime)
        {
            var response = startIqMigrationByTime.IqMigrationConfig;
            try
            {
                response.SyncFrom = startIqMigrationByTime.IqMigrationConfig.SyncFrom;
                response.SyncTo = startIqMigrationByTime.IqMigrationConfig.SyncTo;
                _configuration.IqSyncType = startIqMigrationByTime.IqMigrationConfig.SyncType;
                _configuration.IqSyncEnabled = startIqMigrationByTime.IqMigrationConfig.MigrationEnabled;
                _configuration.IqSyncInterval = startIqMigrationByTime.IqMigrationConfig.SyncInterval;
                _configuration.IqDbServer = startIqMigrationByTime.IqMigrationConfig.DatabaseServer;
                _configuration.IqDbUser = startIqMigrationByTime.IqMigrationConfig.DatabaseUser;
                if (!string.IsNullOrEmpty(startIqMigrationByTime.IqMigrationConfig.DatabasePassword))
                {
                    _configuration.IqDbPassword = startIqMigrationByTime.IqMigrationConfig.DatabasePassword;
                }
                _configuration.IqDbName = startIqMigrationByTime.IqMigrationConfig.DatabaseName;
                // Saved after every field, including the password rule below, has been applied.
                _configuration.SaveToFile();
                response.ErrorCode = 0;
            }
            catch (Exception ex)
            {
                response.ErrorCode = 1;
            }
            return response;
        }
        #endregion
        #region Private Methods
        //---- MainServices settings ---//
        private MainServiceSettings GetMainServiceSettings()
        {
            try
            {
                var settings = new MainServiceSettings();
                // A malformed ApplicationServiceURL makes the Uri constructor throw; the error is
                // logged and the section becomes null.
                var appServiceUri = new Uri(_configuration.ApplicationServiceURL);

                settings.AppServicePort  = appServiceUri.Port;
                settings.AppLogLevel     = _configuration.ApplicationLoggingLevel;
                return settings;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetMainServiceSettings", ex, "GetMainServiceSettings");
            }
            return null;
        }
        /// <summary>
        /// Validates the log level first and then switches the port only when it differs. The
        /// configured URL is rewritten only after SwitchServicePort returns. That method returns
        /// true or throws, so a failed switch leaves the URL as it was and is logged here.
        /// </summary>
        private void SetMainServiceSettings(MainServiceSettings mainServiceSettings)
        {
            try
            {
                // set port for 'MainService'
                var appServiceUri = new UriBuilder(new Uri(_configuration.ApplicationServiceURL));

                // Enum.Parse throws on a null value or a name that is not a LogLevel member, so an
                // invalid level aborts before the level or the port is changed.
                var logLevel      = (LogLevel)Enum.Parse(typeof(LogLevel), mainServiceSettings.AppLogLevel);                
                if (_configuration.ApplicationLoggingLevel != mainServiceSettings.AppLogLevel)
                {
                    _configuration.ApplicationLoggingLevel = mainServiceSettings.AppLogLevel;
                }
                if (appServiceUri.Port != mainServiceSettings.AppServicePort)
                {
                    if(SwitchServicePort("ApplicationServiceURL", appServiceUri.Port, mainServiceSettings.AppServicePort))
                    {
                        appServiceUri.Port = mainServiceSettings.AppServicePort;
                        _configuration.ApplicationServiceURL = appServiceUri.Uri.OriginalString;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetMainServiceSettings", ex, "SetMainServiceSettings");
            }
        }
        //---- DBService settings ---//
        private DBServiceSettings GetDBServiceSettings()
        {
            try
            {
                // The enable flag and the port parsed from DatabaseServiceURL make up this
                // section.
                var settings    = new DBServiceSettings() { Enable = _configuration.EnableDBService } ;
                var serverPort  = new Uri(_configuration.DatabaseServiceURL);

                settings.ServicePort = serverPort.Port;
                return settings;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetDBServiceSettings", ex, "GetDBServiceSettings");
            }
            return null;
        }
        private void SetDBServiceSettings(DBServiceSettings dbServiceSettings)
        {
            try
            {
                // Written before the port switch is tried, so the flag is kept even if the switch
                // throws.
                _configuration.EnableDBService      = dbServiceSettings.Enable;
                var dbServiceUri  = new UriBuilder(new Uri(_configuration.DatabaseServiceURL));
                if (dbServiceUri.Port != dbServiceSettings.ServicePort)
                {
                    // Non-application service names only move the certificate binding; no URL
                    // reservation is changed for them.
                    if (SwitchServicePort("DatabaseServiceURL", dbServiceUri.Port, dbServiceSettings.ServicePort))
                    {
                        dbServiceUri.Port = dbServiceSettings.ServicePort;
                        _configuration.DatabaseServiceURL = dbServiceUri.Uri.OriginalString;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetDBServiceSettings", ex, "SetDBServiceSettings");
            }
        }
        //---- RAEService settings ---//
        private RAEServiceSettings GetRAEServiceSettings()
        {
            try
            {
                // The flags and the port come from configuration, and the dock list is parsed from
                // a delimited string.
                var settings    = new RAEServiceSettings();
                settings.Enable = _configuration.EnableRAEService;
                var serverPort  = new Uri(_configuration.RAEDeviceServiceURL);

                settings.ServicePort                    = serverPort.Port;
                settings.IsAutoRAEAutoDiscoveryEnabled  = _configuration.IsAutoRAEAutoDiscoveryEnabled;
                settings.EraseAutoRae                   = _configuration.EraseAutoRae;

                // The dock parser catches its own errors, so a bad entry leaves the list holding
                // whatever was parsed before it, while the rest of this section is still returned.
                GetRAEDockStationSettings(ref settings);
                return settings;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetRAEServiceSettings", ex, "GetRAEServiceSettings");
            }
            return null;
        }
        private void SetRAEServiceSettings(RAEServiceSettings raeServiceSettings)
        {
            try
            {
                // Flags and the dock string are written before the port switch, so they persist
                // even if the switch throws.
                _configuration.EnableRAEService              = raeServiceSettings.Enable;
                _configuration.IsAutoRAEAutoDiscoveryEnabled = raeServiceSettings.IsAutoRAEAutoDiscoveryEnabled;
                _configuration.EraseAutoRae                  = raeServiceSettings.EraseAutoRae;

                SetRAEDockStationSettings(raeServiceSettings);
                

                var raeDeviceServiceUri = new UriBuilder(new Uri(_configuration.RAEDeviceServiceURL));
                if (raeDeviceServiceUri.Port != raeServiceSettings.ServicePort)
                {
                    if (SwitchServicePort("RAEDeviceServiceURL", raeDeviceServiceUri.Port, raeServiceSettings.ServicePort))
                    {
                        raeDeviceServiceUri.Port = raeServiceSettings.ServicePort;
                        _configuration.RAEDeviceServiceURL = raeDeviceServiceUri.Uri.OriginalString;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetRAEServiceSettings", ex, "SetRAEServiceSettings");
            }
        }
        private bool GetRAEDockStationSettings(ref RAEServiceSettings raeServiceSettings)
        {
            try
            {
                var splitter = new List<string>();
                splitter.Add("/");

                // dock station info
                var raeAutoIp1 = _configuration.AutoRAE2IPAddress.Split(splitter.ToArray(), StringSplitOptions.None);

                splitter.Clear();
                splitter.Add(":");

                foreach (var e in raeAutoIp1)
                {
                    // Colons inside an IPv6 address also split, so such an address leaves a
                    // fragment in item[0] and the entry is skipped.
                    var item = e.Split(splitter.ToArray(), StringSplitOptions.None);
                    IPAddress ipAddress = null;
                    if (IPAddress.TryParse(item[0], out ipAddress))
                    {
                        ushort portNumber = 0;
                        // ushort limits ports to 0 through 65535; larger or negative numbers are
                        // skipped.
                        if (ushort.TryParse(item[1], out portNumber))
                        {
                            var dockStationSettings = new DockStationSettings();
                            // The parsed address's string form is stored, not the raw text.
                            dockStationSettings.DockIpAddress   = ipAddress.ToString();
                            dockStationSettings.PortNumber      = portNumber;
                            // Notes are taken only when exactly three parts exist, so notes
                            // containing a colon are dropped while the entry is kept.
                            if (item.Count() == 3)
                            {
                                dockStationSettings.Notes = item[2];
                            }
                            raeServiceSettings.DockStationSettings.Add(dockStationSettings);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetRAEDockStationSettings", ex, "GetRAEDockStationSettings");
            }
            return false;
        }
        /// <summary>
        /// Rebuilds AutoRAE2IPAddress from the dock list in the format GetRAEDockStationSettings
        /// reads. An empty list stores an empty string. Notes containing "/" or ":" will split
        /// differently when read back.
        /// </summary>
        private void SetRAEDockStationSettings(RAEServiceSettings raeServiceSettings)
        {
            try
            {
                var val = string.Empty;
                foreach (var item in raeServiceSettings.DockStationSettings)
                {
                    var format = string.Format("{0}:{1}:{2}", item.DockIpAddress, item.PortNumber, item.Notes);
                    // Every formatted entry contains colons and is never empty, so this check only
                    // identifies the first entry, which needs no leading "/".
                    if (string.IsNullOrEmpty(val))
                    {
                        val = format;
                        continue;
                    }
                    val += "/";
                    val += format;
                }
                _configuration.AutoRAE2IPAddress = val;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetDockStationSettings", ex, "SetRAEDockStationSettings");
            }
        }
        //---- FMService settings ---//
        private FMServiceSettings GetFMServiceSettings()
        {
            try
            {
                // The flags and the port come from configuration, and the dock list is parsed from
                // IdoxIPAddress.
                var settings    = new FMServiceSettings();
                settings.Enable = _configuration.EnableFMService;
                var serverPort  = new Uri(_configuration.FMDeviceServiceURL);

                settings.ServicePort                    = serverPort.Port;
                settings.IsIDOXAutoDiscoveryEnabled     = _configuration.IsIDOXAutoDiscoveryEnabled;

                // As with the RAE list, parse errors are caught inside the parser and only shorten
                // the dock list.
                GetFMDockStationSettings(ref settings);
                return settings;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetFMServiceSettings", ex, "GetFMServiceSettings");
            }
            return null;
        }
        private void SetFMServiceSettings(FMServiceSettings fmServiceSettings)
        {
            try
            {
                // Flags and the dock string are written before the port switch, so they persist
                // even if it throws.
                _configuration.EnableFMService = fmServiceSettings.Enable;
                _configuration.IsIDOXAutoDiscoveryEnabled = fmServiceSettings.IsIDOXAutoDiscoveryEnabled;
                SetFMDockStationSettings(fmServiceSettings);
                var fmDeviceServiceUri = new UriBuilder(new Uri(_configuration.FMDeviceServiceURL));
                if (fmDeviceServiceUri.Port != fmServiceSettings.ServicePort)
                {
                    if (SwitchServicePort("FMDeviceServiceURL", fmDeviceServiceUri.Port, fmServiceSettings.ServicePort))
                    {
                        fmDeviceServiceUri.Port = fmServiceSettings.ServicePort;
                        _configuration.FMDeviceServiceURL  = fmDeviceServiceUri.Uri.OriginalString;
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetFMServiceSettings", ex, "SetFMServiceSettings");
            }
        }
        /// <summary>
        /// Parses IdoxIPAddress, "/"-separated entries, into dock settings. The second field is an
        /// integer stored as IdoxType rather than a port. An entry missing that field throws on
        /// item[1], which is logged, stops parsing and returns false.
        /// </summary>
        private bool GetFMDockStationSettings(ref FMServiceSettings fmServiceSettings)
        {
            try
            {
                var splitter = new List<string>();
                splitter.Add("/");

                var fmsIPs = _configuration.IdoxIPAddress.Split(splitter.ToArray(), StringSplitOptions.None);

                splitter.Clear();
                splitter.Add(":");

                foreach (var c in fmsIPs)
                {
                    //IP:TYPE:NOTES
                    var item        = c.Split(splitter.ToArray(), StringSplitOptions.None);
                    IPAddress ipAddress = null;
                    // Any first field containing "x" or "X" is accepted without IP parsing; other
                    // values must parse as an IP address.
                    if (item[0].Contains("x") ||
                        item[0].Contains("X") ||
                        IPAddress.TryParse(item[0], out ipAddress))
                    {
                        int portNumber = 0;
                        if (int.TryParse(item[1], out portNumber))
                        {
                            var dockStationSettings = new DockStationSettings();
                            // The raw text is kept, unlike the RAE list, so accepted "x" values
                            // survive a round trip.
                            dockStationSettings.DockIpAddress   = item[0];
                            dockStationSettings.IdoxType        = portNumber;
                            if (item.Count() == 3)
                            {
                                dockStationSettings.Notes = item[2];
                            }
                            fmServiceSettings.DockStationSettings.Add(dockStationSettings);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetFMDockStationSettings", ex, "GetFMDockStationSettings");
            }
            return false;
        }
        /// <summary>
        /// Joins "address:type:notes" entries with "/" into IdoxIPAddress in the format
        /// GetFMDockStationSettings reads; an empty list stores an empty string.
        /// </summary>
        private void SetFMDockStationSettings(FMServiceSettings fmServiceSettings)
        {
            try
            {
                string val;
                val = string.Empty;
                foreach (var item in fmServiceSettings.DockStationSettings)
                {
                    var format = string.Format("{0}:{1}:{2}", item.DockIpAddress, item.IdoxType, item.Notes);
                    if (string.IsNullOrEmpty(val))
                    {
                        val = format;
                        continue;
                    }
                    val += "/";
                    val += format;
                }
                _configuration.IdoxIPAddress     = val;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetFMDockStationSettings", ex, "SetFMDockStationSettings");
            }
        }
        //---- WebService settings ---//
        private WebServiceSettings GetWebServiceSettings()
        {
            try
            {
                // A direct copy of the web settings; the web ports come from plain properties, not
                // from a URL.
                return new WebServiceSettings()
                {
                    Enable                  = _configuration.EnableWebService,
                    WebPort                 = _configuration.WebPort,
                    WebServicePort          = _configuration.WebServicePort,
                    WebMaxSessions          = _configuration.WebMaxSessions,
                    WebSessionTimeout       = _configuration.WebSessionTimeout,
                    WebMaxCurrentUserNumber = _configuration.WebMaxCurrentUserNumber
                };
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetWebServiceSettings", ex, "GetWebServiceSettings");
            }
            return null;
        }
        private void SetWebServiceSettings(WebServiceSettings webServiceSettings)
        {
            try
            {
                // Written as given; unlike the four service ports, the web ports get no
                // availability check and no certificate rebinding.
                _configuration.EnableWebService         = webServiceSettings.Enable;
                _configuration.WebPort                  = webServiceSettings.WebPort;
                _configuration.WebServicePort           = webServiceSettings.WebServicePort;

                _configuration.WebMaxSessions           = webServiceSettings.WebMaxSessions;
                _configuration.WebSessionTimeout        = webServiceSettings.WebSessionTimeout;
                _configuration.WebMaxCurrentUserNumber  = webServiceSettings.WebMaxCurrentUserNumber;

            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetWebServiceSettings", ex, "SetWebServiceSettings");
            }
        }
        //---- SchedulingSettings settings ---//
        private SchedulingSettings GetSchedulingSettings()
        {
            try
            {
                // The discovery interval, in minutes, and the auto-register flag come straight
                // from configuration.
                return new SchedulingSettings()
                {                  
                    DeviceDiscoveryInMinutes            = _configuration.SynchronizeDeviceListInterval, 
                    IsAutomaticallyRegisterDevices = _configuration.EnableAutomaticallyRegisterDevices
                };
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetSchedulingSettings", ex, "GetSchedulingSettings");
            }
            return null;
        }
        private void SetSchedulingSettings(SchedulingSettings schedulingSettings)
        {
            try
            {
                // Stored as given, with no range check; a zero or negative interval is accepted
                // here.
                _configuration.SynchronizeDeviceListInterval        = schedulingSettings.DeviceDiscoveryInMinutes;
                _configuration.EnableAutomaticallyRegisterDevices   = schedulingSettings.IsAutomaticallyRegisterDevices;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetSchedulingSettings", ex, "SetSchedulingSettings");
            }
        }
        //---- DisplaySettings settings ---//
        private DisplaySettings GetDisplaySettings()
        {
            try
            {
                // Builds the nested MeasurementUnit so that RadiationDose, its only field here,
                // can be set.
                var settings = new DisplaySettings();
                settings.MeasurementUnit                = new MeasurementUnit();
                settings.MeasurementUnit.RadiationDose  = _configuration.RadiationDose ;
                return settings;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.GetDisplaySettings", ex, "GetDisplaySettings");
            }
            return null;
        }
        private void SetDisplaySettings(DisplaySettings displaySettings) 
        {
            try
            {
                // A null MeasurementUnit throws, which is logged, and the stored dose is left
                // unchanged.
                _configuration.RadiationDose = displaySettings.MeasurementUnit.RadiationDose;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("FogSystemSettings.SetDisplaySettings", ex, "SetDisplaySettings");
            }
        }
        //---- System details ---//
        private SystemDetails GetSystemDetails()
        {
            try
            {
                // Machine values come from Utility.SystemDetails, and version, build date and
                // platform id come from configuration. Unlike the other section getters this one
                // rethrows, so a failure here empties the whole GetSystemSettings result.
                return new SystemDetails()
                {
                    ComputerName = Utility.SystemDetails.ComputerName,
                    IpAddress    = Utility.SystemDetails.IpAddress,
                    MacAddress   = Utility.SystemDetails.MacAddress,
                    SystemVersion = _configuration.SystemVersion,
                    BuildDate     = _configuration.BuildDate,
                    PlatformId    = _configuration.RegisterId
                };
            }
            catch (Exception e) { throw; }
        }
        //---- Helper methods ---//
        private bool IsPortAvailable(int port)
        {
            // A port counts as taken if any active TCP connection uses it locally or any TCP
            // listener is bound to it, on any address. UDP is not checked. The result holds only
            // at the moment of the call.
            try
            {
                var isAvailable = true;

                var ipProperties = IPGlobalProperties.GetIPGlobalProperties();
                var ipConnections = ipProperties.GetActiveTcpConnections();
                foreach (var c in ipConnections)
                {
                    if (c.LocalEndPoint.Port == port)
                    {
                        isAvailable = false;
                        break;
                    }
                }
                foreach (var l in ipProperties.GetActiveTcpListeners())
                {
                    if (l.Port == port)
                    {
                        isAvailable = false;
                        break;
                    }
                }

                return isAvailable;
            }
            catch (Exception e) { throw; }
        }
        /// <summary>
        /// Moves a service's HTTP.sys TLS binding from oldPort to newPort, reusing the certificate
        /// the running application service presents. It depends on _applicationServiceURL, which
        /// only SetSystemSettings sets; left null, it builds the URL "Test", which
        /// WebRequest.Create rejects. It returns true once the commands have run, or logs and
        /// rethrows.
        /// </summary>
        private bool SwitchServicePort(string service, int oldPort, int newPort)
        {
            try
            {
                var request                     = (HttpWebRequest)WebRequest.Create(_applicationServiceURL + "Test");
                ((HttpWebResponse)request.GetResponse()).Close();
                
                // ServicePoint.Certificate is the server certificate seen in that handshake, so
                // every rebound port gets the application service's certificate.
                var cert                        = new X509Certificate2(request.ServicePoint.Certificate);
                // GetCertHashString gives the certificate thumbprint in hex; the leading spaces
                // let these pieces be appended straight onto the netsh command line.
                var certHash                    = string.Format(" certhash={0}", cert.GetCertHashString());
                // The doubled braces are literal, producing " appid={guid}"; a new GUID is
                // generated for each switch.
                var guid                        = string.Format(" appid={{{0}}}", Guid.NewGuid().ToString());

                // Only the application service gets a URL reservation change; every service gets
                // its sslcert binding moved.
                if (service == "ApplicationServiceURL")
                {
                    ExecuteCmd(string.Format("/c netsh http delete urlacl url=https://+:{0}/Sotera/AppService/", oldPort));
                    ExecuteCmd(string.Format("/c netsh http delete sslcert ipport=0.0.0.0:{0}", oldPort));
                    ExecuteCmd(string.Format("/c netsh http add urlacl url=https://+:{0}/Sotera/AppService/ user=Everyone", newPort));
                    ExecuteCmd(string.Format("/c netsh http add sslcert ipport=0.0.0.0:{0}{1}{2}", newPort, guid, certHash));
                }
                else
                {
                    // Only the certificate binding moves for these services; ExecuteCmd reads no
                    // exit codes, so true is returned whatever netsh reported.
                    ExecuteCmd(string.Format("/c netsh http delete sslcert ipport=0.0.0.0:{0}", oldPort));
                    ExecuteCmd(string.Format("/c netsh http add sslcert ipport=0.0.0.0:{0}{1}{2}", newPort, guid, certHash));
                }

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogger.Instance.LogFATALException("SwitchServicePort", ex, "SwitchServicePort");
                throw;
            }
        }
        /// <summary>
        /// Runs a command line through cmd.exe in a hidden window and blocks until it exits. The
        /// runas verb asks for elevation, which netsh needs to change HTTP.sys settings. The exit
        /// code and output are not read.
        /// </summary>
        private static void ExecuteCmd(string arg)
        {
            Process p;
            p           = new Process();
            p.StartInfo = new ProcessStartInfo();
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.FileName    = "cmd.exe";
            p.StartInfo.Verb        = "runas";
            p.StartInfo.Arguments   = arg;
            p.Start();
            p.WaitForExit();
            // Disposed only after WaitForExit returns; if Start throws, the exception goes to the
            // caller and this line is skipped.
            p.Dispose();
        }
        #endregion        
    }
}
