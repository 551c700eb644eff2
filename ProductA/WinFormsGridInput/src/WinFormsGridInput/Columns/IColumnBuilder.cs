/*
 * Exposes ColumnOptions keyed by string, a BuildColumns step, and PushColumns, which takes a
 * GridModel to receive the columns.
 */
using System.Collections.Generic;
using GridInput;

namespace WinFormsGridInput.Columns
{
    #region IColumnBuilder

    /// <summary>
    /// Интфейс реализации алгоритма генерации столбцов
    /// </summary>
    public interface IColumnBuilder
    {
        IDictionary<string, ColumnOptions> Columns { get; }
        void BuildColumns();
        void PushColumns(GridModel model);
    }

    #endregion
}
