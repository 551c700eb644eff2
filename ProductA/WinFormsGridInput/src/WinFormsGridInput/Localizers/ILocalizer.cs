using System;

namespace WinFormsGridInput.Localizers
{
    /// <summary>
    /// Интерфейс локализации - заменяет коды на человеческие имена в таблице
    /// </summary>
    public interface ILocalizer
    {
        /// <summary>
        /// Выдает перевод с учетом значений полей и замены в заголовках
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        String GetProperString(String tag);

        /// <summary>
        /// Перевод для интерфейса
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        String GetInterface(String tag);

        /// <summary>
        /// Определена ли данная строка в переводах
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        bool IsValidTranslation(String text);

        /// <summary>
        /// Имя контейнера перевода
        /// </summary>
        string GridTag { get; set; }
    }
}
