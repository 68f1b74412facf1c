using Xunit;

public class BuildTests
{
    [Fact]
    public void GameAssemblyLoads()
    {
        Assert.NotNull(typeof(GameEvent).Assembly);
    }
}
