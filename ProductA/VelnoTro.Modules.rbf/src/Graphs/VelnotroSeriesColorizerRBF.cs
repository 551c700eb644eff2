/*
 * Styles chart series lines by turning a series index into a dash pattern, color and weight.
 * GetLineStyle has the iterator split the index over the sizes of the three attribute arrays, and
 * FormatLine uses the resulting indices to pick from those arrays. The arrays come from
 * overridable methods, and by default only the palette has more than one entry.
 */
using System;
using SpreadsheetGear.Shapes;
using Out.SeriesColorizers;
using Out.Editable;
using SpreadsheetGear;
using Out;

namespace VelnoTro.Modules.RBF.Graphs
{
	public class VelnotroSeriesColorizerRBF : IVelnotroSeriesColorizer
	{
		public IAttributeIterator Iterator;
		
		public string GetName()
		{
			return "ColorizerRBF";
		}
		
		public string ColorPaletteName { get; set; }
		
		//IVelnotroSeriesColorizer
		public void FormatLine(ILineFormat format, int index)
		{
			var patterns = GetLinePatterns();
			var widths = GetLineWidths();
			var colors = GetColors();
			VelnotroLineStyle dstyle = GetLineStyle(index);
			format.DashStyle = patterns[dstyle.LinePattern];
			format.Weight = widths[dstyle.LineWidth];
			Color color = colors[dstyle.LineColor];
			format.ForeColor.RGB = color;
		}
		
		public VelnotroLineStyle GetLineStyle(int index)
		{
			// This order of pattern, color and width must match how the combination is read below.
			int[] capacity = new int[] { GetLinePatterns().Length, GetColors().Length, GetLineWidths().Length };
			int[] combination = Iterator.GetCombination(index, capacity);
			VelnotroLineStyle lineStyle = new VelnotroLineStyle();
			lineStyle.LinePattern = combination[0];
			lineStyle.LineColor = combination[1];
			lineStyle.LineWidth = combination[2];
			return lineStyle;
		}
		
		protected virtual LineDashStyle[] GetLinePatterns()
		{
			return new LineDashStyle[] {LineDashStyle.Solid  };
		}
		
		protected virtual int[] GetLineWidths()
		{
			return new int[] { 1 };
		}
		
		protected virtual Color[] GetColors()
		{
			Color[] colors = PaletteManager.GetPalette(ColorPaletteName ?? "default");
			return colors;
		}
		
		
		public VelnotroSeriesColorizerRBF()
		{
			Iterator = new RbfAttributesIterator();
		}
	}

	
	class RbfAttributesIterator : IAttributeIterator
	{

		public int[] GetCombination(int index, int[] attributesCapacity)
		{
			int n = attributesCapacity.Length;
			int prod = 1;
			for(int i = 0; i < n; i++)
			{
				prod *= attributesCapacity[i];
			}

			// This wraps the index into [0, prod), so styles repeat after prod series: capacities
			// {1,8,1} give prod 8, and index 10 becomes 2.
			while(index >= prod)
			{
				index -= prod;
			}
			
			int[] result = new int[n];
			for(int i = n - 1; i >= 0 ; i--)
			{
				int prefixProd = 1;
				for(int j = 0; j < i; j++)
				{
					prefixProd *= attributesCapacity[j];
				}

				// This is a mixed-radix decode in which the first attribute changes fastest:
				// capacities {2,3,1} with index 5 give {1,2,0}.
				result[i] =(int)Math.Floor(1.0 * index / prefixProd);
				index -= result[i] * prefixProd;
			}

			return result;
		}
	}
}
