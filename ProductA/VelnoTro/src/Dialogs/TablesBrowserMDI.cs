/*
 * MDI frame that, on loading, opens one tables browser as its maximized child window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Dialogs;

namespace VelnoTro.TablesBrowser
{
    /// <summary>
    /// Debugging view of the tables browser: the browser opened as a child window of an MDI frame.
    /// </summary>
    public class TablesBrowserMDI : Form
    {
        public TablesBrowserMDI()
        {
            InitializeComponent();
        }

        private void TablesBrowserMDILoad(object sender, EventArgs e)
        {
            // Setting MdiParent needs IsMdiContainer, which InitializeComponent sets before Load
            // can fire.
            var browser = new TablesBrowserForm { MdiParent = this, WindowState = FormWindowState.Maximized };
            browser.Show();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // TablesBrowserMDI
            // 
            ClientSize = new Size(900, 650);
            IsMdiContainer = true;
            Name = "TablesBrowserMDI";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "TablesBrowser (MDI)";
            Load += TablesBrowserMDILoad;
            ResumeLayout(false);
        }
    }
}
