// The tests run one at a time: one of them redirects the console, and Mono's runtime has been
// seen to crash with test classes running side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
