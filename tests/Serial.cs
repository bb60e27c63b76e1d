// Tests run one at a time: the engine stand-in is static state.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
