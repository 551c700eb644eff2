using VelnoTro.Local;

namespace VelnoTro.Controls.InputControls
{
    public class NumericInputParameters
    {
        public decimal Maximum = 100;
        public decimal Minimum;
        public decimal Increment = 1;
        public int DecimalPlaces;

        /// <summary>
        /// Default constructor for numeric input parameters, takes column section and module tag to check in TEXT (translation file)
        /// </summary>
        /// <param name="columnSection"></param>
        /// <param name="moduleTag"></param>
        public NumericInputParameters(string columnSection, string moduleTag)
        {
            // A failed parse of Maximum or Increment keeps the declared default of 100 or 1.
            decimal.TryParse(TEXT.GetParameter(columnSection, "Minimum", moduleTag), out Minimum);
            decimal parsedMaximum;
            if (decimal.TryParse(TEXT.GetParameter(columnSection, "Maximum", moduleTag), out parsedMaximum)) Maximum = parsedMaximum;
            decimal parsedIncrement;
            if (decimal.TryParse(TEXT.GetParameter(columnSection, "Increment", moduleTag), out parsedIncrement)) Increment = parsedIncrement;
            int.TryParse(TEXT.GetParameter(columnSection, "DecimalPlaces", moduleTag), out DecimalPlaces);
        }
    }
}
