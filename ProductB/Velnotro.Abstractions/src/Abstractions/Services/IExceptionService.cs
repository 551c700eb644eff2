/*
 * Reports an exception, with what was being done, to a display target or only the log, and clears
 * targets.
 */
using System;

namespace Velnotro.Abstractions.Services;

public interface IExceptionService
{
	void Display(ErrorDisplayTarget target, string whilst, Exception x);

	void Log(string whilst, Exception x);

	void Clear(ErrorDisplayTarget target);
}
