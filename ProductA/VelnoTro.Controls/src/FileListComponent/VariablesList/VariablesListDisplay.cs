/*
 * Shows one dataset's variables in a two-column grid of names and labels, rebuilt from scratch on
 * each load. SetDataset stores the dataset through the CurrentDataset setter, which calls
 * LoadVariables to reset the columns and add one MintCream row per variable that passes the filter
 * check. The control registers itself with VariablesDispatcher when constructed.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using Color = System.Drawing.Color;
 
namespace VelnoTro.FileListComponent.VariablesList
{
    public partial class VariablesListDisplay : UserControl,IVarlistAwareComponent
    {
        /// <summary>
        /// Lower bound in pixels for the name column; SetupVariablesGrid widens a narrower column,
        /// so 100 becomes 160, but leaves 200 as it is.
        /// </summary>
        const int MinWidthVarnames = 160;
        /// <summary>
        /// Section key passed to TEXT.GetInterface for every localized caption and header in this
        /// control.
        /// </summary>
        const string IniSection = "FILELIST_COMPONENT";


        readonly Label _hintLabel;
        
        readonly TextBox _filterTextBox;

        DataGridView VariablesGrid;

        /// <summary>
        /// The current dataset whose variables are shown, if any
        /// </summary>
        IDataset _currentDataset;

        string m_moduleTag;

        /// <summary>
        /// The current dataset whose variables are shown, if any
        /// </summary>
        IDataset CurrentDataset
        {
            get { return _currentDataset; }
            set
            {
                // The field must be set before LoadVariables runs, because LoadVariables reads the
                // dataset back through this property.
                _currentDataset = value;
                LoadVariables();

                // With no dataset the grid holds only its headers, and the caption falls back to a
                // localized constant.
                if (CurrentDataset == null)
                {
                    Text = TEXT.GetInterface(IniSection, "const_variables");
                }
            }
        }

        public VariablesListDisplay()
        {
            _hintLabel = null;
            _filterTextBox = null;

            // The grid is created here, so it exists before the control is registered as a
            // listener and before any SetDataset call reaches LoadVariables.
            InitializeComponent();
            VariablesDispatcher.RegisterVarListener(this);

        }

        public void SetModuleTag(string argModuleTag)
        {
            ModuleTag = argModuleTag;
        }

        public string ModuleTag
        {
            get { return m_moduleTag; }
            private set { m_moduleTag = value; }
        }

        public void SetDataset(IDataset d)
        {
            CurrentDataset = d;
        }

        public string VarCollectionID
        {
            get { return String.Empty; }
        }

        public void SetCollection(MetaVariablesCollection c)
        {
        }

        void SetupVariablesGrid()
        {
            VariablesGrid.Font = Configuration.GetVelnotroFont("Variables");
            // Rows and column setup are reset on every load, so a reload keeps no rows from the
            // previous dataset.
            VariablesGrid.Rows.Clear();
            VariablesGrid.ColumnCount = 2;
            VariablesGrid.Columns[0].HeaderText = TEXT.GetInterface(IniSection, "const_varname");
            VariablesGrid.Columns[1].HeaderText = TEXT.GetInterface(IniSection, "const_varlabel");

            if (VariablesGrid.Columns[0].Width < MinWidthVarnames)
            {
                VariablesGrid.Columns[0].Width = MinWidthVarnames;
            }
        }

        public void LoadVariables()
        {
            SetupVariablesGrid();
            ShowHintLabel();

            if (CurrentDataset != null)
            {
                foreach (IVariable v in CurrentDataset.GetAllVariables())
                {
                    if (WantVariableInGrid(v)) AddVariableToGrid(v);
                }

                if (_hintLabel != null)
                {
                    _hintLabel.Visible = false;
                }
            }

            if (_filterTextBox != null)
            {
                _filterTextBox.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private bool WantVariableInGrid(IVariable v)
        {
            // Matching is a case-insensitive substring search on label or name: with filter text
            // "inc", a variable named "Income" is kept. An empty filter keeps every variable.
            var text = "";
            if (_filterTextBox != null)
            {
                text = _filterTextBox.Text.ToLower();
            }

            if (text == "")
            {
                return true;
            }

            // A null label is skipped rather than lowercased, while VarName is lowercased without
            // a null check.
            if (v.VarLabel != null)
            {
                if (v.VarLabel.ToLower().Contains(text)) return true;
            }

            return v.VarName.ToLower().Contains(text);
        }

        private void AddVariableToGrid(IVariable v)
        {
            // Rows.Add(1) returns the index of the new row, which both cells below use.
            var index = VariablesGrid.Rows.Add(1);
            VariablesGrid[0, index].Value = v.VarName;
            VariablesGrid[1, index].Value = v.VarLabel;

            VariablesGrid[0, index].Style.BackColor = Color.MintCream;
            VariablesGrid[1, index].Style.BackColor = Color.MintCream;
            // Cell text color is copied from the grid, so only the background differs from the
            // grid default.
            VariablesGrid[0, index].Style.ForeColor = VariablesGrid.ForeColor;
            VariablesGrid[1, index].Style.ForeColor = VariablesGrid.ForeColor;
        }

        private void ShowHintLabel()
        {
            if (_hintLabel != null)
            {
                _hintLabel.Visible = true;
                _hintLabel.Parent = VariablesGrid;
                // Centers the label over the grid with integer division: a grid width of 150 and a
                // label width of 50 give a Left of 50.
                _hintLabel.Left = Convert.ToInt32((VariablesGrid.Width - _hintLabel.Width)/2);
                _hintLabel.Top = Convert.ToInt32((VariablesGrid.Height - _hintLabel.Height)/2);
                _hintLabel.ForeColor = Color.Silver;
            }
        }
    }
}

#region Designer generated code
namespace VelnoTro.FileListComponent.VariablesList
{
    partial class VariablesListDisplay
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Only designer components are released here, and the base class disposes the child
            // grid.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing ); 
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.VariablesGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.VariablesGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // VariablesGrid
            // 
            this.VariablesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.VariablesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VariablesGrid.Location = new System.Drawing.Point(0, 0);
            this.VariablesGrid.Name = "VariablesGrid";
            this.VariablesGrid.Size = new System.Drawing.Size(150, 150);
            this.VariablesGrid.TabIndex = 0;
            // 
            // VariablesListDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.VariablesGrid);
            this.Name = "VariablesListDisplay";
            ((System.ComponentModel.ISupportInitialize)(this.VariablesGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
#endregion
