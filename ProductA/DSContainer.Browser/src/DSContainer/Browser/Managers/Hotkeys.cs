using System.Windows.Forms;

namespace DSContainer.Browser.Managers
{
    /// <summary>
    /// An action that occurs as a result of a hotkey being pressed.
    /// </summary>
    public delegate void HotkeyAction();

    /// <summary>
    /// An action that occurs as a result of a hotkey being pressed with the application's state given as an argument.
    /// </summary>
    /// <param name="sender">
    /// The application's current state.
    /// </param>
    public delegate void HotkeyActionWithArgument(object sender);
}
