using Xunit;

// The engine stand-in is one global scene, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
