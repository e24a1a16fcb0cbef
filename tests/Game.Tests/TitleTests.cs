using Xunit;

public class TitleTests
{
    [Fact]
    public void TitleStartsWithItsMusicAndButtons()
    {
        var output = Play.Run("Title", "look");
        Assert.Contains("scene: Title", output);
        Assert.Contains("music: game_start", output);
        Assert.Contains("pref: use_terminal = smartphone", output);
        Assert.Contains(output, l => l.StartsWith("can tap: BtnStart, BtnSelect, BtnPolicy"));
    }
}
