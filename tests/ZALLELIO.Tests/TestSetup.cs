using Xunit;

// The WinForms tests share one Mono UI driver: run them one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
