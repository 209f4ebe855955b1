using Autofac.Extras.DynamicProxy;
using com.honeywell.usp.common.applicationlogger.Classes;
using com.honeywell.usp.message.models.common;

namespace com.honeywell.usp.Fog.CommonLibrary.Utility
{
    /// <summary>
    /// Send headers
    /// </summary>  
    [Intercept(typeof(LoggerInterceptor))]
    public interface ISendMessage
    {
        /// <summary>
        /// Send SOAP Request. 
        /// </summary>
        /// <param name="strURL"> URL to send request </param>
        /// <param name="timeout"> Timout </param>
        /// <param name="msg"> SOAP Message </param>
        /// <param name="authorization"> Authorization </param>
        /// <returns></returns>
        USPMessage SendUSPMessage(string strURL, double timeout, USPMessage msg, string authorization);
    }

    /// <summary>
    /// Generic struct that holds a single field of type T.
    /// </summary>
    public struct TypeSizeProxy<T>
    {
        public T PublicField;
    }
}
