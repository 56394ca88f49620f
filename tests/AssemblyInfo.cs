using Xunit;

// The tests drive WinForms windows and share the add-in's singletons, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
