/*
 * Builds an 11-by-11 TableLayoutPanel grid. Header labels come from InitializeComponent, and an
 * 8-by-8 block of white cell labels is added at panel rows and columns 3 to 10. Public setters
 * write the header text and one cell value that is repeated in every cell. YearsInRows changes the
 * layout only by sizing rows and columns to zero or back, so no controls are added or removed
 * after construction. Text set on any label therefore survives a layout switch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TablePreview
{
	public partial class TablePreviewComponentYR : UserControl
	{

		/// <summary>
		/// Z is the width or height given to a row or column to hide it.
		/// </summary>
		const int Z = 0;
		const int B = 22;  //box width, height
		const SizeType Sta = SizeType.Absolute;
		const SizeType Stp = SizeType.Percent;
		/// <summary>
		/// Every visible percent row or column gets this same weight, so they share the leftover
		/// space equally; with two visible, each takes half.
		/// </summary>
		const float H = 12.5f; //box width, height when not years in rows
        
		/// <summary>
		/// Element [i, j] sits at panel column j + 3, row i + 3, so [0, 0] is the first cell after
		/// the three header columns and rows.
		/// </summary>
		readonly Label[,] _labelsArray;

		private string _cellvalue = "";
		private bool _yearsInRows = false;

		public TablePreviewComponentYR()
		{
			InitializeComponent();
			// Replaces the Single cell border set in InitializeComponent, so no cell borders are
			// drawn.
			this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.None;
			_labelsArray = new Label[8, 8];
			for (int i = 0; i < 8; i++) {
				for (int j = 0; j < 8; j++) {
					Label l = new Label();
					l.Dock = DockStyle.Fill;
					l.TextAlign = ContentAlignment.MiddleCenter;
					l.BackColor = Color.White;
					l.Margin = new Padding(0);
					_labelsArray[i, j] = l;
					tableLayoutPanel1.Controls.Add(_labelsArray[i, j], j + 3, i + 3);
				}
			}
			// Matches the false default of _yearsInRows. Without this call every designer row and
			// column would show at once.
			SetYearsInCols();
		}



		public string coleqname
		{
			get { return label1.Text; }
			set { label1.Text = value; }
		}

		public string coleq1
		{
			get { return label2.Text; }
			set { label2.Text = value; }
		}

		public string coleq2
		{
			get { return label3.Text; }
			set { label3.Text = value; }
		}

		public string coleq3
		{
			get { return label4.Text; }
			set { label4.Text = value; }
		}

		public string coleq4
		{
			get { return label5.Text; }
			set { label5.Text = value; }
		}

		public string roweqname
		{
			get { return label901.Text; }
			set { label901.Text = value; }
		}

		public string roweq1
		{
			get { return label902.Text; }
			set { label902.Text = value; }
		}

		public string roweq2
		{
			get { return label903.Text; }
			set { label903.Text = value; }
		}

		public string roweq3
		{
			get { return label904.Text; }
			set { label904.Text = value; }
		}

		public string roweq4
		{
			get { return label905.Text; }
			set { label905.Text = value; }
		}


		public string cellvalue
		{
			get { return _cellvalue; }
			set
			{
				_cellvalue = value;
				Setval(value);
				// Each set also clears label6, the corner label spanning the three header rows and
				// columns.
				label6.Text = "";
			}
		}

		private void Setval(string s)
		{
			foreach (Label lab in _labelsArray) {
				lab.Text = s;
			}
		}


		public void SetRowEq(string roweq)
		{
			// Split() with no arguments breaks on whitespace. Words past the fourth are ignored,
			// and with fewer words the remaining labels keep their old text. Two spaces in a row
			// give an empty word, so "a  b" sets roweq1 to "a", roweq2 to "" and roweq3 to "b".
			string[] ra = roweq.Split();
			int c = ra.Length;
			if (c > 0) {
				roweq1 = ra[0];
			}

			if (c > 1) {
				roweq2 = ra[1];
			}

			if (c > 2) {
				roweq3 = ra[2];
			}

			if (c > 3) {
				roweq4 = ra[3];
			}
		}

		public void SetRows(string rownames)
		{
			// Splits like SetRowEq, over the eight header labels in panel column 2. In the column
			// layout only the first two stay visible, because rows 5 to 10 are collapsed.
			string[] ra = rownames.Split();
			int c = ra.Length;
			if (c > 0) {
				label906.Text = ra[0];
			}

			if (c > 1) {
				label907.Text = ra[1];
			}

			if (c > 2) {
				label908.Text = ra[2];
			}

			if (c > 3) {
				label909.Text = ra[3];
			}

			if (c > 4) {
				label9010.Text = ra[4];
			}

			if (c > 5) {
				label9011.Text = ra[5];
			}

			if (c > 6) {
				label9012.Text = ra[6];
			}

			if (c > 7) {
				label9013.Text = ra[7];
			}
		}

		public void SetColEq(string coleq)
		{
			// These four labels sit in panel row 1, each spanning two grid columns. The row layout
			// hides them by collapsing that row.
			string[] ca = coleq.Split();
			int c = ca.Length;
			if (c > 0) {
				coleq1 = ca[0];
			}

			if (c > 1) {
				coleq2 = ca[1];
			}

			if (c > 2) {
				coleq3 = ca[2];
			}

			if (c > 3) {
				coleq4 = ca[3];
			}
		}

		public void SetCols(string colnames)
		{
			// Fills the eight labels in panel row 2. In the row layout only the first two, in
			// columns 3 and 4, stay visible.
			string[] ca = colnames.Split();
			int c = ca.Length;
			if (c > 0) {
				label7.Text = ca[0];
			}

			if (c > 1) {
				label8.Text = ca[1];
			}

			if (c > 2) {
				label9.Text = ca[2];
			}

			if (c > 3) {
				label10.Text = ca[3];
			}

			if (c > 4) {
				label11.Text = ca[4];
			}

			if (c > 5) {
				label12.Text = ca[5];
			}

			if (c > 6) {
				label13.Text = ca[6];
			}

			if (c > 7) {
				label14.Text = ca[7];
			}
		}

		private void SetYearsInCols()
		{
			TableLayoutPanel p = tableLayoutPanel1;
			// Collapses grid rows 5 to 10 and column 1, which holds the roweq labels. It then
			// restores columns 5 to 10 to equal percent widths and shows row 1 again. Rows 3 and 4
			// are never changed, so two grid rows by eight columns remain.
			p.RowStyles[5].SizeType = SizeType.Absolute;
			p.RowStyles[5].Height = Z;
			p.RowStyles[6].SizeType = SizeType.Absolute;
			p.RowStyles[6].Height = Z;
			p.RowStyles[7].SizeType = SizeType.Absolute;
			p.RowStyles[7].Height = Z;
			p.RowStyles[8].SizeType = SizeType.Absolute;
			p.RowStyles[8].Height = Z;
			p.RowStyles[9].SizeType = SizeType.Absolute;
			p.RowStyles[9].Height = Z;
			p.RowStyles[10].SizeType = SizeType.Absolute;
			p.RowStyles[10].Height = Z;
			p.ColumnStyles[1].SizeType = SizeType.Absolute;
			p.ColumnStyles[1].Width = Z;
			p.ColumnStyles[5].SizeType = SizeType.Percent;
			p.ColumnStyles[5].Width = H;
			p.ColumnStyles[6].SizeType = SizeType.Percent;
			p.ColumnStyles[6].Width = H;
			p.ColumnStyles[7].SizeType = SizeType.Percent;
			p.ColumnStyles[7].Width = H;
			p.ColumnStyles[8].SizeType = SizeType.Percent;
			p.ColumnStyles[8].Width = H;
			p.ColumnStyles[9].SizeType = SizeType.Percent;
			p.ColumnStyles[9].Width = H;
			p.ColumnStyles[10].SizeType = SizeType.Percent;
			p.ColumnStyles[10].Width = H;
			p.RowStyles[1].SizeType = SizeType.Absolute;
			p.RowStyles[1].Height = 22;
		}


		private void SetYearsInRows()
		{
			TableLayoutPanel p = tableLayoutPanel1;
			// Does the reverse of SetYearsInCols. Columns 5 to 10 and row 1 collapse, while rows 5
			// to 10 and column 1 return, leaving eight grid rows by columns 3 and 4. Column 0,
			// holding label901, stays visible in both layouts.
			p.ColumnStyles[5].SizeType = SizeType.Absolute;
			p.ColumnStyles[5].Width = Z;
			p.ColumnStyles[6].SizeType = SizeType.Absolute;
			p.ColumnStyles[6].Width = Z;
			p.ColumnStyles[7].SizeType = SizeType.Absolute;
			p.ColumnStyles[7].Width = Z;
			p.ColumnStyles[8].SizeType = SizeType.Absolute;
			p.ColumnStyles[8].Width = Z;
			p.ColumnStyles[9].SizeType = SizeType.Absolute;
			p.ColumnStyles[9].Width = Z;
			p.ColumnStyles[10].SizeType = SizeType.Absolute;
			p.ColumnStyles[10].Width = 0;
			p.RowStyles[1].SizeType = SizeType.Absolute;
			p.RowStyles[1].Height = Z;
			p.RowStyles[5].SizeType = SizeType.Percent;
			p.RowStyles[5].Height = H;
			p.RowStyles[6].SizeType = SizeType.Percent;
			p.RowStyles[6].Height = H;
			p.RowStyles[7].SizeType = SizeType.Percent;
			p.RowStyles[7].Height = H;
			p.RowStyles[8].SizeType = SizeType.Percent;
			p.RowStyles[8].Height = H;
			p.RowStyles[9].SizeType = SizeType.Percent;
			p.RowStyles[9].Height = H;
			p.RowStyles[10].SizeType = SizeType.Percent;
			p.RowStyles[10].Height = H;
			p.ColumnStyles[1].SizeType = SizeType.Absolute;
			p.ColumnStyles[1].Width = 22;
		}

		public bool YearsInRows
		{
			get { return _yearsInRows; }
			set
			{
				// Assigning the current value again just reapplies the same sizes.
				_yearsInRows = value;
				if (value) {
					SetYearsInRows();
				} else {
					SetYearsInCols();
				}
			}
		}

		public static void TestComponent()
		{
			// Shows the control filled with sample text on a modal form. ShowDialog blocks until
			// the form closes.
			Form f = new Form();
			TablePreviewComponentYR ucl = new TablePreviewComponentYR();
			f.Controls.Add(ucl);
			ucl.Dock = DockStyle.Fill;
			f.Size = new Size(800, 300);
			ucl.cellvalue = "mean";
			ucl.SetRowEq("year1 year2 year3 year4");
			ucl.SetRows("male female male female male female male female");
			ucl.SetColEq("year1 year2 year3 year4");
			ucl.SetCols("urban rural urban rural urban rural urban rural");
			ucl.YearsInRows = false;
			f.ShowDialog();
		}

	}
}
