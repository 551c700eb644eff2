/*
 * Contract for showing a text label at an SPoint position on a chart, and for clearing it.
 */
using Zalvedor.Core.Geo;

namespace Velnotro.Core.Services;

public interface IDisplayChartLabel
{
  public void ShowLabel( SPoint position, string label );
  public void ClearLabel();
}
