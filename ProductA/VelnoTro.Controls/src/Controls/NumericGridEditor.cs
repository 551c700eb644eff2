/*
 * A NumericUpDown grid editor whose string value is its decimal formatted with DecimalPlaces,
 * configured from NumericInputParameters when one is passed.
 */
using System.Windows.Forms;
using VelnoTro.Controls.InputControls;
using VelnoTro.Core.Interfaces;
using VelnoTro.Utils;

namespace VelnoTro.Controls
{
    class NumericGridEditor : NumericUpDown, IGridEditor
    {
        public string StringValue
        {
            get { return UFormat.DecimalToString(Value, DecimalPlaces); }
            // An empty or null string becomes 0; a value outside Minimum to Maximum makes
            // NumericUpDown throw.
            set { Value = string.IsNullOrEmpty(value) ? 0m : UFormat.ToDecimal(value); }
        }

        public string DisplayValue { get { return StringValue; } }

        public void InitializeControl(object arg)
        {
            Select(0, 100);
            var parameters = arg as NumericInputParameters;
            // Any other argument leaves the default range, step and precision in place.
            if (parameters == null) return;
            DecimalPlaces = parameters.DecimalPlaces;
            Minimum = parameters.Minimum;
            Maximum = parameters.Maximum;
            Increment = parameters.Increment;
        }

        public void PrepareControl()
        {
            Select(0, 100);
        }

        public void OnKeyPressed(KeyPressEventArgs e)
        {
            var typed = e.KeyChar.ToString();
            Text = typed;
            // After a digit, the caret is placed just past it so that further typing appends; a
            // decimal separator skips this step.
            if (typed != "." && typed != ",") Select(1, 0);
        }

        public void OnAltDown()
        {
        }
    }
}
