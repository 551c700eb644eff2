/*
 * Shows a modal dialog for editing a map from integer values to text labels in a two-column grid.
 * EditLabels builds the form, shows it modally and, on OK, hands back the form's Label and
 * ValueLabels through its ref parameters. The constructor fills the grid from the dictionary. Save
 * checks every row with ValidateValueLabels before rebuilding the dictionary from the grid, and
 * sets DialogResult to OK only when that check passes. When editing is turned off, the grid is
 * disabled and painted in the control color, and its earlier colors are kept so they can be
 * restored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using DSContainer.Browser.Managers;

namespace DSContainer.Browser
{
	public class LabelsEditor : Form
	{
		private const int VALUE_COLUMN_INDEX = 0;
		private const int LABEL_COLUMN_INDEX = 1;

		private string Label { get; set; }

		private Dictionary<int, string> ValueLabels { get; set; }

		private readonly bool AreValueLabelsEditable;

		/// <summary>
		/// These hold the grid colors captured when editing is turned off, so
		/// EnableValueLabels(true) can put them back. colorsHasBeenSaved tells whether they hold
		/// such colors.
		/// </summary>
		private Color savedGridValueLabelsBackColor;
		private Color savedGridValueLabelsCellBackColor;
		private bool colorsHasBeenSaved = false;
		readonly Color HIDE_COLOR = Color.FromKnownColor(KnownColor.Control);


		private HotkeyManager _formKeys;
		private System.ComponentModel.IContainer components;
		private DataGridView gridValueLabels;
		private DataGridViewTextBoxColumn Value;
		private DataGridViewTextBoxColumn ValueLabelLabel;
		private Label valueLabelsLabel;
		private Button cancel;
		private Button save;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

		/// <summary>
		/// InitializeComponent has to run first, because localization, the title and population all
		/// use the controls it creates.
		/// </summary>
		private LabelsEditor(string label, Dictionary<int, string> valueLabels, bool areValueLabelsEditable)
		{
			InitializeComponent();

			InitKeyManagers();
			LocalizeControls();
			SetTitle();

			Label = label;
			ValueLabels = valueLabels;
			AreValueLabelsEditable = areValueLabelsEditable;

			EnableValueLabels(areValueLabelsEditable);
			PopulateLabels();

			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Returns true and overwrites both ref arguments only when the dialog ends with OK.
		/// Escape, Cancel or closing the window leave them untouched. Label is handed back exactly
		/// as received, since nothing in the form changes it.
		/// </summary>
		public static bool EditLabels(IDialogOwner owner, ref string label, ref Dictionary<int, string> valueLabels, bool areValueLabelsEditable)
		{
			LabelsEditor editor = new LabelsEditor(label, valueLabels, areValueLabelsEditable);
			if (owner != null)
			{
				editor.RightToLeft = owner.RightToLeft;
				editor.RightToLeftLayout = owner.RightToLeftLayout;
			}
			DialogResult dialogResult = editor.ShowDialog(owner);

			if (DialogResult.OK == dialogResult)
			{
				label = editor.Label;
				valueLabels = editor.ValueLabels;
				return true;
			}

			return false;
		}

		private void PopulateLabels()
		{
			if (ValueLabels == null)
			{
				return;
			}

			// Each pair becomes one row, with the key in the Value column and the text in the
			// Label column. A null dictionary leaves the grid empty.
			gridValueLabels.Rows.Clear();
			int rowIndex;

			//Populating the datagrid:
			foreach (KeyValuePair<int, string> item in ValueLabels)
			{
				rowIndex = gridValueLabels.Rows.Add();
				gridValueLabels[VALUE_COLUMN_INDEX, rowIndex].Value = item.Key;
				gridValueLabels[LABEL_COLUMN_INDEX, rowIndex].Value = item.Value;
			}
		}

		private void LocalizeControls()
		{
			save.Text = GetLabel("Save");
			cancel.Text = GetLabel("Cancel");
			valueLabelsLabel.Text = GetLabel("ValueLabels");
			gridValueLabels.Columns[0].HeaderText = GetLabel("ValueLabelValue");
			gridValueLabels.Columns[1].HeaderText = GetLabel("ValueLabelLabel");
		}

		private void SetTitle()
		{
			Text = GetLabel("Title");
		}

		private void save_Click(object sender, EventArgs e)
		{
			Save();
		}

		private void Save()
		{
			if (!ValidateValueLabels())
			{
				gridValueLabels.Focus();
				return;
			}
			// labelText holds the Value column and valueText holds the Label column. Rows with
			// both cells blank are skipped, including the new-row placeholder, whose null cells
			// convert to an empty string. A repeated key keeps the label from its last row, so
			// rows 1/"A" and 1/"B" give {1: "B"}.
			Dictionary<int, string> result = new Dictionary<int, string>();
			for (int i = 0; i < gridValueLabels.Rows.Count; i++)
			{
				string labelText = Convert.ToString(gridValueLabels[VALUE_COLUMN_INDEX, i].Value).Trim();
				string valueText = Convert.ToString(gridValueLabels[LABEL_COLUMN_INDEX, i].Value).Trim();
				if (string.Empty == labelText && string.Empty == valueText)
				{
					continue;
				}
				result[Convert.ToInt32(labelText)] = valueText;
			}
			// If every row is blank, ValueLabels keeps the dictionary that was passed in, which
			// may be null, instead of becoming empty.
			if (result.Count > 0)
			{
				ValueLabels = result;
			}
			// Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Turning editing off stores the current colors before painting over them. Turning it on
		/// restores them only if they were stored, then clears the flag.
		/// </summary>
		private void EnableValueLabels(bool enable)
		{
			if (enable)
			{
				if (colorsHasBeenSaved)
				{
					gridValueLabels.BackgroundColor = savedGridValueLabelsBackColor;
					gridValueLabels.DefaultCellStyle.BackColor = savedGridValueLabelsCellBackColor;
				}
				gridValueLabels.Enabled = true;
				colorsHasBeenSaved = false;
			}
			else
			{
				gridValueLabels.Enabled = false;
				colorsHasBeenSaved = true;
				savedGridValueLabelsBackColor = gridValueLabels.BackgroundColor;
				savedGridValueLabelsCellBackColor = gridValueLabels.DefaultCellStyle.BackColor;
				gridValueLabels.BackgroundColor = HIDE_COLOR;
				gridValueLabels.DefaultCellStyle.BackColor = HIDE_COLOR;
			}
		}

		private void InitKeyManagers()
		{
			// These keys are handled through form_KeyDown, which gets them before the controls do
			// because KeyPreview is set.
			_formKeys = new HotkeyManager
			{
				{ Keys.Escape, () => Close() },
				{ Keys.V | Keys.Alt, () => gridValueLabels.Focus() },
			};
		}

		private void form_KeyDown(object sender, KeyEventArgs e)
		{
			_formKeys.ProcessEvent(sender, e);
		}

		private void form_Shown(object sender, EventArgs e)
		{
			gridValueLabels.Focus();
		}

		private bool ValidateValueLabels()
		{
			// Checks rows in order and stops at the first bad one: it selects the offending cell,
			// shows a warning and returns false. A row passes if both cells are blank, or if Value
			// holds an integer and Label holds nonempty text.
			for (int i = 0; i < gridValueLabels.Rows.Count - 1; i++) //ignore last empty row
			{
				string labelText = Convert.ToString(gridValueLabels[VALUE_COLUMN_INDEX, i].Value).Trim();
				string valueText = Convert.ToString(gridValueLabels[LABEL_COLUMN_INDEX, i].Value).Trim();
				if (string.Empty == labelText && string.Empty == valueText)
				{
					continue;
				}
				if (string.Empty == labelText)
				{
					gridValueLabels.CurrentCell = gridValueLabels[VALUE_COLUMN_INDEX, i];
					MessageBoxEx.Show(this, GetLabel("EnterValueNumber"), GetLabel("Warning"));
					return false;
				}
				int value;
				if (!int.TryParse(labelText, out value))
				{
					gridValueLabels.CurrentCell = gridValueLabels[VALUE_COLUMN_INDEX, i];
					MessageBoxEx.Show(this, GetLabel("EnterIntegerValue"), GetLabel("Warning"));
					return false;
				}
				if (string.Empty == valueText)
				{
					gridValueLabels.CurrentCell = gridValueLabels[LABEL_COLUMN_INDEX, i];
					MessageBoxEx.Show(this, GetLabel("EnterLabelForValue"), GetLabel("Warning"));
					return false;
				}
			}

			return true;
		}

		private static string GetLabel(string key)
		{
			// Looks the key up in the LabelsEditor section of the localized interface texts and
			// turns literal backslash-n sequences into real line breaks.
			return VelnoTro.Local.TEXT.GetValue("Interface", "LabelsEditor", key).Replace(@"\n", "\n");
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.gridValueLabels = new System.Windows.Forms.DataGridView();
			this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ValueLabelLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.valueLabelsLabel = new System.Windows.Forms.Label();
			this.cancel = new System.Windows.Forms.Button();
			this.save = new System.Windows.Forms.Button();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridValueLabels)).BeginInit();
			this.SuspendLayout();
			// 
			// gridValueLabels
			// 
			this.gridValueLabels.AllowUserToResizeRows = false;
			this.gridValueLabels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridValueLabels.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.gridValueLabels.BackgroundColor = System.Drawing.Color.MintCream;
			this.gridValueLabels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridValueLabels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Value,
            this.ValueLabelLabel});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.MintCream;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridValueLabels.DefaultCellStyle = dataGridViewCellStyle1;
			this.gridValueLabels.Location = new System.Drawing.Point(124, 12);
			this.gridValueLabels.MultiSelect = false;
			this.gridValueLabels.Name = "gridValueLabels";
			this.gridValueLabels.RowHeadersVisible = false;
			this.gridValueLabels.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			this.gridValueLabels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.gridValueLabels.Size = new System.Drawing.Size(424, 135);
			this.gridValueLabels.TabIndex = 12;
			// 
			// Value
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.Value.DefaultCellStyle = dataGridViewCellStyle2;
			this.Value.FillWeight = 25F;
			this.Value.HeaderText = "Value";
			this.Value.Name = "Value";
			// 
			// ValueLabelLabel
			// 
			this.ValueLabelLabel.HeaderText = "Label";
			this.ValueLabelLabel.Name = "ValueLabelLabel";
			// 
			// valueLabelsLabel
			// 
			this.valueLabelsLabel.Location = new System.Drawing.Point(15, 74);
			this.valueLabelsLabel.Name = "valueLabelsLabel";
			this.valueLabelsLabel.Size = new System.Drawing.Size(100, 13);
			this.valueLabelsLabel.TabIndex = 16;
			this.valueLabelsLabel.Text = "Value Labels:";
			this.valueLabelsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cancel
			// 
			this.cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(366, 170);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(75, 23);
			this.cancel.TabIndex = 14;
			this.cancel.Text = "Cancel";
			this.cancel.UseVisualStyleBackColor = true;
			// 
			// save
			// 
			this.save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.save.Location = new System.Drawing.Point(243, 170);
			this.save.Name = "save";
			this.save.Size = new System.Drawing.Size(75, 23);
			this.save.TabIndex = 13;
			this.save.Text = "Save";
			this.save.UseVisualStyleBackColor = true;
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// dataGridViewTextBoxColumn1
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewTextBoxColumn1.FillWeight = 25F;
			this.dataGridViewTextBoxColumn1.HeaderText = "Value";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 85;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.HeaderText = "Label";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.Width = 340;
			// 
			// LabelsEditor
			// 
			this.AcceptButton = this.save;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 203);
			this.Controls.Add(this.gridValueLabels);
			this.Controls.Add(this.valueLabelsLabel);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.save);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LabelsEditor";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "LabelsEditor";
			this.Shown += new System.EventHandler(this.form_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.form_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.gridValueLabels)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
