// The Unity stand-in and the game keep one state per process (engine, managers, loaded tables):
// tests run one at a time, and the start test, which boots the game from nothing, runs first.
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("StartFirstOrderer", "Game.Tests")]

public class StartFirstOrderer : ITestCollectionOrderer
{
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
    {
        return testCollections.OrderBy(c => c.DisplayName.Contains(nameof(StartTests)) ? 0 : 1).ThenBy(c => c.DisplayName);
    }
}
