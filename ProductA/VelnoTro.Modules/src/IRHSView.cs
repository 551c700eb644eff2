/*
 * Defines a view built on IRHSControl: a generate button, two controls each paired with a BoolDel
 * change event, resize and hint events, switching between messages and description, localization,
 * and getters for the grid, editor, tree, listener, stats display and progress indicator.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using MessagesGrid;

namespace VelnoTro.Modules
{

    /// <summary>
    /// Carries the new bool value, as raised by SEChanged and FreqChanged.
    /// </summary>
    public delegate void BoolDel(bool value);

    public interface IRHSView : IRHSControl
    {
        Button GenerateTablesBtn { get; }
        Control CB_SE { get; }
        Control CB_Freq { get; }

        event BoolDel SEChanged;
        event BoolDel FreqChanged;
        event EventHandler Resize;
        event EventHandler ShowHint;
        event EventHandler ClearHint;
        void SwitchToMessages();
        void SwitchToDescription();
        void Localize();
        IMessagesStoreVisualizer AMessagesGrid { get; }
        IConditionEditor AConditionEditor { get; }
        ITreeDisplayingComponent ATree { get; }
        IDescriptionListener AListener { get; }
        ITablesStatsDisplay AStatsDisplay { get; }
        IProgressIndicator AProgressIndicator { get; }
    }
}
