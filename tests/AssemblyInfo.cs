using Xunit;

// The stand-in's scene, time and input are global, as Unity's are: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
