using Xunit;

// The program's tests share process-wide state (trace listeners, the INI cache, WinForms on one
// display), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
