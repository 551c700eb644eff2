/*
 * Picks the text brush for a variable by its logical type: blue for integers, black for
 * non-integers, red for strings and green-yellow for any other type.
 */
using System;
using System.Windows.Forms;
using VelnoTro;
using System.Drawing;

namespace VelnoTro.Core.Interfaces
{
    public class VariableDecorator
    {
        public static System.Drawing.Brush DisplayBrush(IVariable v)
        {
            switch (v.LogicalType)
            {
                case VarLogicalType.Integer:
                    return Brushes.Blue;
                case VarLogicalType.Noninteger:
                    return Brushes.Black;
                case VarLogicalType.String:
                    return Brushes.Red;
                default:
                    return Brushes.GreenYellow;
            }
        }
    }
}
