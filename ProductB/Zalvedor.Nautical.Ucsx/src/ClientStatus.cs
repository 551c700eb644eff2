namespace Zalvedor.Nautical.Ucsx
{
    /// <summary>
    /// The answer of the service's Hello check.
    /// </summary>
    public enum ClientStatus
    {
        OK,
        NoConnection,
        ConnectionInterrupted
    }
}
