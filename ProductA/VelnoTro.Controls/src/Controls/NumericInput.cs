/*
 * Wraps a NumericUpDown in the labelled input container and exchanges its value as text.
 * InitializeInput creates the spinner and must run first, because every accessor below casts
 * ActiveInput to NumericUpDown. Each time the tag changes, the Max, Min, Increment and
 * DecimalPlaces parameters are read for that tag through TEXT.GetParameter and applied to the
 * spinner. A parameter that starts with "@" is looked up again under "SUBST". SetStringValue
 * parses text through UFormat and keeps it inside the spinner's range, and GetStringValue formats
 * the value with the current number of decimal places.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Utils;

namespace VelnoTro.Controls
{
    public class NumericInput : NonEditableLabelledInputContainer
    {
        public override void InitializeInput()
        {
            ActiveInput = new NumericUpDown();
            ((NumericUpDown)ActiveInput).ValueChanged += new EventHandler(InputTextChangedHandler);
            ((NumericUpDown)ActiveInput).Leave += NumericInput_Leave;
            ((NumericUpDown)ActiveInput).TextAlign = HorizontalAlignment.Right;
            // The limits are applied each time a tag is assigned, not once at creation.
            TagChanged += NumericInputTagChanged;
        }

        /// <summary>
        /// The Numeric input control that takes data should not be allowed to
        /// lose focus in a invalid state
        /// </summary>
        /// <param name="sender">The control (hopefully) generating the event</param>
        /// <param name="e">The Event Arguments</param>
        void NumericInput_Leave(object sender, EventArgs e)
        {
            // Writing Value back into Text makes the display match the last value the spinner
            // accepted, so leftover typed text is dropped when focus moves away.
            if (sender is NumericUpDown)
                ((NumericUpDown) sender).Text = ((NumericUpDown) sender).Value.ToString();
        }

        void NumericInputTagChanged(object sender, string oldTag, string newTag)
        {
            // With no tag there are no parameters to look up, so the spinner keeps its current
            // limits.
            if (string.IsNullOrEmpty(TagVelnotro)) return;

            var sMax =
                TEXT.GetParameter(TagVelnotro, "Max", ParentModuleTagAtCreation).Trim();
            // A value such as "@Limit" is replaced by the trimmed "Limit" entry from the "SUBST"
            // section.
            if (sMax.StartsWith("@"))
            {
                var subst = sMax.Substring(1);
                sMax = TEXT.GetParameter("SUBST", subst, ParentModuleTagAtCreation).Trim();
            }
            decimal maxValue;
            // Empty or unparseable text leaves the current Maximum as it is.
            bool b = decimal.TryParse(sMax, out maxValue);
            if (b) MaxValue = maxValue;

            // Max is set before Min, and NumericUpDown moves the other bound when they cross, so a
            // Min above the new Max raises Maximum to match it.
            var sMin = TEXT.GetParameter(TagVelnotro, "Min", ParentModuleTagAtCreation).Trim();
            if (sMin.StartsWith("@"))
            {
                var subst = sMin.Substring(1);
                sMin = TEXT.GetParameter("SUBST", subst, ParentModuleTagAtCreation).Trim();
            }
            b = decimal.TryParse(sMin, out maxValue);
            if (b) MinValue = maxValue;

            var sIncr = TEXT.GetParameter(TagVelnotro, "Increment", ParentModuleTagAtCreation).Trim();
            if (sIncr.StartsWith("@"))
            {
                var subst = sIncr.Substring(1);
                sIncr = TEXT.GetParameter("SUBST", subst, ParentModuleTagAtCreation).Trim();
            }
            b = decimal.TryParse(sIncr, out maxValue);
            if (b) Increment = maxValue;

            var sDecPlaces =
                TEXT.GetParameter(TagVelnotro, "DecimalPlaces", ParentModuleTagAtCreation).Trim();
            if (sDecPlaces.StartsWith("@"))
            {
                var subst = sDecPlaces.Substring(1);
                sDecPlaces = TEXT.GetParameter("SUBST", subst, ParentModuleTagAtCreation).Trim();
            }
            b = decimal.TryParse(sDecPlaces, out maxValue);
            // The text is parsed as a decimal and then rounded to an int, so "2.5" gives 2 and
            // "3.5" gives 4.
            if (b) DecimalPlaces = Convert.ToInt32(maxValue);
        }

        public override string GetStringValue()
        {
            decimal dec = ((NumericUpDown) ActiveInput).Value;
            // The number of digits follows DecimalPlaces, which the tag may have changed.
            return UFormat.DecimalToString(dec, DecimalPlaces);
        }

        public override void SetStringValue(string v)
        {
            decimal dec = UFormat.ToDecimal(v);
            var nUpDwn = (NumericUpDown) ActiveInput;
            // NumericUpDown throws when Value is set outside its range, so the value is clamped
            // instead; with Min 0 and Max 100, "150" gives 100 and "-5" gives 0.
            if (dec >= nUpDwn.Minimum && dec <= nUpDwn.Maximum)
                nUpDwn.Value = dec;
            else
                nUpDwn.Value = dec < nUpDwn.Minimum ? nUpDwn.Minimum : nUpDwn.Maximum;
        }

        private const int DefaultNumericValue = 0;

        public override string DefaultStringValue()
        {
            return DefaultNumericValue.ToString();
        }

        public override void BindControlMouseEvents(EventHandler taggedElementEvent, EventHandler clearStatusLineEvent)
        {
            base.BindControlMouseEvents(taggedElementEvent, clearStatusLineEvent);
            // The mouse events are also bound to the two inner controls that the NumericUpDown
            // creates, so pointing at its text area or its buttons raises the same events.
            BindMouseEventsGeneric(ActiveInput.Controls[0], taggedElementEvent, clearStatusLineEvent);
            BindMouseEventsGeneric(ActiveInput.Controls[1], taggedElementEvent, clearStatusLineEvent);
        }

        /// <summary>
        /// This is a typed view of ActiveInput and is valid only after InitializeInput has run.
        /// </summary>
        private NumericUpDown NumUpDwn
        {
            get { return (NumericUpDown) ActiveInput; }
        }

        protected decimal MaxValue
        {
            get { return NumUpDwn.Maximum; }
            set { NumUpDwn.Maximum = value; }
        }

        protected decimal MinValue
        {
            get { return NumUpDwn.Minimum; }
            set { NumUpDwn.Minimum = value; }
        }

        protected decimal Increment
        {
            get { return ((NumericUpDown) ActiveInput).Increment; }
            set { ((NumericUpDown) ActiveInput).Increment = value; }
        }

        protected int DecimalPlaces
        {
            get { return NumUpDwn.DecimalPlaces; }
            set { NumUpDwn.DecimalPlaces = value; }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #endregion
    }
}
