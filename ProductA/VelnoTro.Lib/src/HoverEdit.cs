/*
 * A TextBox that shows a picture at its right edge while the mouse is over a non-empty box, and
 * raises PictureClick when that picture is clicked. The picture is a child control, square with
 * the box's initial height and anchored top-right. Leaving the text box hides it unless the cursor
 * moved onto the picture itself; leaving the picture also hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Lib.Properties;

namespace VelnoTro.Lib
{
	public class HoverEdit: System.Windows.Forms.TextBox
	{
        public event EventHandler PictureClick;

		private IContainer components;

		private readonly PictureBox _picture = new PictureBox();
		
        public HoverEdit()
		{
			InitializeComponent();
			InitializePicture();

			MouseEnter += HoverEdit_MouseEnter;
			MouseLeave += HoverEdit_MouseLeave;
		}

		private void InitializePicture()
		{
			var h = Height;
		    _picture.Parent = this;
		    _picture.Visible = false;
		    // The size uses Height at construction time, so later height changes do not resize the
		    // picture.
		    _picture.Size = new Size(h, h);
		    _picture.SizeMode = PictureBoxSizeMode.CenterImage;
		    _picture.Image = Resources.view.ToBitmap();
		    _picture.Font = new Font(_picture.Font.FontFamily, 6f);
		    // The right anchor keeps the picture at the right edge when the box's width changes.
		    _picture.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		    _picture.Location = new Point(ClientSize.Width - h, -1);
		    _picture.TabStop = false;
		    _picture.MouseLeave += PictureMouseLeave;
		    _picture.Click += ReactPictureClick;

		}

		private void PictureMouseLeave(object sender, EventArgs e)
		{
			_picture.Visible = false;
		}

		private void HoverEdit_MouseLeave(object sender, EventArgs e)
		{
			// The cursor position is checked because the parent gets MouseLeave when the pointer
			// moves onto a child control.
			var p = PointToClient(Cursor.Position);
			var ctl = GetChildAtPoint(p);
			if (null != ctl && ctl.Equals(_picture))
			{
				return;
			}
			_picture.Visible = false;
		}

		private void HoverEdit_MouseEnter(object sender, EventArgs e)
		{
			// An empty box shows no picture.
			if (!string.IsNullOrEmpty(Text))
				_picture.Visible = true;
		}

		private void ReactPictureClick(object sender, EventArgs e)
		{
            PictureClick?.Invoke(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && null != components)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
        }
	}
}
