using Xunit;

// The form tests share the programs' settings files and Mono's test host crashes now and then when test
// classes load assemblies side by side: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
