using System.Data;
using System.Security;
using System.Windows.Forms;

namespace WinFormsGridInput.DataParcer
{
    /// <summary>
    /// Receives a value together with its column's tag, so one filter can handle columns
    /// differently. It returns the string to use.
    /// </summary>
    public delegate string ValueFilter(string value,string columnTag);

    /// <summary>
    /// Интерфейс для конкретных парсеров файлов.
    /// </summary>
    public interface IParser
    {
        /// <summary>
        /// Разбить текст на элементы.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        string[] ParseRow(string text);

        /// <summary>
        /// Разбить данные на строки
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        string[] SplitRows(string content);


        /// <summary>
        /// Преобразовать в строку.
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        string SaveToString(DataTable dataTable);
    }
}
