namespace Zalvedor.Nautical.Ucsx.Client
{
    /// <summary>
    /// Whether a request sends the service token: never, when one can be had, or always.
    /// </summary>
    public enum TokenRequired
    {
        No,
        IfPossible,
        Yes
    }
}
