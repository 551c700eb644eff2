/*
 * Strategy contract: Process takes an exporter, table settings, a message sink and content rows,
 * and returns an integer.
 */
using System.Collections.Generic;
using PivotLibrary.Communication;
using PivotLibrary.Settings;
using Out.Exporter;
using PivotLibrary.Matrix;

namespace PivotLibrary.Export
{
	public interface IItemProcessorStrategy
	{
		int Process(IExporter exporter, TableSettings tableSettings, ICommunicationProvider logger, List<ContentRow> content);
	}
}
