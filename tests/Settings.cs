using Xunit;

// The engine stand-in and the game's statics are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
