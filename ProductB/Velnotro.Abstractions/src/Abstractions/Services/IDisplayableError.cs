/*
 * Binds an exception service to one display target, so callers can hold one object and report
 * errors with just a description and the exception.
 */
using System;

namespace Velnotro.Abstractions.Services;

public static class ExceptionDisplayExtensions
{
	/// <summary>
	/// Each call returns a new displayer; its constructor is internal, so this extension is how
	/// other assemblies get one.
	/// </summary>
	public static ExceptionDisplayer Displayer(this IExceptionService xs, ErrorDisplayTarget target)
	{
		return new ExceptionDisplayer(target, xs);
	}
}

public class ExceptionDisplayer
{
	private ErrorDisplayTarget _target;
	private IExceptionService _xs;

	internal ExceptionDisplayer(ErrorDisplayTarget target, IExceptionService xs)
	{
		_target = target;
		_xs = xs;
	}

	public void Display(string whilst, Exception x)
	{
		_xs.Display(_target, whilst, x);
	}
}
