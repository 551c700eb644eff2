/*
 * Lays an input out as a two-column table: one column holds the label from the derived class's
 * CreateLabelComponent, the other holds ActiveInput. The base constructor creates the table
 * through InitializeHolder before this constructor adds the label. Column widths are recomputed on
 * every resize and whenever the label is hidden or the input width changes. The input column gets
 * InputWidth, capped at the container width, and the label column takes the rest. Inverted layout
 * swaps the two columns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Utils;

namespace VelnoTro.Controls
{
    public abstract class LabelledInputContainer :
        InputContainer
    {
        protected LabelledInputContainer()
        {
            // Runs after the base constructor has created the table, so the label can be placed in
            // GridPanel.
            SetupLabel();
            SetColumnWidths();
        }

        protected Control Lbl;

        protected override void InitializeHolder()
        {
            Holder = new TableLayoutPanel();
            ConfigureGridPanel((TableLayoutPanel)Holder);
            // Keeps the column widths in step with the container's size.
            SizeChanged += LabelledInputContainerSizeChanged;
        }

        void LabelledInputContainerSizeChanged(object sender, EventArgs e)
        {
            try
            {
                SetColumnWidths();
            }
            catch
            {
            }
        }

        #region TableLayout panel
        private void ConfigureGridPanel(TableLayoutPanel argGridPanel)
        {
            argGridPanel.Parent = this;
            argGridPanel.Location = new Point(0, 0);
            argGridPanel.Dock = DockStyle.Fill;
            argGridPanel.RowCount = 1;
            argGridPanel.ColumnCount = 2;
            // Both columns start at 50 percent; SetColumnWidths later switches them to absolute
            // widths.
            argGridPanel.ColumnStyles.Add(
                new ColumnStyle(SizeType.Percent, 50F)
                );
            argGridPanel.ColumnStyles.Add(
                new ColumnStyle(SizeType.Percent, 50F)
                );
            argGridPanel.Margin = new Padding(0);
            argGridPanel.Padding = new Padding(0);
            argGridPanel.BringToFront();
        }
        #endregion

        #region Label logic

        private void SetupLabel()
        {
            CreateLabelComponent();
            ConfigureLabelGeneric();
        }

        protected abstract void CreateLabelComponent();

        protected TableLayoutPanel GridPanel
        {
            get
            {
                return (TableLayoutPanel)Holder;
            }
        }

        private void ConfigureLabelGeneric()
        {
            Lbl.Parent = GridPanel;

            var pos = new TableLayoutPanelCellPosition(GetLabelColumn(), 0);
            // The label is pinned to the column chosen by GetLabelColumn.
            GridPanel.SetCellPosition(Lbl, pos);
            Lbl.Dock = DockStyle.Fill;
            RequiredLabelFormatting();
            BindLabelMouseEvents(InternalTaggedElementEvent,
                                 InternalClearStatusLineEvent);
        }

        public virtual void BindLabelMouseEvents(EventHandler taggedElementEvent,
                                                 EventHandler clearStatusLineEvent)
        {
            BindMouseEventsGeneric(Lbl, taggedElementEvent, clearStatusLineEvent);
        }

        string _labelText;

        protected void SetLabelText(string s)
        {
            // The text is stored even when there is no label control yet, so
            // RequiredLabelFormatting can reapply it later.
            _labelText = s;
            if (Lbl == null) return;
            Lbl.Text = s;
            RequiredLabelFormatting();
        }

        private void RequiredLabelFormatting()
        {
            // Reapplies the stored text, which is still null when this runs during construction.
            // The font is reset to a regular style of the same family and size.
            Lbl.Text = _labelText;
            Lbl.Font = new Font(Lbl.Font.FontFamily.Name,
                                Lbl.Font.Size,
                                FontStyle.Regular);
        }
        #endregion

        #region Label hiding logic

        private bool _labelHidden;

        private int GetLabelColumn()
        {
            return _invertedLayout ? 1 : 0;
        }

        private int GetInputColumn()
        {
            return _invertedLayout ? 0 : 1;
        }

        private int GetLabelColumnWidth()
        {
            // Example: width 300 with InputWidth 120 gives the input 120 and the label
            // GridPanel.Width − 120, about 180 with the panel docked to fill. A hidden label
            // always gets 0.
            int w = LabelHidden ? 0 : GridPanel.Width - GetInputColumnWidth();
            return w;
        }

        private int GetInputColumnWidth()
        {
            // A container narrower than InputWidth gives its whole width to the input: a width of
            // 100 yields 100 and leaves the label nothing.
            return Math.Min(InputWidth, Width);
        }

        private bool _invertedLayout = false;

        private void SetColumnWidths()
        {
            var tp = (TableLayoutPanel)Holder;

            int lblColumn = GetLabelColumn();
            // Both columns become absolute, so the table no longer splits space by percent.
            tp.ColumnStyles[lblColumn].SizeType = SizeType.Absolute;
            tp.ColumnStyles[lblColumn].Width
                = GetLabelColumnWidth();

            int inputColumn = GetInputColumn();
            tp.ColumnStyles[inputColumn].SizeType = SizeType.Absolute;
            tp.ColumnStyles[inputColumn].Width
                = GetInputColumnWidth();
        }

        public bool LabelHidden
        {
            get
            {
                return _labelHidden;
            }
            set
            {
                _labelHidden = value;
                SetColumnWidths();
            }
        }

        public void HideLabel()
        {
            LabelHidden = true;
            SetColumnWidths();
        }

        int _inputWidth = 120;

        public virtual int InputWidth
        {
            get
            {
                return _inputWidth;
            }
            set
            {
                _inputWidth = value;
                // Setting the width re-lays out the columns at once.
                SetColumnWidths();
            }
        }

        #endregion

        public virtual bool InvertedLayout
        {
            get
            {
                return _invertedLayout;
            }
        }

        public void SetControlInversion(bool v)
        {
            // Only the flag changes here; the column widths follow on the next SetColumnWidths
            // call.
            _invertedLayout = v;
        }

    }
}
