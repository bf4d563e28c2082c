using Xunit;

// The Windows Forms tests share one display and Client keeps static state: run one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
