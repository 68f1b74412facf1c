using Xunit;

public class ConfigTests
{
    // The server-info setup as ServerInfoConfig.LoadXML builds it and ConfigManager.GetValue reads
    // it: a module added again under its name replaces the earlier one (the XML overrides the
    // built-in setup), and a missing module or key reads as null.
    [Fact]
    public void ServerInfoNodeLookup()
    {
        DataNode node = DataNode.Create(ServerInfoType.TEST)
            .AddModule(DataModule.Create("Server").AddData("ServerName", "203.0.113.10").AddData("ServerPort", "7304"))
            .AddModule(DataModule.Create("Server").AddData("ServerName", "127.0.0.1"));

        Assert.Equal(ServerInfoType.TEST, node.Name);
        Assert.Equal("127.0.0.1", node.GetModule("Server").GetData("ServerName"));
        Assert.Null(node.GetModule("Server").GetData("ServerPort"));
        Assert.Null(node.GetModule("Pay"));
    }
}
