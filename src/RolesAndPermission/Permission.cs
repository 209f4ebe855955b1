/*
 * Gives each permission-checked operation a string key equal to the simple name of its message or
 * model type, read through Type.Name, so renaming a type also renames its key.
 * RolePermissionMapping builds its per-role lists from these fields, and RolePermissionCheck looks
 * the caller's messageClass up in those lists. A key grants nothing until it is declared here and
 * also added to a role list. The field name is only a handle: several fields read a type whose
 * name differs from the field's, and only the type name reaches the comparison. Type.Name drops
 * the namespace, so same-named types in different namespaces produce the same key.
 */
using com.honeywell.usp.message.operations.communication.prisaren;

namespace com.honeywell.usp.Fog.CommonLibrary.RolesAndPermission
{
    /// <summary>
    /// Holds only static readonly fields, which the type initializer sets before their first read
    /// and which can't be reassigned afterwards. Accessing any of them from RolePermissionMapping's
    /// list initializers runs this initializer first, so the lists never see an unset key.
    /// </summary>
    public class Permission
    {
        //GenericService
        public static readonly string Login = typeof(message.operations.user.Login).Name.ToString();
        /// <summary>
        /// The short message.… prefix resolves by walking outward from this namespace until it
        /// reaches com.honeywell.usp.message. A namespace or type named message declared in Fog or
        /// CommonLibrary would capture this lookup instead.
        /// </summary>
        public static readonly string Logout = typeof(message.operations.user.Logout).Name.ToString();
        public static readonly string ExtendSession = typeof(message.operations.user.ExtendSession).Name.ToString();
        public static readonly string ResetPassword = typeof(message.operations.user.ResetPassword).Name.ToString();
        public static readonly string ChangePassword = typeof(message.operations.user.ChangePassword).Name.ToString();

        /// <summary>
        /// The type comes from the devicemanagement namespace although it sits under GenericService
        /// here. All three role lists grant it.
        /// </summary>
        public static readonly string GetRequestProcessedResult = typeof(message.operations.devicemanagement.GetRequestProcessedResult).Name.ToString();

        //DeviceManagementService
        public static readonly string GetDeviceList = typeof(message.operations.devicemanagement.GetDeviceList).Name.ToString();
        /// <summary>
        /// The key is just "GetInventoryDeviceList"; the database namespace it is read from plays
        /// no part in the comparison.
        /// </summary>
        public static readonly string GetInventoryDeviceList = typeof(message.operations.database.GetInventoryDeviceList).Name.ToString();
        public static readonly string GetDeviceHierarchy = typeof(message.operations.database.GetDeviceHierarchy).Name.ToString();
        /// <summary>
        /// Although this changes device state, all three role lists grant it, Standard User
        /// included.
        /// </summary>
        public static readonly string SetDeviceArchived = typeof(message.operations.database.SetDeviceArchived).Name.ToString();
        public static readonly string GetUserDisplayColumn = typeof(message.operations.database.GetUserDisplayColumn).Name.ToString();
        public static readonly string SetUserDisplayColumn = typeof(message.operations.database.SetUserDisplayColumn).Name.ToString();
        public static readonly string GetAllSerialNumber = typeof(message.operations.database.GetAllSerialNumber).Name.ToString();
        public static readonly string GetAllUserName = typeof(message.operations.user.GetAllUserName).Name.ToString();
        public static readonly string GetAllWorker = typeof(message.operations.user.GetAllWorker).Name.ToString();
        public static readonly string GetLatestFirmware = typeof(message.operations.devicemanagement.GetLatestFirmware).Name.ToString();
        /// <summary>
        /// This key and the configuration keys down to GetDeviceDefaultConfiguration, plus
        /// GetConfigInfo and UpgradeFirmware, are granted to Administrator and Advanced User but
        /// not Standard User. For example, a Standard User sending "SetDeviceConfiguration" is
        /// refused.
        /// </summary>
        public static readonly string GetDeviceConfiguration = typeof(message.operations.devicemanagement.GetDeviceConfiguration).Name.ToString();
        public static readonly string SetDeviceConfiguration = typeof(message.operations.devicemanagement.SetDeviceConfiguration).Name.ToString();
        public static readonly string UploadDeviceConfigurationHistory = typeof(message.operations.database.UploadDeviceConfigurationHistory).Name.ToString();
        public static readonly string SendCommandToDevice = typeof(message.operations.devicemanagement.SendCommandToDevice).Name.ToString();
        public static readonly string GetDeviceConfigurationFromFile = typeof(message.operations.devicemanagement.GetDeviceConfigurationFromFile).Name.ToString();
        public static readonly string SetDeviceConfigurationToFile = typeof(message.operations.devicemanagement.SetDeviceConfigurationToFile).Name.ToString();
        public static readonly string GetDeviceDefaultConfiguration = typeof(message.operations.devicemanagement.GetDeviceDefaultConfiguration).Name.ToString();
        /// <summary>
        /// The type resolves through the prisaren using directive rather than a qualified name, so a
        /// same-named class elsewhere in scope would make this ambiguous.
        /// </summary>
        public static readonly string GetConfigInfo = typeof(GetConfigInfo).Name.ToString();
        public static readonly string UpgradeFirmware = typeof(message.operations.devicemanagement.UpgradeFirmware).Name.ToString();
        /// <summary>
        /// Assignment is granted to all three roles, not only to Administrator.
        /// </summary>
        public static readonly string AssignDeviceToUser = typeof(message.operations.database.AssignDeviceToUser).Name.ToString();
        public static readonly string DownloadData = typeof(message.operations.devicemanagement.DownloadData).Name.ToString();
        public static readonly string DownloadDataFromDirectory = typeof(message.operations.devicemanagement.DownloadDataFromDirectory).Name.ToString();
        /// <summary>
        /// Both this check and IsCurrentDBExceedsLimit appear in all three role lists, next to
        /// DownloadData and DownloadDataFromDirectory.
        /// </summary>
        public static readonly string IsDataDistributionInProgress = typeof(message.operations.database.IsDataDistributionInProgress).Name.ToString();
        public static readonly string IsCurrentDBExceedsLimit = typeof(message.operations.database.IsCurrentDBExceedsLimit).Name.ToString();

        // Model message
        public static readonly string DataMigration = typeof(message.models.device.generic.DataMigration).Name.ToString();

        //Get Device Events
        public static readonly string GetSummaryOfEvents = typeof(message.operations.database.GetSummaryOfEvents).Name.ToString();
        /// <summary>
        /// All four event queries (summary, sessions, session logs, valid filters) are granted to
        /// every role that has a list entry.
        /// </summary>
        public static readonly string GetSessionsOfEvents = typeof(message.operations.database.GetSessionsOfEvents).Name.ToString();
        public static readonly string GetSessionLogs = typeof(message.operations.database.GetSessionLogs).Name.ToString();
        public static readonly string GetValidFiltersOfEvents = typeof(message.operations.database.GetValidFiltersOfEvents).Name.ToString();

        //Restore  Dafault 
        public static readonly string RestoreDefaultConfiguration = typeof(message.operations.devicemanagement.RestoreDefaultConfiguration).Name.ToString();

        //Add 9680 Template  
        public static readonly string GetUserDefinedDeviceTemplateList = typeof(message.operations.database.GetUserDefinedDeviceTemplateList).Name.ToString();
        /// <summary>
        /// The six user-defined template keys are granted to Administrator and Advanced User only.
        /// </summary>
        public static readonly string GetUserDefinedDeviceTemplate = typeof(message.operations.database.GetUserDefinedDeviceTemplate).Name.ToString();
        public static readonly string AddUserDefinedDeviceTemplate = typeof(message.operations.database.AddUserDefinedDeviceTemplate).Name.ToString();
        public static readonly string UpdateUserDefinedDeviceTemplate = typeof(message.operations.database.UpdateUserDefinedDeviceTemplate).Name.ToString();
        public static readonly string DeleteUserDefinedDeviceTemplate = typeof(message.operations.database.DeleteUserDefinedDeviceTemplate).Name.ToString();
        public static readonly string IsUserDefinedDeviceTemplateExisted = typeof(message.operations.database.IsUserDefinedDeviceTemplateExisted).Name.ToString();

        // Register device
        public static readonly string GetNonregisteredDevices = typeof(message.operations.database.GetNonregisteredDevices).Name.ToString();
        /// <summary>
        /// This key and GetNonregisteredDevices are granted to Administrator and Advanced User
        /// only.
        /// </summary>
        public static readonly string RegisterDevices = typeof(message.operations.database.RegisterDevices).Name.ToString();

        //UserManagementService
        public static readonly string AddUser = typeof(message.operations.user.AddUser).Name.ToString();
        /// <summary>
        /// The account changes AddUser, UpdateUser, DeleteUser, ActivateUser and UnlockUser appear
        /// only in the Administrator list.
        /// </summary>
        public static readonly string UpdateUser = typeof(message.operations.user.UpdateUser).Name.ToString();
        public static readonly string DeleteUser = typeof(message.operations.user.DeleteUser).Name.ToString();
        public static readonly string ActivateUser = typeof(message.operations.user.ActivateUser).Name.ToString();
        public static readonly string UnlockUser = typeof(message.operations.user.UnlockUser).Name.ToString();

        /// <summary>
        /// GetUser is granted to all three roles, while GetUserList and IsUserExisted are
        /// Administrator only.
        /// </summary>
        public static readonly string GetUser = typeof(message.operations.user.GetUser).Name.ToString();
        public static readonly string GetUserList = typeof(message.operations.user.GetUserList).Name.ToString();
        public static readonly string IsUserExisted = typeof(message.operations.user.IsUserExisted).Name.ToString();

        public static readonly string GetSecurityQuestions = typeof(message.operations.user.GetSecurityQuestions).Name.ToString();
        /// <summary>
        /// Setting one's own security questions, together with the other three security-question
        /// keys, is granted to all three roles.
        /// </summary>
        public static readonly string SetUserSecurityQuestions = typeof(message.operations.user.SetUserSecurityQuestions).Name.ToString();
        public static readonly string GetUserSecurityQuestions = typeof(message.operations.user.GetUserSecurityQuestions).Name.ToString();
        public static readonly string CheckUserSecurityQuestions = typeof(message.operations.user.CheckUserSecurityQuestions).Name.ToString();

        /// <summary>
        /// CreateRole, AddUserToRole, AddUserToRoles and RemoveUserFromRoles are Administrator
        /// only. GetRolesForUser and GetAllRoles are granted to all three roles.
        /// </summary>
        public static readonly string CreateRole = typeof(message.operations.user.CreateRole).Name.ToString();
        public static readonly string AddUserToRole = typeof(message.operations.user.AddUserToRole).Name.ToString();
        public static readonly string AddUserToRoles = typeof(message.operations.user.AddUserToRoles).Name.ToString();
        public static readonly string RemoveUserFromRoles = typeof(message.operations.user.RemoveUserFromRoles).Name.ToString();
        public static readonly string GetRolesForUser = typeof(message.operations.user.GetRolesForUser).Name.ToString();
        public static readonly string GetAllRoles = typeof(message.operations.user.GetAllRoles).Name.ToString();

        /// <summary>
        /// Both user-group keys are Administrator only.
        /// </summary>
        public static readonly string DeleteUserGroup = typeof(message.operations.user.DeleteUserGroup).Name.ToString();
        public static readonly string UpdateUserGroup = typeof(message.operations.user.UpdateUserGroup).Name.ToString();

        /// <summary>
        /// Granted to all three roles.
        /// </summary>
        public static readonly string UpdateBasicUserProfile = typeof(message.operations.user.UpdateBasicUserProfile).Name.ToString();

        //RegistrationService
        public static readonly string RegisterSoftware = typeof(message.operations.database.RegisterSoftware).Name.ToString();
        /// <summary>
        /// Both software registration keys are granted to Administrator and Advanced User only.
        /// </summary>
        public static readonly string GetSoftwareRegistration = typeof(message.operations.database.GetSoftwareRegistration).Name.ToString();

        //SystemSettingsService
        public static readonly string GetSystemSettings = typeof(message.operations.systemsettings.GetSystemSettings).Name.ToString();
        /// <summary>
        /// SetSystemSettings is Administrator only. GetSystemSettings and GetLocalSystemSetting are
        /// granted to all three roles.
        /// </summary>
        public static readonly string SetSystemSettings = typeof(message.operations.systemsettings.SetSystemSettings).Name.ToString();
        public static readonly string GetLocalSystemSetting = typeof(message.operations.systemsettings.GetLocalSystemSetting).Name.ToString();

        public static readonly string GetEmailSettings = typeof(message.operations.systemsettings.GetEmailSettings).Name.ToString();
        /// <summary>
        /// The key is "EmailSettingsRequest", not the field name, so a caller must present that
        /// type name. Only the Administrator list holds it.
        /// </summary>
        public static readonly string SetEmailSettings = typeof(message.operations.systemsettings.EmailSettingsRequest).Name.ToString();

        /// <summary>
        /// The key is "TestEmailSettingsRequest". Like the setter, it is Administrator only,
        /// whereas GetEmailSettings is granted to all three roles.
        /// </summary>
        public static readonly string TestEmailSettings = typeof(message.operations.systemsettings.TestEmailSettingsRequest).Name.ToString();

        //DatabaseService
        public static readonly string GetDatabaseUsedStatus = typeof(message.operations.database.GetDatabaseUsedStatus).Name.ToString();
        /// <summary>
        /// GetDeviceDatalog, GetDeviceEvents, GetDeviceRealtimeInfo and GetDeviceTestResult are
        /// Administrator only. GetDatabaseUsedStatus is also granted to Advanced User.
        /// </summary>
        public static readonly string GetDeviceDatalog = typeof(message.operations.database.GetDeviceDatalog).Name.ToString();
        public static readonly string GetDeviceEvents = typeof(message.operations.database.GetDeviceEvents).Name.ToString();
        public static readonly string GetDeviceRealtimeInfo = typeof(message.operations.devicemanagement.GetDeviceRealtimeInfo).Name.ToString();        
        public static readonly string GetDeviceTestResult = typeof(message.operations.database.GetDeviceTestResult).Name.ToString();
        /// <summary>
        /// This key comes from the devicemanagement namespace despite its DatabaseService grouping,
        /// and all three role lists include it.
        /// </summary>
        public static readonly string GetRequestList = typeof(message.operations.devicemanagement.GetRequestList).Name.ToString();

        /// <summary>
        /// Resolved through the prisaren using directive; only the administrator list contains it.
        /// </summary>
        public static readonly string StartRealtimeModule = typeof(StartRealtimeModule).Name.ToString();
        /// <summary>
        /// Like StartRealtimeModule, this type resolves through the prisaren using directive and is
        /// granted to Administrator only.
        /// </summary>
        public static readonly string StopRealtimeModule = typeof(StopRealtimeModule).Name.ToString();

        /// <summary>
        /// The key is the name of a model type, IdoxPasscodeDetails, rather than an operation. It
        /// is granted to Administrator and Advanced User.
        /// </summary>
        public static readonly string SaveIdoxPasscode = typeof(message.models.device.generic.IdoxPasscodeDetails).Name;

        //Migration Service
        public static readonly string SetIqMigrationConfig = typeof(message.operations.systemsettings.IqMigrationConfig).Name;
        /// <summary>
        /// These fields omit ToString. Name already returns a string and ToString on it returns the
        /// same text, so the keys match the others in form. Administrator and Advanced User hold
        /// all four migration keys.
        /// </summary>
        public static readonly string GetIqMigrationConfig = typeof(message.operations.systemsettings.GetIqMigrationConfig).Name;
        public static readonly string StartIqMigrationByTime = typeof(message.operations.systemsettings.StartIqMigrationByTime).Name;
        /// <summary>
        /// The key is "UpdateMigrationData". Unlike the other migration keys, it is granted to
        /// Standard User as well.
        /// </summary>
        public static readonly string GetUpdateMigrationData = typeof(message.operations.database.UpdateMigrationData).Name.ToString();

        //DownloadDataReport
        public static readonly string GetReportDisplaySetting = typeof(message.operations.database.GetReportDisplaySetting).Name.ToString();
        /// <summary>
        /// This reads the same type as the CreateReportDisplaySetting field, so both fields hold
        /// the identical string. Every role list carries both, so removing one from a list would
        /// leave the operation granted through the other.
        /// </summary>
        public static readonly string SaveReportDisplaySetting = typeof(message.operations.database.CreateReportDisplaySetting).Name.ToString();
        public static readonly string RemoveReportDisplaySetting = typeof(message.operations.database.RemoveReportDisplaySetting).Name.ToString();

        //ScheduleDownloadData
        public static readonly string ScheduleDownloadData = typeof(message.operations.database.ScheduleDownloadData).Name.ToString();
        /// <summary>
        /// All three scheduled-download keys, and GetDownloadDataReport (key
        /// "DownloadDataReportRequest"), are Administrator only.
        /// </summary>
        public static readonly string StopScheduleDownload = typeof(message.operations.database.StopScheduleDownload).Name.ToString();
        public static readonly string GetScheduleDownloadData = typeof(message.operations.database.GetScheduleDownloadData).Name.ToString();

        // DownloadDataReport Simplification FCT-51
        public static readonly string GetDownloadDataReport = typeof(message.operations.database.DownloadDataReportRequest).Name.ToString();

        // Custom Reports Phase 2
        public static readonly string GetCustomReportTemplatList = typeof(com.honeywell.usp.message.operations.database.GetCustomReportTemplatList).Name;
        /// <summary>
        /// The fully qualified type names still yield only the simple name as the key. Every
        /// custom-report key, GenerateCsvReport included, is granted to all three roles.
        /// </summary>
        public static readonly string GetAllAvailableFields = typeof(com.honeywell.usp.message.operations.database.GetAllAvailableFields).Name;
        public static readonly string GenerateCustomReport = typeof(com.honeywell.usp.message.operations.database.GenerateCustomReport).Name;
        public static readonly string CreateReportDisplaySetting = typeof(com.honeywell.usp.message.operations.database.CreateReportDisplaySetting).Name;
        public static readonly string UpdateReportDisplaySetting = typeof(com.honeywell.usp.message.operations.database.UpdateReportDisplaySetting).Name;
        public static readonly string GetCustomReportTemplateByType = typeof(com.honeywell.usp.message.operations.database.GetCustomReportTemplateByType).Name;
        /// <summary>
        /// The key is "GetCustomReportTemplateByNameReportType", which is longer than the field
        /// name.
        /// </summary>
        public static readonly string GetCustomReportTemplateByNameType = typeof(com.honeywell.usp.message.operations.database.GetCustomReportTemplateByNameReportType).Name;
        public static readonly string GenerateCsvReport = typeof(com.honeywell.usp.message.operations.database.GenerateCsvReport).Name;

        // Batch Implementaion
        public static readonly string BatchDataDownload = typeof(com.honeywell.usp.message.operations.devicemanagement.BatchDownloadData).Name;
        /// <summary>
        /// BatchDataDownload (key "BatchDownloadData"), GetDeviceStatus and
        /// DeviceBatchOperationRequest are granted to all three roles.
        /// </summary>
        public static readonly string GetDeviceStatus = typeof(com.honeywell.usp.message.operations.database.GetDeviceStatus).Name;
        public static readonly string DeviceBatchOperationRequest = typeof(com.honeywell.usp.message.operations.database.DeviceBatchOperationRequest).Name;
        /// <summary>
        /// Both deviceupload keys, UploadDeviceDataRequest and ExportDeviceLogRequest, are granted
        /// to all three roles.
        /// </summary>
        public static readonly string UploadDeviceDataRequest = typeof(com.honeywell.usp.message.operations.deviceupload.UploadDeviceDataRequest).Name;
        public static readonly string ExportDeviceLogRequest = typeof(com.honeywell.usp.message.operations.deviceupload.ExportDeviceLogRequest).Name;

        //Dock Configuration
        public static readonly string CopyDockConfigurationToFile = typeof(com.honeywell.usp.message.operations.database.CopyDockConfigurationToFile).Name;

        // Certificate
        public static readonly string SaveCertificateTemplate = typeof(com.honeywell.usp.message.operations.database.SaveCertificateTemplate).Name;
        /// <summary>
        /// All five certificate keys, deletion included, are granted to all three roles.
        /// </summary>
        public static readonly string GetCertificateTemplateRequest = typeof(com.honeywell.usp.message.operations.database.GetCertificateTemplateRequest).Name;
        public static readonly string DeleteCertificateTemplateRequest = typeof(com.honeywell.usp.message.operations.database.DeleteCertificateTemplateRequest).Name;
        public static readonly string GetTestCertificateTemplateListByType = typeof(com.honeywell.usp.message.operations.database.GetTestCertificateTemplateListByType).Name;
        /// <summary>
        /// This uses the short message.… prefix, unlike its neighbours, but it resolves to the same
        /// com.honeywell.usp namespace.
        /// </summary>
        public static readonly string InvokeGenerateCertificateRequest = typeof(message.operations.database.InvokeGenerateCertificateRequest).Name;
        // Pass Certificate
        public static readonly string ExportBumpCalRequest = typeof(com.honeywell.usp.message.operations.deviceupload.ExportBumpCalRequest).Name;

    }
}
