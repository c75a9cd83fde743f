using Xunit;

// The product keeps its configuration folder and its singletons in static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
