using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ScratchLevel : EngineTest
{
    private readonly ITestOutputHelper o; public ScratchLevel(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Run()
    {
        string area = System.Environment.GetEnvironmentVariable("AREA") ?? "River";
        LevelArea a = (LevelArea)System.Enum.Parse(typeof(LevelArea), area);
        for (int b = 0; b < (int)a; b++) LevelCompletionManager.SetLevelComplete(new LevelData((LevelArea)b, 1));
        var w = new StringWriter(); var s = new HostSession(w);
        foreach (string c in File.ReadAllLines("/tmp/cmds.txt")) { w.WriteLine("> " + c); s.Execute(c); }
        o.WriteLine(w.ToString());
    }
}
