/*
 * Times an activity within a using block: StartNew starts the stopwatch, and Dispose logs the
 * elapsed milliseconds only when they exceed the threshold.
 */
using System;
using System.Diagnostics;

namespace Velnotro.Core;

public readonly record struct PerfTimer(Stopwatch Stopwatch, string Activity, int MinMilliseconds, Serilog.ILogger Logger) : IDisposable
{
    public void Dispose()
    {
        // A missing stopwatch gives -1, so nothing is logged when the threshold is zero or more.
        long elapsed = Stopwatch?.ElapsedMilliseconds ?? -1;
        if (elapsed > MinMilliseconds)
            (Logger ?? Serilog.Log.Logger)?.Information("{activity} took {elapsed}ms", Activity, elapsed);
    }

    public static PerfTimer StartNew(string activity, int minMilliseconds = 100)
        => new (Stopwatch.StartNew(), activity, minMilliseconds, Serilog.Log.Logger);
}
