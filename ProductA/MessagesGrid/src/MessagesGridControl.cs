/*
 * Keeps a ListView in step with a MessagesStore and lets the user filter it by message kind.
 * PublishMessagesStore hooks every message's PropertyChanged and rebuilds the list through
 * FillList. After that, AddMessage and DeleteMessage patch single rows, renumber when needed and
 * refresh the button captions from the store's statistics. Each row's Tag holds its descriptor,
 * and FindItem finds rows by that descriptor's MsgGuid. The _updating flag is raised whenever code
 * changes the list or its selection, so only the user's own selection changes raise
 * MessageSelected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MessagesGrid {
    /// <summary>
    /// Shows the messages of one store as a list, with a filter button per message kind whose
    /// caption carries the count of that kind.
    /// </summary>
    public class MessagesGridControl : UserControl, IMessagesStoreVisualizer {
        /// <summary>
        /// Signature shared by both events; MessageSelected can pass null when the selection is
        /// cleared, MessageDblClicked never does.
        /// </summary>
        public delegate void MessageEvent(IBasicMessageDescriptor message);

        /// <summary>
        /// Raised only for selection changes made while _updating is not set, so code-driven
        /// changes stay silent.
        /// </summary>
        public event MessageEvent MessageSelected;
        public event MessageEvent MessageDblClicked;

        /// <summary>
        /// The button texts it returns are used as format strings, with the count passed as
        /// argument 0 by RefreshCaptions.
        /// </summary>
        private readonly ITextTranslator _translator = new BuiltinInterfaceTranslator();
        private readonly ToolStrip _toolStrip = new ToolStrip();
        private readonly ToolStripButton _btnErrors = new ToolStripButton();
        private readonly ToolStripButton _btnWarnings = new ToolStripButton();
        private readonly ToolStripButton _btnNotes = new ToolStripButton();
        private readonly ListView _list = new ListView();
        private readonly ColumnHeader _colNumber = new ColumnHeader();
        private readonly ColumnHeader _colDescription = new ColumnHeader();

        /// <summary>
        /// Null until PublishMessagesStore and again after Disconnect; FillList and RefreshCaptions
        /// handle null, while AddMessage, DeleteMessage and RefreshNumbers read it without a check
        /// and need a published store.
        /// </summary>
        private MessagesStore _store;
        /// <summary>
        /// Width the row numbers are zero-padded to; with 3 digits, message 7 shows as "007".
        /// </summary>
        private int _digits;
        // set while the list is changed from code, so its selection events are not passed on
        private bool _updating;

        public MessagesGridControl() {
            // All three kinds start shown; toggling any button rebuilds the whole list through
            // FilterChanged.
            foreach (ToolStripButton b in new[] { _btnErrors, _btnWarnings, _btnNotes }) {
                b.CheckOnClick = true;
                b.Checked = true;
                b.CheckedChanged += FilterChanged;
            }
            _toolStrip.Renderer = new CheckedButtonRenderer();
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Items.AddRange(new ToolStripItem[] { _btnErrors, _btnWarnings, _btnNotes });

            _colNumber.Text = "#";
            _colNumber.Width = 40;
            _list.Columns.AddRange(new[] { _colNumber, _colDescription });
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.MultiSelect = false;
            _list.HideSelection = false;
            _list.Dock = DockStyle.Fill;
            _list.SelectedIndexChanged += ListSelectedIndexChanged;
            _list.DoubleClick += ListDoubleClick;
            // Width -2 makes the description column fill the remaining width of the list, so it is
            // reset on every resize.
            _list.Resize += delegate { _colDescription.Width = -2; };

            // Docking lays out the control added last first, so the tool strip (docked to the top
            // by default) takes the top edge and the list fills the rest.
            Controls.Add(_list);
            Controls.Add(_toolStrip);
            // No store is published yet, so the captions start with zero counts.
            RefreshCaptions();
        }

        #region IMessagesStoreVisualizer

        /// <summary>
        /// Unhooks any earlier store first so no message stays subscribed twice, then subscribes to
        /// each message of the new one and rebuilds the list.
        /// </summary>
        public void PublishMessagesStore(MessagesStore m) {
            Disconnect();
            _store = m;
            foreach (IBasicMessageDescriptor md in _store.Messages)
                md.PropertyChanged += MessagePropertyChanged;
            FillList();
        }

        /// <summary>
        /// Also empties the list and resets the captions to EmptyStats, because FillList runs with
        /// a null store.
        /// </summary>
        public void Disconnect() {
            if (_store != null)
                foreach (IBasicMessageDescriptor md in _store.Messages)
                    md.PropertyChanged -= MessagePropertyChanged;
            _store = null;
            FillList();
        }

        /// <summary>
        /// index becomes the row's shown number unchanged (FillList numbers from 1), and the row is
        /// appended at the end of the list whatever its value.
        /// </summary>
        public void AddMessage(IBasicMessageDescriptor md, int index) {
            // Subscribed whether or not the row is shown, matching Disconnect, which unhooks every
            // message of the store.
            md.PropertyChanged += MessagePropertyChanged;
            if (IsShown(md.MsgType))
                _list.Items.Add(CreateItem(md, index));
            // When the store's MsgDigits has changed, for example from 2 to 3, every shown row is
            // renumbered so all numbers keep the same width.
            if (_digits != _store.MsgDigits)
                RefreshNumbers();
            RefreshCaptions();
        }

        public void DeleteMessage(Guid argGuid) {
            ListViewItem item = FindItem(argGuid);
            if (item != null) {
                ((IBasicMessageDescriptor)item.Tag).PropertyChanged -= MessagePropertyChanged;
                // Removing a selected row changes the selection; the flag keeps that from raising
                // MessageSelected.
                _updating = true;
                _list.Items.Remove(item);
                _updating = false;
            }
            // the store has already dropped the message, so the numbers after it move up
            RefreshNumbers();
            RefreshCaptions();
        }

        /// <summary>
        /// Selects the message's row from code without raising MessageSelected; a Guid with no
        /// shown row only clears the selection.
        /// </summary>
        public void HighlightMessage(Guid argGuid) {
            ListViewItem item = FindItem(argGuid);
            _updating = true;
            _list.SelectedItems.Clear();
            if (item != null) {
                item.Selected = true;
                item.EnsureVisible();
            }
            _updating = false;
        }

        #endregion

        /// <summary>
        /// Every kind other than Error and Warning falls under the notes button.
        /// </summary>
        private bool IsShown(MessageType mt) {
            switch (mt) {
                case MessageType.Error:
                    return _btnErrors.Checked;
                case MessageType.Warning:
                    return _btnWarnings.Checked;
                default:
                    return _btnNotes.Checked;
            }
        }

        /// <summary>
        /// Row background by kind, with the same fallback to the notes case as IsShown.
        /// </summary>
        private static Color GetRowColor(MessageType mt) {
            switch (mt) {
                case MessageType.Error:
                    return Color.Salmon;
                case MessageType.Warning:
                    return Color.PaleGoldenrod;
                default:
                    return Color.PaleTurquoise;
            }
        }

        /// <summary>
        /// number is formatted with "D" plus _digits, so 5 with _digits 3 gives "005"; the Guid is
        /// also stored as the item Name, though FindItem goes through the Tag.
        /// </summary>
        private ListViewItem CreateItem(IBasicMessageDescriptor md, int number) {
            ListViewItem item = new ListViewItem(number.ToString("D" + _digits));
            item.SubItems.Add(md.ToString());
            item.Name = md.MsgGuid.ToString();
            item.Tag = md;
            item.BackColor = GetRowColor(md.MsgType);
            return item;
        }

        /// <summary>
        /// Linear scan over the shown rows only, so a message of a hidden kind yields null.
        /// </summary>
        private ListViewItem FindItem(Guid argGuid) {
            foreach (ListViewItem item in _list.Items)
                if (((IBasicMessageDescriptor)item.Tag).MsgGuid == argGuid)
                    return item;
            return null;
        }

        // rebuilds the list from the store, with the kinds whose buttons are checked
        private void FillList() {
            // Clearing and refilling between BeginUpdate and EndUpdate avoids a redraw per row,
            // and _updating keeps the lost selection from raising MessageSelected.
            _updating = true;
            _list.BeginUpdate();
            _list.Items.Clear();
            if (_store != null) {
                // Numbers are 1-based positions in the whole store, so with warnings hidden the
                // shown rows can read 1, 3, 4.
                _digits = _store.MsgDigits;
                for (int ii = 0; ii < _store.Messages.Count; ii++)
                    if (IsShown(_store.Messages[ii].MsgType))
                        _list.Items.Add(CreateItem(_store.Messages[ii], ii + 1));
            }
            _list.EndUpdate();
            _updating = false;
            RefreshCaptions();
        }

        /// <summary>
        /// Asks the store for each row's current position, so one pass covers both removed messages
        /// and a changed width.
        /// </summary>
        private void RefreshNumbers() {
            _digits = _store.MsgDigits;
            foreach (ListViewItem item in _list.Items) {
                int index = _store.GetMessageIndex(((IBasicMessageDescriptor)item.Tag).MsgGuid);
                item.Text = (index + 1).ToString("D" + _digits);
            }
        }

        /// <summary>
        /// Counts always come from the whole store, not the filtered rows, so hiding a kind leaves
        /// its caption count unchanged.
        /// </summary>
        private void RefreshCaptions() {
            MessageStatistics stats = _store == null ? MessageStatistics.EmptyStats() : _store.GetMessageStatistics();
            _btnErrors.Text = string.Format(_translator.GetString("btn_errors"), stats.NumberOfErrors);
            _btnWarnings.Text = string.Format(_translator.GetString("btn_warnings"), stats.NumberOfWarnings);
            _btnNotes.Text = string.Format(_translator.GetString("btn_notes"), stats.NumberOfNotes);
            _colDescription.Text = _translator.GetString("col_description");
            _colDescription.Width = -2;
        }

        private void FilterChanged(object sender, EventArgs e) {
            FillList();
        }

        /// <summary>
        /// sender is the changed descriptor; only its description cell is rewritten, while number
        /// and colour stay.
        /// </summary>
        private void MessagePropertyChanged(object sender, EventArgs e) {
            ListViewItem item = FindItem(((IBasicMessageDescriptor)sender).MsgGuid);
            if (item != null)
                item.SubItems[1].Text = sender.ToString();
        }

        private IBasicMessageDescriptor GetSelectedMessage() {
            // MultiSelect is off, so at most one row can be selected.
            return _list.SelectedItems.Count > 0 ? (IBasicMessageDescriptor)_list.SelectedItems[0].Tag : null;
        }

        private void ListSelectedIndexChanged(object sender, EventArgs e) {
            if (!_updating && MessageSelected != null)
                MessageSelected(GetSelectedMessage());
        }

        /// <summary>
        /// Double-clicking with no row selected raises nothing.
        /// </summary>
        private void ListDoubleClick(object sender, EventArgs e) {
            IBasicMessageDescriptor md = GetSelectedMessage();
            if (md != null && MessageDblClicked != null)
                MessageDblClicked(md);
        }
    }
}
