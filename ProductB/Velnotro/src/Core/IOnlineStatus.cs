using System.Runtime.CompilerServices;

namespace Velnotro.Core
{
    /// <summary>
    /// Represents the status of a 'online' setting - which is the users preference to want to communicate with
    /// the internet (as opposed to the capability to be online or not, which we can't truly know)
    /// </summary>
    public interface IOnlineStatus : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether the 'online' mode is permitted or not.
        /// </summary>
        bool OnlineEnabled { get; set; }
        /// <summary>
        /// Checks whether the user wants to go online when doing so in offline mode.
        /// </summary>
        bool PromptForOnline();
        /// <summary>
        /// Unlike PromptForOnline it returns nothing, so its outcome can only show through state or
        /// an exception.
        /// </summary>
        void RequireOnline();
    }
}
