namespace com.honeywell.usp.message.models.device.generic
{
    // Request messages that only Permission names; their class names are the permission strings.
    public class DataMigration
    {
    }

    public class IdoxPasscodeDetails
    {
    }
}
