namespace com.honeywell.usp.message.enumeration
{
    /// <summary>
    /// Operations that a dock station request asks for.
    /// </summary>
    public enum ProductIdOperations
    {
        IdoxTimeout,
        GetIdoxIpAddress
    }
}
