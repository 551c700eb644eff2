using System;
using System.Windows.Forms;

namespace VelnoTro.Controls
{
    /// <summary>
    /// Delegate for allowing external code to address changes in button selections.
    /// </summary>
    /// <param name="newButtonIndex">The index of the newly-selected button.</param>
    public delegate void RadioGroupSelectionChange(int newButtonIndex);
}
