using System.Collections.Generic;
using ObdeNia;
using Xunit;

public class T_AnimCmdTests
{
    [Fact]
    public void StepsRunOneAFrameAndOnEndOnceOnTheFrameAfterTheLast()
    {
        List<string> log = new List<string>();
        T_AnimCmd cmd = new T_AnimCmd().OnStart(() => log.Add("start")).Append(() =>
        {
            log.Add("a");
            return true;
        }).Append(() =>
        {
            log.Add("b");
            return log.Count > 3;
        }).OnEnd(() => log.Add("end"));
        cmd.Update();
        Assert.Empty(log);
        cmd.Start();
        cmd.Update();
        cmd.Update();
        cmd.Update();
        Assert.Equal("start a b b", string.Join(" ", log));
        cmd.Update();
        cmd.Update();
        Assert.Equal("start a b b end", string.Join(" ", log));
    }
}
