/*
 * Places a Ranger editor inside a BoxedInputContainer field. The field's string value is read from
 * and written to the editor, and the editor's change event is passed on as an input-text change.
 * InitializeInput creates the editor, so it must run before any other override that uses _editor.
 * AssignProperTexts looks up the field label, both column headers and the row-count label by
 * TagVelnotro and the parent module tag.
 */
#region Using

using VelnoTro.Controls.InputControls;
using System;
using VelnoTro.Local;

#endregion

namespace VelnoTro.Controls
{
    public class RangesMatrixInput : BoxedInputContainer
    {
        private Ranger _editor;
        private System.ComponentModel.IContainer components = null;

        public RangesMatrixInput()
        {
            InitializeComponent();
        }
        /// <summary>
        /// An empty value means a grid with no rows.
        /// </summary>
        public override string DefaultStringValue()
        {
            return String.Empty;

        }
        public override void SetStringValue(string v)
        {
            _editor.SetStringValue(v);
        }

        public override void AssignProperTexts()
        {
            // Without a tag there is nothing to look up, so the texts stay as they are.
            if (String.IsNullOrEmpty(TagVelnotro)) return;
            string mtag = ParentModuleTag();
            SetLabelText(TEXT.GetProperFieldAttribute(TagVelnotro, "label", mtag));
            _editor.FirstColumn = TEXT.GetProperFieldAttribute(TagVelnotro, "label1", mtag);
            _editor.SecondColumn = TEXT.GetProperFieldAttribute(TagVelnotro, "label2", mtag);
            _editor.LengthLabel = TEXT.GetProperFieldAttribute(TagVelnotro, "lengthLabel", mtag);
            // Runs validation again once the headers are set, so the grid's error marks are
            // refreshed.
            _editor.Revalidate();
        }

        public override void InitializeInput()
        {
            _editor = new Ranger();
            _editor.Location = new System.Drawing.Point(3, 3);
            _editor.Size = new System.Drawing.Size(200, 200);
            // The container's minimum size keeps room for the editor's grid.
            MinimumSize = new System.Drawing.Size(200, 314);
            ActiveInput = _editor;
            SizeChanged += NumericMatrixInput_SizeChanged;
            _editor.StringValueChanged += _editor_StringValueChanged;
        }

        private void _editor_StringValueChanged(object sender, EventArgs e)
        {
            // Passes the editor's change on to the container's text-change handling.
            InputTextChangedHandler(this, new EventArgs());
        }

        private void NumericMatrixInput_SizeChanged(object sender, EventArgs e)
        {
        }
        public override string GetStringValue()
        {
            return _editor.GetStringValue();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "NumericMatrixInput";
            this.Size = new System.Drawing.Size(673, 240);
            this.ResumeLayout(false);
        }

    }
}
