using Xunit;

// The program's classes keep shared static state (the current sign, the player model table), so
// the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
