/*
 * Declares the operations for reading and writing system and email settings, checking ports, and
 * reading, writing or starting by time the IQ migration configuration; the email setter reports a
 * bool, while SetSystemSettings returns nothing.
 */
using System.Collections.Generic;
using com.honeywell.usp.message.models.systemsettings;
using com.honeywell.usp.message.models.common;
using com.honeywell.usp.message.operations.systemsettings;

namespace com.honeywell.usp.Fog.CommonLibrary
{
    /// <summary>
    /// Interface for FogSystemSettings
    /// </summary>
    public interface IFogSystemSettings
    {
        SystemSettings GetSystemSettings();
        void SetSystemSettings(SystemSettings systemSettings);

        EmailSettings GetEmailSettings();
        bool SetEmailSettings(EmailSettings emailSettings);

        /// <summary>
        /// invalidPorts is passed by ref, so the caller needs an initialized list variable, which
        /// the method may add to or replace.
        /// </summary>
        bool IsPortsAvailable(SystemSettings systemSettings, ref List<string> invalidPorts);

        GetIqMigrationConfigResponse GetIqMigrationConfig();

        IqMigrationConfig IqMigrationConfig();

        GetIqMigrationConfigResponse SetIqMigrationConfig(IqMigrationConfig iqMigrationConfig);

        IqMigrationConfig StartIqMigrationByTime(StartIqMigrationByTime startIqMigrationByTime);
    }
}
