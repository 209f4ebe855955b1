/*
 * Holds the factor for converting seconds to milliseconds: 5 seconds times 1000 gives 5000
 * milliseconds.
 */
namespace com.honeywell.usp.Fog.CommonLibrary.Utility
{
    public static class ConversionHelper
    {
        public const int SecondsIntoMilliSeconds = 1000;
    }
}
