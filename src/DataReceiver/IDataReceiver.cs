using com.honeywell.usp.message.models.common;

namespace com.honeywell.usp.Fog.CommonLibrary.DataReceiver
{
    /// <summary>
    /// message priority setting 
    /// </summary>
    public enum MessagePriority
    {
        /// <summary>
        /// HighPriority job
        /// </summary>
        HighPriority,

        /// <summary>
        /// LowPriority job
        /// </summary>
        LowPriority
    }

    /// <summary>
    /// client interface for dataReceiver to send message
    /// </summary>
    public interface IDataReceiver
    {
        /// <summary>
        /// receive data from client and send to relevant service
        /// </summary>
        /// <param name="messagePriority"> Message priority</param>
        /// <param name="uspMessage"> Message</param>
        /// <returns></returns>
        USPMessage Receive(MessagePriority messagePriority, USPMessage uspMessage);
    }
}
