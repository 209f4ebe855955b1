namespace com.honeywell.usp.message.models.common
{
    /// <summary>
    /// Base of the messages that the services exchange.
    /// </summary>
    public class USPMessage
    {
    }
}
