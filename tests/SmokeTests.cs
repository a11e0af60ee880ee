using Xunit;

public class SmokeTests
{
    [Fact]
    public void KeysSound()
    {
        Host.Start();
        Host.Tap("q");
        Assert.Contains("C4", Host.Sounded());
        Assert.Empty(UnityEngine.EngineLoop.Exceptions);
    }
}
