namespace com.honeywell.usp.message.operations.deviceupload
{
    // Request messages that only Permission names; their class names are the permission strings.
    public class ExportBumpCalRequest
    {
    }

    public class ExportDeviceLogRequest
    {
    }

    public class UploadDeviceDataRequest
    {
    }
}
