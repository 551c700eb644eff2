namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    /// <summary>
    /// Represents the state we have for one cell (the cell state and update state we hold).
    /// </summary>
    public class HeldCellInfo
    {
        public string CellName { get; set; }

        public HoldingInfo HoldingInfo { get; set; }

        public HeldCellInfo()
        {
        }
    }
}
