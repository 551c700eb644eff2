/*
 * Overlays a centered, silver hint label on a control. The label is made a child of that control
 * and is re-centered whenever the control resizes or the hint text changes. It is hidden as soon
 * as the control is clicked or gains focus. No handler here makes it visible again; the owner does
 * that through ShowHintLabel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelnoTro.Controls
{
    public class HintDecorator
    {
        static readonly Color HintForeColor = Color.Silver;

        readonly Label _hintLabel = new Label();

        public HintDecorator(Control control)
        {
            _hintLabel.AutoSize = true;
            _hintLabel.BackColor = Color.Transparent;
            _hintLabel.Font = new Font("Microsoft Sans Serif", 15.75F,
                                       FontStyle.Regular,
                                       GraphicsUnit.Point, ((Byte)(0)));
            _hintLabel.ForeColor = HintForeColor;
            _hintLabel.TextAlign = ContentAlignment.MiddleCenter;

            // Parenting the label to the control draws it inside the control's client area, and
            // lets the constructor subscribe to the control's events through Parent.
            _hintLabel.Parent = control;

            _hintLabel.Parent.SizeChanged += ParentSizeChanged;
            _hintLabel.Parent.MouseClick += ParentMouseClick;
            _hintLabel.Parent.GotFocus += ParentGotFocus;
        }

        public void ShowHintLabel()
        {
            _hintLabel.Visible = true;
        }

        public void HideHintLabel()
        {
            _hintLabel.Visible = false;
        }

        public String HintText
        {
            get
            {
                return _hintLabel.Text;
            }
            set
            {
                _hintLabel.Text = value;
                // The label is AutoSize, so its width changes with its text and it must be
                // re-centered.
                RefreshLabelPosition();
            }
        }

        public void SetColor(Color color)
        {
            _hintLabel.ForeColor = color;
        }

        public Font HintFont
        {
            get
            {
                return _hintLabel.Font;
            }
            set
            {
                _hintLabel.Font = value;
            }
        }

        void ParentGotFocus(object sender, EventArgs e)
        {
            HideHintLabel();
        }

        void ParentMouseClick(object sender, MouseEventArgs e)
        {
            HideHintLabel();
        }

        void ParentSizeChanged(object sender, EventArgs e)
        {
            RefreshLabelPosition();
        }

        void RefreshLabelPosition()
        {
            CenterControlInParent(_hintLabel);
        }

        void CenterControlInParent(Control control)
        {
            if (control == null) return;
            if (control.Parent == null) return;
            // Integer arithmetic: a 201-pixel parent and an 80-pixel label give Left = 121 / 2 =
            // 60. A label wider than its parent gets a negative offset and extends past both
            // edges.
            control.Left = Convert.ToInt32((control.Parent.Width -
                                            control.Width) / 2);
            control.Top = Convert.ToInt32((control.Parent.Height -
                                           control.Height) / 2);
        }
    }
}
