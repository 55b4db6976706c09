using Xunit;

// The engine's state is global: tests run one at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
