/*
 * File helpers that retry actions throwing IOException with doubling back-off, and delete files
 * without throwing, logging the failure instead.
 */
using Serilog;

namespace Velnotro.Core;

public static class FileOps
{
    public static void Retry(Action action, int retries = 5)
    {
        int attempted = 0;
        while (true)
        {
            try
            {
                action();
            }
            catch (IOException) when (attempted < retries)
            {
                // With the default 5 retries this waits 10, 20, 40, 80 and 160 ms; the sixth
                // IOException fails the filter and propagates.
                Thread.Sleep(10 * (int)Math.Pow(2, attempted++));
                continue;
            }
            break;
        }
    }

    public static bool TryDelete(string? file)
    {
        try
        {
            Retry(() => { File.Delete(file); });
            return true;
        }
        catch (Exception t)
        {
            Log.Warning(t, "Couldn't delete {file}", file);
            return false;
        }
    }
}
