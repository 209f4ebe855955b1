namespace com.honeywell.usp.message.operations.communication.prisaren
{
    // Request messages that only Permission names; their class names are the permission strings.
    public class GetConfigInfo
    {
    }

    public class StartRealtimeModule
    {
    }

    public class StopRealtimeModule
    {
    }
}
