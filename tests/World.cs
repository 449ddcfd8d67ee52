// The tests share one world a process: they run one at a time, each from a reset world.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
