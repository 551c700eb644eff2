using System.Collections.Generic;
using System.Windows.Input;

namespace Velnotro.Core
{
    /// <summary>
    /// Implements a method to provide command bindings to be added to the application.
    /// </summary>
    public interface IHandleRoutedCommands
    {
        /// <summary>
        /// Returns an enumeration of command bindings.
        /// </summary>
        IEnumerable<CommandBinding> GetBindings();
    }
}
