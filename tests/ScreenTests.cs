using Xunit;

public class ScreenTests : WorldTest
{
    [Fact]
    public void IntroLoadsTheMenuOnJumpAfterTheLogos()
    {
        Run("press Jump", "wait 1");
        Assert.DoesNotContain("scene 1", printed);
        Run("wait 12", "press Jump", "wait 0.1");
        Assert.Contains("sound uiSelection", printed);
        Assert.Contains("scene 1", printed);
    }
}
