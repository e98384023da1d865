using Xunit;

// AppData is one shared instance, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
