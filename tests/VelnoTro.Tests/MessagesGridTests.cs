/*
 * Drives MessagesGridControl only through a MessagesStore connected to it, reading what it shows
 * from its single ListView and the filter buttons of its single ToolStrip. Each row shows the
 * message's number, which is its position in the store, and the message text. Each button shows a
 * count and a plural kind, and clicking it toggles that kind on or off. Adding to or removing from
 * the store updates the numbering, the counts and every connected view, and the store also gives a
 * status colour for its worst kind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MessagesGrid;
using Xunit;

namespace VelnoTro.Tests
{
    public class MessagesGridTests
    {
        /// <summary>
        /// Single throws unless there is exactly one ListView, so a change in the control's layout
        /// fails loudly here.
        /// </summary>
        private static ListView List(MessagesGridControl c)
        {
            return c.Controls.OfType<ListView>().Single();
        }

        /// <summary>
        /// Finds a filter button by the end of its text, since the text begins with a count that
        /// changes.
        /// </summary>
        private static ToolStripButton Button(MessagesGridControl c, string kind)
        {
            return c.Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().Single(b => b.Text.EndsWith(kind));
        }

        private static string[] Rows(MessagesGridControl c)
        {
            // The item text is the row number, and sub-item 1 is the message text.
            return List(c).Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
        }

        private static MessagesStore Store(params MessageType[] kinds)
        {
            var store = new MessagesStore();
            for (int i = 0; i < kinds.Length; i++)
                store.AddMessage(new MessageDescriptor(kinds[i], kinds[i] + " " + (i + 1)));
            return store;
        }

        [Fact]
        public void ShowsThePublishedStoreWithCountsAndFiltersByKind()
        {
            var store = Store(MessageType.Error, MessageType.Warning, MessageType.Note, MessageType.Error);
            var grid = new MessagesGridControl();
            store.ConnectTo(grid);

            Assert.Equal(new[] { "1 Error 1", "2 Warning 2", "3 Note 3", "4 Error 4" }, Rows(grid));
            Assert.Equal("2 Errors", Button(grid, "Errors").Text);
            Assert.Equal("1 Warnings", Button(grid, "Warnings").Text);
            Assert.Equal("1 Notes", Button(grid, "Notes").Text);

            // With Errors and Notes both hidden, only the warning is left. Showing Errors again
            // brings back rows 1 and 4 with their original numbers.
            Button(grid, "Errors").PerformClick();
            Button(grid, "Notes").PerformClick();
            Assert.Equal(new[] { "2 Warning 2" }, Rows(grid));
            Button(grid, "Errors").PerformClick();
            Assert.Equal(new[] { "1 Error 1", "2 Warning 2", "4 Error 4" }, Rows(grid));
        }

        [Fact]
        public void AddingAndRemovingThroughTheStoreUpdatesRowsNumbersAndCounts()
        {
            var store = Store(Enumerable.Repeat(MessageType.Note, 9).ToArray());
            var grid = new MessagesGridControl();
            store.ConnectTo(grid);
            Button(grid, "Warnings").PerformClick();

            // A hidden kind is still counted: the warning adds to its button but not to the nine
            // rows.
            store.AddMessage(new MessageDescriptor(MessageType.Warning, "hidden"));
            Assert.Equal(9, List(grid).Items.Count);
            Assert.Equal("1 Warnings", Button(grid, "Warnings").Text);
            // With ten messages the numbers are padded to two digits, so the first row reads "01".
            Assert.Equal("01 Note 1", Rows(grid)[0]);

            store.AddMessage(new MessageDescriptor(MessageType.Error, "late"));
            Assert.Equal("11 late", Rows(grid).Last());
            Assert.Equal("1 Errors", Button(grid, "Errors").Text);

            // Removing the first two of eleven messages renumbers the rest. The third note becomes
            // 1, "late" becomes 9, and with nine messages the padding drops back to one digit.
            store.RemoveMessage(store.Messages[0].MsgGuid);
            store.RemoveMessage(store.Messages[0].MsgGuid);
            Assert.Equal("1 Note 3", Rows(grid)[0]);
            Assert.Equal("9 late", Rows(grid).Last());
            Assert.Equal("7 Notes", Button(grid, "Notes").Text);
        }

        [Fact]
        public void SelectionHighlightsInEveryViewAndDoubleClickRaisesTheMessage()
        {
            var store = Store(MessageType.Error, MessageType.Note);
            var grid = new MessagesGridControl();
            var other = new MessagesGridControl();
            var form = new Form();
            form.Controls.AddRange(new Control[] { grid, other });
            form.Show();
            store.ConnectTo(grid);
            // The same grid is connected twice on purpose; the double-click assert below shows
            // this adds no second event.
            store.ConnectTo(grid);
            store.ConnectTo(other);
            var selected = new List<IBasicMessageDescriptor>();
            var dblClicked = new List<IBasicMessageDescriptor>();
            store.MessageSelected += selected.Add;
            store.MessageDblClicked += dblClicked.Add;
            grid.MessageDblClicked += dblClicked.Add;

            // Selecting a row in one view raises MessageSelected with the store's message and
            // selects the same row in every other connected view.
            List(grid).Items[1].Selected = true;
            Assert.Same(store.Messages[1], selected.Last());
            Assert.True(List(other).Items[1].Selected);

            // OnDoubleClick is protected, so it is invoked by reflection on the ListView.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(List(grid), new object[] { EventArgs.Empty });
            // Exactly two entries are expected: one raised through the store and one through the
            // grid.
            Assert.Equal(new[] { store.Messages[1], store.Messages[1] }, dblClicked);
            form.Dispose();
        }

        [Fact]
        public void StatusColorFollowsTheWorstKindAndTypeNamesParse()
        {
            // The colour follows the worst kind present: errors give Salmon, warnings
            // PaleGoldenrod, notes PaleTurquoise, and an empty store the window colour.
            Assert.Equal(Color.Salmon, Store(MessageType.Note, MessageType.Warning, MessageType.Error).GetStatusColor());
            Assert.Equal(Color.PaleGoldenrod, Store(MessageType.Note, MessageType.Warning).GetStatusColor());
            Assert.Equal(Color.PaleTurquoise, Store(MessageType.Note).GetStatusColor());
            Assert.Equal(SystemColors.Window, Store().GetStatusColor());

            // Parsing ignores surrounding spaces and letter case; an unknown name throws
            // ArgumentException.
            Assert.Equal(MessageType.Warning, MessageDescriptor.MessageTypeFromString(" warning "));
            Assert.Throws<ArgumentException>(() => MessageDescriptor.MessageTypeFromString("info"));
        }
    }
}
