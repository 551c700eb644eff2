/*
 * Builds a label inside a given control and, when asked, a percentage label and a 0–100 progress
 * bar beside it. Callers push progress into those controls through ItemProgress.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace VelnoTro.Core.BasicControls
{
    internal class ListItem
    {

        public string Text = string.Empty;
        public bool ProgressBarVisible = false;
        public Label ItemLabel;
        public ProgressBar ItemProgressBar;
        public Label Plbl;

        public ListItem(Control owner, string text)
        {
            Text = text;
            GenericConstructor(owner);
        }

        public ListItem(GroupBox owner, string text, bool pbVisible)
        {
            Text = text;
            // Must be set before GenericConstructor runs, because GenericConstructor reads it to
            // decide whether to create the progress controls.
            ProgressBarVisible = pbVisible;
            GenericConstructor(owner);
        }

        private void GenericConstructor(Control owner)
        {
            ItemLabel = new Label();
            ItemLabel.AutoSize = true;
            owner.Controls.Add(ItemLabel);
            ItemLabel.Location = new Point(10, 10);

            // Only the GroupBox constructor with pbVisible true reaches this branch. Otherwise
            // ItemProgressBar and Plbl stay null.
            if (ProgressBarVisible)
            {
                ItemProgressBar = new ProgressBar();
                Plbl = new Label();
                Plbl.AutoSize = true;

                ItemProgressBar = new ProgressBar();
                ItemProgressBar.Minimum = 0;
                ItemProgressBar.Maximum = 100;
                ItemProgressBar.Value = 0;

                owner.Controls.Add(Plbl);
                owner.Controls.Add(ItemProgressBar);
            }
        }

        public int ItemProgress
        {
            get
            {
                return ItemProgressBar.Value;
            }
            set
            {
                // Each control is updated only if it was created. The percent label shows a value
                // such as "42%", formatted with invariant-culture digits.
                if (ItemProgressBar != null)
                {
                    ItemProgressBar.Value = value;
                    ItemProgressBar.Refresh();
                }

                if (Plbl != null)
                {
                    Plbl.Text = value.ToString(CultureInfo.InvariantCulture) + "%";
                    Plbl.Refresh();
                }
            }
        }
    }
}
