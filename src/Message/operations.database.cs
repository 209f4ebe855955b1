/*
 * Empty request types for database, report, template, registration and event operations. None
 * declares a member, so an instance carries no data beyond its type.
 */
namespace com.honeywell.usp.message.operations.database
{
    // Request messages that only Permission names; their class names are the permission strings.
    public class AddUserDefinedDeviceTemplate
    {
    }

    public class AssignDeviceToUser
    {
    }

    public class CopyDockConfigurationToFile
    {
    }

    public class CreateReportDisplaySetting
    {
    }

    /// <summary>
    /// Four types in this file end in Request and the rest do not; the suffix is part of the type
    /// name as written.
    /// </summary>
    public class DeleteCertificateTemplateRequest
    {
    }

    public class DeleteUserDefinedDeviceTemplate
    {
    }

    public class DeviceBatchOperationRequest
    {
    }

    public class DownloadDataReportRequest
    {
    }

    public class GenerateCsvReport
    {
    }

    public class GenerateCustomReport
    {
    }

    public class GetAllAvailableFields
    {
    }

    public class GetAllSerialNumber
    {
    }

    /// <summary>
    /// GetCertificateTemplateRequest, DeleteCertificateTemplateRequest and SaveCertificateTemplate
    /// share a subject but are distinct types, each standing for one operation.
    /// </summary>
    public class GetCertificateTemplateRequest
    {
    }

    public class GetCustomReportTemplatList
    {
    }

    public class GetCustomReportTemplateByNameReportType
    {
    }

    public class GetCustomReportTemplateByType
    {
    }

    public class GetDatabaseUsedStatus
    {
    }

    public class GetDeviceDatalog
    {
    }

    public class GetDeviceEvents
    {
    }

    public class GetDeviceHierarchy
    {
    }

    public class GetDeviceStatus
    {
    }

    public class GetDeviceTestResult
    {
    }

    public class GetInventoryDeviceList
    {
    }

    public class GetNonregisteredDevices
    {
    }

    public class GetReportDisplaySetting
    {
    }

    /// <summary>
    /// ScheduleDownloadData, GetScheduleDownloadData and StopScheduleDownload are three separate
    /// types, and none of them holds the schedule itself.
    /// </summary>
    public class GetScheduleDownloadData
    {
    }

    public class GetSessionLogs
    {
    }

    public class GetSessionsOfEvents
    {
    }

    public class GetSoftwareRegistration
    {
    }

    public class GetSummaryOfEvents
    {
    }

    public class GetTestCertificateTemplateListByType
    {
    }

    public class GetUserDefinedDeviceTemplate
    {
    }

    public class GetUserDefinedDeviceTemplateList
    {
    }

    public class GetUserDisplayColumn
    {
    }

    public class GetValidFiltersOfEvents
    {
    }

    public class InvokeGenerateCertificateRequest
    {
    }

    public class IsCurrentDBExceedsLimit
    {
    }

    public class IsDataDistributionInProgress
    {
    }

    public class IsUserDefinedDeviceTemplateExisted
    {
    }

    /// <summary>
    /// RegisterDevices is distinct from RegisterSoftware and from GetNonregisteredDevices; each is
    /// its own empty type.
    /// </summary>
    public class RegisterDevices
    {
    }

    public class RegisterSoftware
    {
    }

    public class RemoveReportDisplaySetting
    {
    }

    public class SaveCertificateTemplate
    {
    }

    public class ScheduleDownloadData
    {
    }

    public class SetDeviceArchived
    {
    }

    public class SetUserDisplayColumn
    {
    }

    public class StopScheduleDownload
    {
    }

    public class UpdateMigrationData
    {
    }

    /// <summary>
    /// Create, Get, Update and Remove report display setting are four separate types with no shared
    /// base class.
    /// </summary>
    public class UpdateReportDisplaySetting
    {
    }

    public class UpdateUserDefinedDeviceTemplate
    {
    }

    public class UploadDeviceConfigurationHistory
    {
    }
}
