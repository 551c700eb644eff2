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
            // A failed parse leaves the field at zero, not at its declared default; a missing
            // Maximum or Increment therefore gives zero rather than 100 or 1.
            decimal.TryParse(TEXT.GetParameter(columnSection, "Minimum", moduleTag), out Minimum);
            decimal.TryParse(TEXT.GetParameter(columnSection, "Maximum", moduleTag), out Maximum);
            decimal.TryParse(TEXT.GetParameter(columnSection, "Increment", moduleTag), out Increment);
            int.TryParse(TEXT.GetParameter(columnSection, "DecimalPlaces", moduleTag), out DecimalPlaces);
        }
    }
}
