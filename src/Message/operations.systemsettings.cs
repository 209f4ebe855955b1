/*
 * Messages for system settings operations: an IQ migration configuration and its read-back
 * response, a start request that wraps the configuration, a response shape for the machine's
 * locale formats, and a set of empty request types. The migration configuration and response share
 * every field except DatabasePassword, which only IqMigrationConfig has. None of these types
 * checks or converts the values it holds.
 */
using System.Collections.Generic;

namespace com.honeywell.usp.message.operations.systemsettings
{
    /// <summary>
    /// Every field is a plain settable value that stays null, false or 0 until assigned.
    /// </summary>
    public class IqMigrationConfig
    {
        public string SyncType { get; set; }

        public bool MigrationEnabled { get; set; }

        public string DatabaseServer { get; set; }

        /// <summary>
        /// Only this class holds the password; GetIqMigrationConfigResponse has no field for it.
        /// </summary>
        public string DatabasePassword { get; set; }

        public string DatabaseUser { get; set; }

        public int SyncInterval { get; set; }

        public string DatabaseName { get; set; }

        public string SyncFrom { get; set; }

        public string SyncTo { get; set; }

        public int ErrorCode { get; set; }
    }

    public class GetIqMigrationConfigResponse
    {
        public string SyncType { get; set; }

        public bool MigrationEnabled { get; set; }

        public string DatabaseServer { get; set; }

        public string DatabaseUser { get; set; }

        public int SyncInterval { get; set; }

        public string DatabaseName { get; set; }

        public string SyncFrom { get; set; }

        public string SyncTo { get; set; }

        public int ErrorCode { get; set; }
    }

    public class StartIqMigrationByTime
    {
        /// <summary>
        /// Null until assigned; the wrapper adds no fields of its own.
        /// </summary>
        public IqMigrationConfig IqMigrationConfig { get; set; }
    }

    /// <summary>
    /// The outer class declares no properties of its own; it only scopes the nested
    /// LocalSystemSetting type.
    /// </summary>
    public class GetLocalSystemSettingResponse
    {
        /// <summary>
        /// The date, time and number formats of the machine's current culture.
        /// </summary>
        public class LocalSystemSetting
        {
            /// <summary>
            /// The property names match those of .NET's DateTimeFormatInfo, NumberFormatInfo and
            /// RegionInfo.IsMetric, and the properties that are enum-typed there are held here as
            /// int.
            /// </summary>
            public string ShortDatePattern { get; set; }
            public string ShortTimePattern { get; set; }
            public string LongDatePattern { get; set; }
            public string LongTimePattern { get; set; }
            public string AMDesignator { get; set; }
            public string PMDesignator { get; set; }
            public string TimeSeparator { get; set; }
            /// <summary>
            /// Stored as an int, as is CalendarWeekRule; in the DayOfWeek numbering, 0 is Sunday
            /// and 1 is Monday.
            /// </summary>
            public int FirstDayOfWeek { get; set; }
            public string DateSeparator { get; set; }
            /// <summary>
            /// Under the usual meaning of this name, a value of 2049 makes the two-digit year 49
            /// read as 2049 and 50 read as 1950.
            /// </summary>
            public int TwoDigitYearMax { get; set; }
            public int CalendarWeekRule { get; set; }
            public string FullDateTimePattern { get; set; }
            public string MonthDayPattern { get; set; }
            public string NativeCalendarName { get; set; }
            public string RFC1123Pattern { get; set; }
            public string SortableDateTimePattern { get; set; }
            public string UniversalSortableDateTimePattern { get; set; }
            public string YearMonthPattern { get; set; }
            /// <summary>
            /// Each list starts empty rather than null, so a new instance can be enumerated without
            /// a null check.
            /// </summary>
            public List<string> AbbreviatedDayNames { get; set; } = new List<string>();
            public List<string> AbbreviatedMonthGenitiveNames { get; set; } = new List<string>();
            public List<string> AbbreviatedMonthNames { get; set; } = new List<string>();
            public List<string> DayNames { get; set; } = new List<string>();
            public List<string> MonthGenitiveNames { get; set; } = new List<string>();
            public List<string> MonthNames { get; set; } = new List<string>();
            public List<string> ShortestDayNames { get; set; } = new List<string>();
            public string CurrencySymbol { get; set; }
            public int CurrencyPositivePattern { get; set; }
            public int CurrencyNegativePattern { get; set; }
            public string CurrencyDecimalSeparator { get; set; }
            public int CurrencyDecimalDigits { get; set; }
            public string CurrencyGroupSeparator { get; set; }
            /// <summary>
            /// Group sizes as in NumberFormatInfo: the list [3] groups 1234567 as 1,234,567, and
            /// [3, 2] groups it as 12,34,567.
            /// </summary>
            public List<int> CurrencyGroupSizes { get; set; } = new List<int>();
            public string NumberDecimalSeparator { get; set; }
            public int NumberDecimalDigits { get; set; }
            public string NumberGroupSeparator { get; set; }
            public string NegativeSign { get; set; }
            public int NumberNegativePattern { get; set; }
            public string NegativeInfinitySymbol { get; set; }
            public string NaNSymbol { get; set; }
            public int DigitSubstitution { get; set; }
            public string PositiveSign { get; set; }
            public string PositiveInfinitySymbol { get; set; }
            public int PercentDecimalDigits { get; set; }
            public string PercentDecimalSeparator { get; set; }
            public string PercentGroupSeparator { get; set; }
            public int PercentNegativePattern { get; set; }
            public int PercentPositivePattern { get; set; }
            public string PercentSymbol { get; set; }
            public string PerMilleSymbol { get; set; }
            public List<int> NumberGroupSizes { get; set; } = new List<int>();
            public List<string> NativeDigits { get; set; } = new List<string>();
            public List<int> PercentGroupSizes { get; set; } = new List<int>();
            public bool IsMetric { get; set; }
        }
    }

    // Request messages that only Permission names; their class names are the permission strings.
    public class EmailSettingsRequest
    {
    }

    public class GetEmailSettings
    {
    }

    public class GetIqMigrationConfig
    {
    }

    public class GetLocalSystemSetting
    {
    }

    public class GetSystemSettings
    {
    }

    /// <summary>
    /// GetSystemSettings and SetSystemSettings are empty here; the settings tree itself is
    /// SystemSettings in the models namespace.
    /// </summary>
    public class SetSystemSettings
    {
    }

    public class TestEmailSettingsRequest
    {
    }
}
