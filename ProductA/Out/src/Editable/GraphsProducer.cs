using System;
using System.Reflection;
using Out.Exporter;
using Out.SeriesColorizers;
using SpreadsheetGear;

namespace Out.Editable
{
    /// <summary>
    /// Draws an editable chart on a sheet through the module grapher: its static non-public method
    /// named after the table code takes the graph task and returns the sheet it put the chart data
    /// on. That data sheet is hidden, and the page setup the method chose is applied to the chart
    /// sheet.
    /// </summary>
    public static class GraphsProducer
    {
        public static void ExportEditableChart(IWorksheet sheet, ExportSheetOptions options, Type grapher, string workFolder, string paperSettings, ILocalizerV localizer)
        {
            MethodInfo method = grapher.GetMethod(options.TableCode, BindingFlags.Static | BindingFlags.NonPublic);
            var task = new GraphTask
            {
                workfolder = workFolder,
                sheet = sheet,
                tableCode = options.TableCode,
                formatting = FormatOptions.GetFormatting(paperSettings),
                Localizer = localizer,
                SeriesColorizer = new VelnotroSeriesColorizer()
            };

            var dataSheet = (IWorksheet)method.Invoke(null, new object[] { task });
            if (dataSheet != null)
            {
                dataSheet.Visible = SheetVisibility.Hidden;
            }

            IPageSetup setup = sheet.PageSetup;
            setup.Orientation = task.formatting.PortraitOrientation ? PageOrientation.Portrait : PageOrientation.Landscape;
            setup.LeftMargin = task.formatting.Left;
            setup.RightMargin = task.formatting.Right;
            setup.TopMargin = task.formatting.Top;
            setup.BottomMargin = task.formatting.Bottom;
        }
    }
}
