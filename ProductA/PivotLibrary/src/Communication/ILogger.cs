/*
 * Declares logging of text lines, plain text and exceptions tagged with a table length.
 */
using System;

namespace PivotLibrary.Communication
{
	public interface ILogger
	{
		void LogLine(string messageE);
		void Log(string message);
		void LogTableException(Exception exception, int tableLength);
	}
}
