namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    /// <summary>
    /// New: a set to start from (incomplete cells are cut back to their base and the consecutive
    /// updates after it); Update: a partial update set (INFO/CD_INFO.TXT); Base: a base set.
    /// </summary>
    public enum TypeOfExchangeSet
    {
        New,
        Update,
        Base
    }

    /// <summary>
    /// Folder layout under ENC_ROOT: each update in its own folder (country/cell/edition/update), or
    /// all updates of an edition together (country/cell/edition), which is the flattened layout.
    /// </summary>
    public enum ExchangeSetFormatOptions
    {
        EveryUpdateHasSeparateFolder,
        AllUpdatesForCellTogether,
        Flattened = AllUpdatesForCellTogether
    }

    /// <summary>
    /// Truncate removes an exchange set already in the target; Create refuses to write over one.
    /// </summary>
    public enum ExchangeSetBuilderMode
    {
        Truncate,
        Create
    }
}
