using System;
using System.Collections.Generic;

namespace Zalvedor.Nautical.Ucsx.Model
{
    /// <summary>
    /// One edition or update of a cell, with the formats it can be downloaded in.
    /// </summary>
    public interface ICellVersion
    {
        ICell Cell { get; }
        CellVersionNumber VersionNumber { get; }
        bool IsBase { get; }
        bool IsWithdrawal { get; }
        DateTime? IssueDate { get; }
        DateTime? ApplicationDate { get; }
        IReadOnlyList<CellFormat> Formats { get; }
    }
}
