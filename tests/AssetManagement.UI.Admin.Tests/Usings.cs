global using Bunit;
global using Xunit;

// The app keeps its settings and session values in Program's static members.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
