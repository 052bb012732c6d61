// The program's state is static (text tables, unit manager, caches, the one serial link), so the
// tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
