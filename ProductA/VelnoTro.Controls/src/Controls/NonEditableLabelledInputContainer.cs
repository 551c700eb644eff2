/*
 * Uses a plain, non-editable label and makes it act as part of the input. A click on the label
 * becomes a synthetic left click on ActiveInput, sent through the Win32 SendMessage call. The
 * label text comes from the localized "label" attribute of the input's tag.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Local;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace VelnoTro.Controls
{
    public abstract class NonEditableLabelledInputContainer
        : LabelledInputContainer
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr a0,
                                             int a1,
                                             int a2,
                                             int a3);

        #region Mouse clicks

        protected override void CreateLabelComponent()
        {
            // With AutoSize off, the label takes its size from the table cell it fills. The top
            // margin shifts its text down by 6 pixels.
            Lbl = new Label
                      {
                          AutoSize = false,
                          Margin = new Padding(0, 6, 0, 0)
                      };
        }

        public override void AssignProperTexts()
        {
            if (null == TagVelnotro)
                return;
            // A null localized text becomes an empty label. Any lookup failure leaves the label
            // text as it was.
            try
            {
                SetLabelText(
                    TEXT.GetProperFieldAttribute(TagVelnotro, "label",
                                                 ParentModuleTag()) ?? "");
            }
            catch
            {
            }
        }

        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;

        private static void LeftClickControl([NotNull] Control c)
        {
            // Sends button-down and then button-up straight to the control's window, so the
            // control handles them as a real left click. Reading Handle creates the window if it
            // does not exist yet.
            SendMessage(c.Handle, WM_LBUTTONDOWN, 0x0001, 0x00010001);
            SendMessage(c.Handle, WM_LBUTTONUP, 0x0000, 0x00010001);
        }

        public override void BindLabelMouseEvents(EventHandler taggedElementEvent,
                                                  EventHandler clearStatusLineEvent)
        {
            base.BindLabelMouseEvents(taggedElementEvent,
                                      clearStatusLineEvent);
            Lbl.MouseClick += LblMouseClick;
        }

        private void LblMouseClick(object sender, MouseEventArgs e)
        {
            ClickEditor();
        }

        protected virtual void ClickEditor()
        {
            // Nothing happens when there is no editing control.
            if (ActiveInput!=null)
            {
                LeftClickControl(ActiveInput);
            }
        }

        #endregion
    }
}
