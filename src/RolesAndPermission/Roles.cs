/*
 * Defines the four role names and one permission list per role; RolePermissionCheck picks a list
 * by comparing the caller's role with these names, then tests membership. The lists nest: every
 * Standard User key is also in the Advanced User list, and every Advanced User key is also in the
 * Administrator list. Adding a key only to a lower list would break that nesting. The Worker list
 * is empty and the check has no Worker branch, so Worker is refused every message class. All names
 * and lists are mutable statics shared by every request.
 */
using System.Collections.Generic;

namespace com.honeywell.usp.Fog.CommonLibrary.RolesAndPermission
{
    /// <summary>
    /// Groups one role's name, id and allowed keys. RolePermissionCheck reads only permissions, and
    /// it chooses which instance to use through its if-branches, not through role or roleId.
    /// </summary>
    public class RolePermission
    {
        /// <summary>
        /// Each instance sets this from a Roles field. RolePermissionCheck never reads it, so
        /// changing it has no effect on which list a user is checked against.
        /// </summary>
        public string role { get; set; }

        /// <summary>
        /// The shown instances number 1 Administrator, 2 Advanced User, 3 Standard User and 4
        /// Worker. The permission check does not read this value.
        /// </summary>
        public int roleId { get; set; }

        /// <summary>
        /// Holds Permission keys, tested with List.Contains as a linear scan with exact ordinal
        /// matching. Duplicates are harmless to Contains: CheckUserSecurityQuestions appears twice
        /// in each of the three filled lists, and the SaveReportDisplaySetting and
        /// CreateReportDisplaySetting entries are the same string. List.Remove deletes only the
        /// first copy, so a duplicated key stays granted after one removal. The list lives on a
        /// shared static instance, so adding or removing entries at run time changes later checks
        /// for every user of that role.
        /// </summary>
        public List<string> permissions { get; set; }

    }

    /// <summary>
    /// These are plain public static fields, neither const nor readonly. RolePermissionCheck reads
    /// them on every call, but the RolePermission instances copied them when initialized.
    /// Reassigning one would therefore change which users match a branch, but not the role property
    /// of the instance.
    /// </summary>
    public class Roles
    {
        /// <summary>
        /// Matched first in RolePermissionCheck and selects rolePermissionAdministrator, the widest
        /// list. Beyond Advanced User, it adds user account, role and group management,
        /// SetSystemSettings, SetEmailSettings and TestEmailSettings, and the datalog, device
        /// events, realtime info and test result reads. It also adds realtime module start and
        /// stop, the scheduled-download keys and GetDownloadDataReport. For example, "AddUser"
        /// returns true only for this role.
        /// </summary>
        public static string Administrator = "Administrator";
        /// <summary>
        /// The name contains a space, and it is compared with the role read from the request, so
        /// the spelling must agree with what that source produces. It selects
        /// rolePermissionAdvancedUser. Beyond Standard User, that list adds device configuration
        /// read, write and file transfer, GetConfigInfo, UpgradeFirmware and
        /// RestoreDefaultConfiguration. It also adds the six template keys, software and device
        /// registration, SaveIdoxPasscode, DataMigration, GetDatabaseUsedStatus, and the IQ
        /// migration get, set and start keys. For example, "UpgradeFirmware" passes here but not
        /// for Standard User.
        /// </summary>
        public static string AdvancedUser = "Advanced User";
        /// <summary>
        /// Selects rolePermissionStandardUser. Its list covers sign-in and session, device listing,
        /// archiving and assignment, data download, own profile and security questions, and event
        /// queries. It also covers settings and email reads, UpdateMigrationData, report display
        /// settings, custom and CSV reports, batch and device status, upload and log export, dock
        /// configuration and certificate keys. It has no device-configuration, firmware, template
        /// or registration key.
        /// </summary>
        public static string StandardUser = "Standard User";
        /// <summary>
        /// No branch in RolePermissionCheck compares against this name, and rolePermissionWorker's
        /// list is empty. A Worker is therefore refused every messageClass, including Login.
        /// Granting Worker anything needs both list entries and a new branch in the check.
        /// </summary>
        public static string Worker = "Worker";
    }


    public partial class RolePermissionMapping
    {

        //Administrator
        public static RolePermission rolePermissionAdministrator = new RolePermission
        {
            role = Roles.Administrator,
            roleId = 1,
            permissions = new List<string>()
            {

                //GenericService
                Permission.Login,
                Permission.Logout,
                Permission.ResetPassword,
                Permission.CheckUserSecurityQuestions,
                Permission.ChangePassword,
                Permission.ExtendSession,
                Permission.GetRequestProcessedResult,

                //DeviceManagementService
                Permission.GetDeviceList,
                Permission.GetInventoryDeviceList,
                Permission.GetDeviceHierarchy,
                Permission.SetDeviceArchived,
                Permission.GetUserDisplayColumn,
                Permission.SetUserDisplayColumn,
                Permission.AssignDeviceToUser,
                Permission.GetAllSerialNumber,
                Permission.GetAllUserName,
                Permission.GetAllWorker,
                Permission.GetLatestFirmware,

                Permission.GetRequestList,
                Permission.GetDeviceConfiguration,
                Permission.SetDeviceConfiguration,
                Permission.UploadDeviceConfigurationHistory,
                Permission.SendCommandToDevice,
                Permission.GetDeviceConfigurationFromFile,
                Permission.SetDeviceConfigurationToFile,
                Permission.GetDeviceDefaultConfiguration,
                Permission.GetConfigInfo,
                Permission.UpgradeFirmware,
                Permission.DownloadData,
                Permission.IsDataDistributionInProgress,
                Permission.IsCurrentDBExceedsLimit,
                Permission.DownloadDataFromDirectory,

                // Model message
                Permission.DataMigration,

                Permission.GetSummaryOfEvents,
                Permission.GetSessionsOfEvents,
                Permission.GetSessionLogs,
                Permission.GetValidFiltersOfEvents,

                Permission.RestoreDefaultConfiguration,
                Permission.GetUserDefinedDeviceTemplateList,
                Permission.GetUserDefinedDeviceTemplate,
                Permission.AddUserDefinedDeviceTemplate,
                Permission.UpdateUserDefinedDeviceTemplate,
                Permission.DeleteUserDefinedDeviceTemplate,
                Permission.IsUserDefinedDeviceTemplateExisted,

                Permission.GetNonregisteredDevices,
                Permission.RegisterDevices,

                //UserManagementService
                Permission.IsUserExisted,                
                Permission.AddUser,
                Permission.UpdateUser,
                Permission.DeleteUser,
                Permission.ActivateUser,
                Permission.UnlockUser,

                Permission.GetUser,
                Permission.GetUserList,

                Permission.GetSecurityQuestions,
                Permission.GetUserSecurityQuestions,
                Permission.CheckUserSecurityQuestions,
                Permission.SetUserSecurityQuestions,

                Permission.CreateRole,
                Permission.AddUserToRole,
                Permission.AddUserToRoles,
                Permission.RemoveUserFromRoles,
                Permission.GetRolesForUser,
                Permission.GetAllRoles,

                Permission.DeleteUserGroup,
                Permission.UpdateUserGroup,

                Permission.UpdateBasicUserProfile,

                //RegistrationService
                Permission.RegisterSoftware,
                Permission.GetSoftwareRegistration,

                //SystemSettingService
                Permission.GetSystemSettings,
                Permission.SetSystemSettings,
                Permission.GetLocalSystemSetting,

                // get and set email settings
                Permission.GetEmailSettings,
                Permission.SetEmailSettings,
                Permission.TestEmailSettings,

                //DatabaseService
                Permission.GetDatabaseUsedStatus,
                Permission.GetDeviceDatalog,
                Permission.GetDeviceEvents,

                Permission.GetDeviceRealtimeInfo,
                Permission.GetDeviceTestResult,

                Permission.StartRealtimeModule,
                Permission.StopRealtimeModule,

                Permission.SaveIdoxPasscode,

                //Migration
                Permission.GetIqMigrationConfig,
                Permission.SetIqMigrationConfig,
                Permission.StartIqMigrationByTime,
                Permission.GetUpdateMigrationData,

                //Download Data 
                Permission.GetReportDisplaySetting,
                Permission.SaveReportDisplaySetting,
                Permission.ScheduleDownloadData,
                Permission.StopScheduleDownload,
                Permission.GetScheduleDownloadData,
                Permission.GetDownloadDataReport,
                Permission.RemoveReportDisplaySetting,

                // Custom Reports
                Permission.GetCustomReportTemplatList,
                Permission.GetAllAvailableFields,
                Permission.GenerateCustomReport,
                Permission.CreateReportDisplaySetting,
                Permission.UpdateReportDisplaySetting,
                Permission.GetCustomReportTemplateByType,
                Permission.GetCustomReportTemplateByNameType,

                Permission.GenerateCsvReport,

                //Batch Implementation
                Permission.BatchDataDownload,

                // Device Status Page 
                Permission.GetDeviceStatus,
                Permission.DeviceBatchOperationRequest,

                //Prepare File Upload
                Permission.UploadDeviceDataRequest,
                Permission.ExportDeviceLogRequest,

                // Dock Configuration Page
                Permission.CopyDockConfigurationToFile,

                // Certificate
                Permission.SaveCertificateTemplate,
                Permission.GetCertificateTemplateRequest,
                Permission.DeleteCertificateTemplateRequest,
                Permission.GetTestCertificateTemplateListByType,
                Permission.InvokeGenerateCertificateRequest,

                // Pass Certificate
                Permission.ExportBumpCalRequest,
            }
        };

        //Advanced User
        public static RolePermission rolePermissionAdvancedUser = new RolePermission
        {
            role = Roles.AdvancedUser,
            roleId = 2,
            permissions = new List<string>()
            {
                //GenericService
                Permission.Login,
                Permission.Logout,
                Permission.ResetPassword,
                Permission.CheckUserSecurityQuestions,
                Permission.ChangePassword,
                Permission.ExtendSession,
                Permission.GetRequestProcessedResult,

                //DeviceManagementService
                Permission.GetDeviceList,
                Permission.GetInventoryDeviceList,
                Permission.GetDeviceHierarchy,
                Permission.SetDeviceArchived,
                Permission.GetUserDisplayColumn,
                Permission.SetUserDisplayColumn,
                Permission.AssignDeviceToUser,
                Permission.GetAllSerialNumber,
                Permission.GetAllUserName,
                Permission.GetAllWorker,
                Permission.GetLatestFirmware,

                Permission.GetRequestList,
                Permission.GetDeviceConfiguration,
                Permission.SetDeviceConfiguration,
                Permission.UploadDeviceConfigurationHistory,
                Permission.SendCommandToDevice,
                Permission.GetDeviceConfigurationFromFile,
                Permission.SetDeviceConfigurationToFile,
                Permission.GetDeviceDefaultConfiguration,
                Permission.GetConfigInfo,
                Permission.UpgradeFirmware,
                Permission.GetDatabaseUsedStatus,
                Permission.DownloadData,
                Permission.IsDataDistributionInProgress,
                Permission.IsCurrentDBExceedsLimit,
                Permission.DownloadDataFromDirectory,

                // Model message
                Permission.DataMigration,

                //UserManagementService
                Permission.GetRolesForUser,
                Permission.GetAllRoles,

                Permission.UpdateBasicUserProfile,
                Permission.GetUser,
                Permission.GetSecurityQuestions,
                Permission.GetUserSecurityQuestions,
                Permission.CheckUserSecurityQuestions,
                Permission.SetUserSecurityQuestions,

                Permission.GetSummaryOfEvents,
                Permission.GetSessionsOfEvents,
                Permission.GetSessionLogs,
                Permission.GetValidFiltersOfEvents,

                Permission.RestoreDefaultConfiguration,
                Permission.GetUserDefinedDeviceTemplateList,
                Permission.GetUserDefinedDeviceTemplate,
                Permission.AddUserDefinedDeviceTemplate,
                Permission.UpdateUserDefinedDeviceTemplate,
                Permission.DeleteUserDefinedDeviceTemplate,
                Permission.IsUserDefinedDeviceTemplateExisted,

                //RegistrationService
                Permission.RegisterSoftware,
                Permission.GetSoftwareRegistration,

                //SystemSettingService
                Permission.GetSystemSettings,
                Permission.GetLocalSystemSetting,
                Permission.SaveIdoxPasscode,

                // get and set email settings
                Permission.GetEmailSettings,

                //Migration
                Permission.GetIqMigrationConfig,
                Permission.SetIqMigrationConfig,
                Permission.StartIqMigrationByTime,
                Permission.GetUpdateMigrationData,

                // Download Data Report
                Permission.GetReportDisplaySetting,
                Permission.SaveReportDisplaySetting,
                Permission.RemoveReportDisplaySetting,

                // FCT - 8 provision to get satellite devices FCT-51
                Permission.GetNonregisteredDevices,
                Permission.RegisterDevices,

                // Custom Reports
                Permission.GetCustomReportTemplatList,
                Permission.GetAllAvailableFields,
                Permission.GenerateCustomReport,
                Permission.CreateReportDisplaySetting,
                Permission.UpdateReportDisplaySetting,
                Permission.GetCustomReportTemplateByType,
                Permission.GetCustomReportTemplateByNameType,

                Permission.GenerateCsvReport,

                //Batch Implementation
                Permission.BatchDataDownload,

                // Device Status Page 
                Permission.GetDeviceStatus,
                Permission.DeviceBatchOperationRequest,

                //Prepare File Upload
                Permission.UploadDeviceDataRequest,
                Permission.ExportDeviceLogRequest,

                // Dock Configuration Page
                Permission.CopyDockConfigurationToFile,

                // Certificate
                Permission.SaveCertificateTemplate,
                Permission.GetCertificateTemplateRequest,
                Permission.DeleteCertificateTemplateRequest,
                Permission.GetTestCertificateTemplateListByType,
                Permission.InvokeGenerateCertificateRequest,

                // Pass Certificate
                Permission.ExportBumpCalRequest,
            }
        };

        //Standard User
        public static RolePermission rolePermissionStandardUser = new RolePermission
        {
            role = Roles.StandardUser,
            roleId = 3,
            permissions = new List<string>()
            {
                //GenericService
                Permission.Login,
                Permission.Logout,
                Permission.ResetPassword,
                Permission.CheckUserSecurityQuestions,
                Permission.ChangePassword,
                Permission.ExtendSession,
                Permission.GetRequestProcessedResult,

                //DeviceManagementService

                Permission.GetDeviceList,
                Permission.GetInventoryDeviceList,
                Permission.GetDeviceHierarchy,
                Permission.SetDeviceArchived,
                Permission.GetUserDisplayColumn,
                Permission.SetUserDisplayColumn,
                Permission.AssignDeviceToUser,
                Permission.GetAllSerialNumber,
                Permission.GetAllUserName,
                Permission.GetAllWorker,
                Permission.GetLatestFirmware,

                Permission.GetRequestList,
                Permission.DownloadData,
                Permission.IsDataDistributionInProgress,
                Permission.IsCurrentDBExceedsLimit,
                Permission.DownloadDataFromDirectory,

                //UserManagementService
                Permission.GetRolesForUser,
                Permission.GetAllRoles,

                Permission.UpdateBasicUserProfile,
                Permission.GetUser,
                Permission.GetSecurityQuestions,
                Permission.GetUserSecurityQuestions,
                Permission.CheckUserSecurityQuestions,
                Permission.SetUserSecurityQuestions,

                Permission.GetSummaryOfEvents,
                Permission.GetSessionsOfEvents,
                Permission.GetSessionLogs,
                Permission.GetValidFiltersOfEvents,

                //SystemSettingService
                Permission.GetSystemSettings,
                Permission.GetLocalSystemSetting,
                Permission.GetUpdateMigrationData,

                Permission.GetEmailSettings,

                // Download Data Report
                Permission.GetReportDisplaySetting,
                Permission.SaveReportDisplaySetting,
                Permission.RemoveReportDisplaySetting,

                // Custom Reports
                Permission.GetCustomReportTemplatList,
                Permission.GetAllAvailableFields,
                Permission.GenerateCustomReport,
                Permission.CreateReportDisplaySetting,
                Permission.UpdateReportDisplaySetting,
                Permission.GetCustomReportTemplateByType,
                Permission.GetCustomReportTemplateByNameType,
                Permission.GenerateCsvReport,

                //Batch Implementation
                Permission.BatchDataDownload,

                // Device Status Page 
                Permission.GetDeviceStatus,
                Permission.DeviceBatchOperationRequest,

                //Prepare File Upload
                Permission.UploadDeviceDataRequest,
                Permission.ExportDeviceLogRequest,

                // Dock Configuration Page
                Permission.CopyDockConfigurationToFile,

                // Certificate
                Permission.SaveCertificateTemplate,
                Permission.GetCertificateTemplateRequest,
                Permission.DeleteCertificateTemplateRequest,
                Permission.GetTestCertificateTemplateListByType,
                Permission.InvokeGenerateCertificateRequest,

                // Pass Certificate
                Permission.ExportBumpCalRequest,
            }
        };

        //Worker
        public static RolePermission rolePermissionWorker = new RolePermission
        {
            role = Roles.Worker,
            roleId = 4,
            permissions = new List<string>()
        };
    }
}
