using System.Windows.Forms;
using System.ComponentModel;
using VelnoTro.Utils;

namespace VelnoTro.Core.Invisible
{
    public partial class InetConnectionMonitor
    {
        private System.ComponentModel.IContainer components;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
