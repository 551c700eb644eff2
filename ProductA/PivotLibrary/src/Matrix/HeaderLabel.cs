/*
 * Carries one header's variable, value, display title and variable label; only VariableLabel can
 * change after construction.
 */
namespace PivotLibrary.Matrix
{
    public class HeaderLabel
    {
        public string Variable { get; private set; }
        public string Value { get; private set; }
        public string Title { get; private set; }
        public string VariableLabel { get; set; }

        public HeaderLabel(string variable, string value, string title, string variableLabel)
        {
            Title = title;
            Value = value;
            VariableLabel = variableLabel;
            Variable = variable;
        }
    }    
}
