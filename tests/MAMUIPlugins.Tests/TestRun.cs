// One test at a time: the Windows Forms views under Mono share one X connection, and test
// classes run side by side take each other's window events.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
