/*
 * A fixed-size dialog centred on screen with a message label and an Abort button; the button only
 * raises AbortClicked with the form as sender, so closing or stopping is left to the handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UpdateBroker
{
  /// <summary>
  /// Small window that shows what the broker is waiting for, with a button to stop waiting.
  /// </summary>
  public class WaitForm : Form
  {
    readonly Label  _message = new Label();
    readonly Button _abort   = new Button();

    public event EventHandler AbortClicked;

    public WaitForm()
    {
      Text            = "VelnoTro update";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition   = FormStartPosition.CenterScreen;
      MaximizeBox     = false;
      MinimizeBox     = false;
      ClientSize      = new Size(360, 110);

      _message.SetBounds(12, 12, 336, 50);
      _message.TextAlign = ContentAlignment.MiddleCenter;

      _abort.Text = "Abort";
      _abort.SetBounds(142, 72, 76, 26);
      _abort.Click += (s, e) => AbortClicked?.Invoke(this, e);

      Controls.Add(_message);
      Controls.Add(_abort);
    }

    public string Msg
    {
      get => _message.Text;
      set => _message.Text = value;
    }

    /// <summary>
    /// Hiding the button leaves AbortClicked subscribed, but nothing on the form can raise it then.
    /// </summary>
    public bool AbortButtonVisible
    {
      get => _abort.Visible;
      set => _abort.Visible = value;
    }
  }
}
