/*
 * Estimates the time left for a stepped job by taking the average time per completed step and
 * multiplying by the steps remaining. A stopwatch is restarted when step zero is reported. The
 * estimate is then turned into a short English phrase, and Description returns an empty string
 * until the estimate is usable.
 */
using System;
using System.Diagnostics;

namespace Velnotro.Core.ApplicationFramework;

public class EstimateTimeOfCompletion
{
    public TimeSpan? CalculateEta(
        int stepsDone,
        int totalSteps)
    {
        // Step zero restarts the clock. If it is never reported, timing runs from construction.
        if (stepsDone == 0)
        {
            // We're starting
            timer.Restart();
            return TimeSpan.Zero;
        }
        // Needs more than two steps and more than one percent of the total, by integer division,
        // so with 500 steps the first estimate comes at step 6. For example, 10 of 100 steps after
        // 20 s gives 2 s × 90 = 180 s.
        if (stepsDone > 2 && stepsDone > totalSteps / 100)
        {
            // We've built up a useful sample of this load.
            var eta = (timer.Elapsed / stepsDone) * (totalSteps - stepsDone);
            return eta;
        }
        return null;
    }
    public string Description(
        int stepsDone,
        int totalSteps)
    {
        var est = CalculateEta(stepsDone, totalSteps);

        if (est is not { } eta)
            return string.Empty;

        return DescribeTimeLeft(eta);
    }
            
    public static string DescribeTimeLeft(TimeSpan eta)
    {
        if (eta == TimeSpan.Zero)
            return string.Empty;
            
        var mins = eta.TotalMinutes;
        // Above 110 minutes the estimate is rounded to whole hours, so 170 minutes gives 2.83 and
        // reads as about 3 hours.
        if (mins > 110)
        {
            // Describe this in terms of hours not mins.
            var hours = (int)Math.Round(mins / 60);
            var estimate = $"about {hours:N0} hours remaining";
            return estimate;
        }

        var m = (int)Math.Round(mins);
        if (m < 1)
            return "less than 1 minute remaining";
        if (m == 1)
            return "about 1 minute remaining";
        return $"about {m:N0} minutes remaining";
    }
        
    Stopwatch timer = Stopwatch.StartNew();
}
