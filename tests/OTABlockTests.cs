using System;
using System.IO;
using Xunit;

public class OTABlockTests
{
    static string RunConsole(params string[] args)
    {
        var entry = typeof(OTABlockForWebUpdate40FrameWork.RoutingInfo).Assembly.EntryPoint;
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { entry.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    [Fact]
    public void NoArgumentOrAWrongOnePrintsTheHelpText()
    {
        Assert.StartsWith("Parameter :", RunConsole());
        Assert.Contains("UnBlock   :", RunConsole("stop"));
    }
}
