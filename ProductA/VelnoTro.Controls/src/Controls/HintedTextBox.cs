/*
 * A rich text box that shows a localized two-line hint while it is empty and hides the hint once
 * text appears. Text assignment is marshalled onto the control's UI thread when needed. The hint
 * text is read again from the localization tables each time the box becomes empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;

namespace VelnoTro.Controls
{
    public class HintedTextBox : RichTextBox,
                                 IDescriptionListener,
                                 IVarComponentMarkup
    {
        private readonly HintDecorator _hint;

        public HintedTextBox()
        {
            // The decorator parents its label to this box, so the hint is drawn inside it. Its
            // text stays empty until Localize runs.
            _hint = new HintDecorator(this);
            _hint.ShowHintLabel();
            TextChanged += HintedTextBoxTextChanged;
        }

        #region Overrides of Control

        /// <summary>
        /// Временно выставляет ZoomFactor в 1 и обратно для контролла,
        /// чтобы потом в файле шаблонов 
        /// отображался корректный шрифт
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "??? !!!")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Invoke runs the same zoom-reset sequence synchronously on the thread that owns
                // the handle, so callers on worker threads can assign text.
                if (InvokeRequired)
                    Invoke((MethodInvoker)delegate
                                              {
                                                  float zf = ZoomFactor;
                                              	ZoomFactor = 1;
                                              	base.Text = value;
                                                  ZoomFactor = zf;
                                              });
                else
                {
                    var zf = ZoomFactor;
                    ZoomFactor = 1;
                    base.Text = value;
                    // Restoring the saved zoom leaves the user's view unchanged after the
                    // assignment.
                    ZoomFactor = zf;
                }
            }
        }

        #endregion

        public string HintText
        {
            get
            {
                return _hint.HintText;
            }
            private set
            {
                _hint.HintText = value;
            }
        }

        public void Localize()
        {
            HintText = ReadHintText();
        }

        static string ReadHintText()
        {
            // The two localized parts are joined by CR LF, so the hint label shows them on
            // separate lines.
            string localize = TEXT.GetInterface("TABLES_COMPONENT",
                                                "const_description1") + "\r\n" +
                              TEXT.GetInterface("TABLES_COMPONENT",
                                                "const_description2");
            return localize;
        }

        private void HintedTextBoxTextChanged(object sender, EventArgs e)
        {
            // This runs on every change, so text assigned from code also hides or shows the hint.
            // Clearing the box re-reads the hint, so it follows the current localization.
            if(Text!=string.Empty) _hint.HideHintLabel();
			else _hint.ShowHintLabel();

			if (Text != string.Empty) return;

			Localize();
        }
    }
}
