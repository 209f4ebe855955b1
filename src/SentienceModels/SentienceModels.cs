using System;
using System.Runtime.Serialization;

namespace com.honeywell.usp.Fog.CommonLibrary.SentienceModels
{
    #region Entities and Related Classes
    /// <summary>
    /// Class for Systm Registration Response
    /// </summary>
    [DataContract(Name = "SystemRegistrationResponse")]
    public class SystemRegistrationResponse
    {
        /// <summary>
        /// All members share Order 1, so the serializer orders them alphabetically by Name, not in
        /// declaration order.
        /// </summary>
        [DataMember(Name = "Path", Order = 1, IsRequired = true)]
        public string Path { get; set; }

        /// <summary>
        /// IsRequired means deserialization fails if this member is absent from the incoming
        /// payload.
        /// </summary>
        [DataMember(Name = "UserName", Order = 1, IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(Name = "Password", Order = 1, IsRequired = true)]
        public string Password { get; set; }

        [DataMember(Name = "ServerType", Order = 1, IsRequired = true)]
        public string ServerType { get; set; }

        /// <summary>
        /// Typed as object, so any JSON shape is accepted here and callers must inspect the runtime
        /// type before use.
        /// </summary>
        [DataMember(Name = "AuthMode", Order = 1, IsRequired = true)]
        public object AuthMode { get; set; }

        /// <summary>
        /// Object-typed like AuthMode, so the serialized form depends on whatever runtime value is
        /// assigned.
        /// </summary>
        [DataMember(Name = "CredentialType", Order = 1, IsRequired = true)]
        public object CredentialType { get; set; }

        /// <summary>
        /// Whatever runtime type is placed here decides its serialized shape, and the serializer
        /// must know that type.
        /// </summary>
        [DataMember(Name = "Credential", Order = 1, IsRequired = true)]
        public object Credential  {  get;  set; }

        /// <summary>
        /// A bool cannot be null, so an omitted value would fail the IsRequired check rather than
        /// default to false.
        /// </summary>
        [DataMember(Name = "UseExistingConnection", Order = 1, IsRequired = true)]
        public bool UseExistingConnection { get; set; }

        /// <summary>
        /// Object-typed, so the contract does not constrain its content.
        /// </summary>
        [DataMember(Name = "CertificateType", Order = 1, IsRequired = true)]
        public object CertificateType { get; set; }

        /// <summary>
        /// Object-typed, so any value assigned must be a type the serializer knows.
        /// </summary>
        [DataMember(Name = "Certificate", Order = 1, IsRequired = true)]
        public object Certificate { get; set; }
    }

    /// <summary>
    /// Class for Preparing new File upload
    /// </summary>
    [DataContract(Name = "WebApiPrepareFileUploadResponse")]
    public class WebApiPrepareFileUploadResponse
    {
        /// <summary>
        /// set the shared accessible url
        /// </summary>
        [DataMember(Name = "FileUploadSasUrl", Order = 1, IsRequired = true)]
        public string FileUploadSasUrl { get; set; }

        /// <summary>
        /// Date Time for the end of validity of the signature in seconds from current date time
        /// </summary>
        [DataMember(Name = "SasUrlExpirySeconds", Order = 1, IsRequired = true)]
        public int SasUrlExpirySeconds { get; set; }
    }

    /// <summary>
    /// Class for Preparing new File upload
    /// </summary>
    [DataContract(Name = "WebApiPrepareFileUploadV2Request")]
    public class WebApiPrepareFileUploadV2Request
    {
        /// <summary>
        /// A File Name to be created with SAS URL. please use this to report the downloaded logs
        /// </summary>
        [DataMember(Name = "FileName", Order = 1, IsRequired = true)]
        public string FileName { get; set; }

        /// <summary>
        /// Enum: "MayContainPersonalData" "Confidential" "Internal" "Public" "DeviceConfiguration" "DeviceEventLogs" "DeviceEventData" "DeviceStatusData" "ReportData" Possible tags associated with the file.
        /// </summary>
        [DataMember(Name = "DataClassificationTags", Order = 1, IsRequired = true)]
        public string[] DataClassificationTags { get; set; }

        /// <summary>
        /// e.g. application/jpeg, application/zip,  application/octet-stream
        /// </summary>
        [DataMember(Name = "MimeType", Order = 1, IsRequired = true)]
        public string MimeType { get; set; }

        /// <summary>
        /// Please send the Organization Id as per your DB
        /// </summary>
        [DataMember(Name = "OrganizationId", Order = 1, IsRequired = true)]
        public string OrganizationId { get; set; }

        /// <summary>
        /// Please send the Site Id as per your DB
        /// </summary>
        [DataMember(Name = "SiteId", Order = 1, IsRequired = true)]
        public string SiteId { get; set; }
    }
    #endregion
}
