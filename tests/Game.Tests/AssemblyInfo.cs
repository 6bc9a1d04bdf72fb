using Xunit;

// The engine stand-in has one frame loop for the process: test classes that step it must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
