/*
 * Runs scripted sessions through Play.Run, which takes a starting scene and a list of commands
 * (wait, tap, look, load, call) and returns the logged output lines. Each test then checks those
 * lines for music, text, sounds, URLs and scene changes. output.After keeps only the lines logged
 * after a marker, so these checks test order as well as presence.
 */
using Xunit;

// The Opening and the Ending.
public class StoryTests
{
    [Fact]
    public void OpeningShowsTheCharactersThenGoesToStage01()
    {
        var output = Play.Run("Opening", "wait 4", "tap BtnTap", "tap BtnBack", "wait 2", "look Opening_Hero", "wait 1", "tap BtnTap", "tap BtnBack", "wait 1.1");
        Assert.Contains("music: bgm_op", output);
        Assert.Contains("text: Opening 0 …", output);
        // Index 1 is the second line logged after the first comm_step sound, so the hero's
        // position must appear exactly there.
        Assert.Contains("Opening_Hero: position", output.After("sound: comm_step")[1]);
        Assert.Contains("text: Opening 4 …", output.After("sound: comm_step"));
        // The music has to stop after text five shows, not just at some point in the run.
        Assert.Contains("music stopped: bgm_op", output.After("text: Opening 5"));
        Assert.Contains("scene: Stage01", output);
    }

    [Fact]
    public void EndingShowsTheResultScreenAndItsButtons()
    {
        // The Ending is loaded from Title, and the first tap on BtnBack comes before that button
        // exists, which the first check below expects.
        var output = Play.Run("Title", "load Ending", "wait 4", "tap BtnBack", "wait 3", "tap BtnTap", "tap BtnBack", "wait 10.3", "look",
            "call AdInterstitial.get_IsExclusion", "tap Review", "call AdInterstitial.get_IsExclusion", "tap Review", "tap Report", "tap BtnOtherGames", "tap BtnHome", "wait 1.1");
        Assert.Contains("nothing named BtnBack here", output);
        Assert.Contains("text: Ending 0 …", output);
        Assert.Contains("can tap: BtnAction, Review, Report, BtnHome, BtnOtherGames", output);
        // The first exclusion check reads False. The first Review tap stores ReviewFin = 1 and
        // opens the review page, and the next check reads True. A second Review tap still opens
        // the page.
        Assert.Equal(new[] { "result: False", "tap: Review", "pref: ReviewFin = 1", "url: https://store.example/app/review", "result: True",
            "tap: Review", "url: https://store.example/app/review" }, output.After("result: False").Take(7));
        // The mail link is matched only by its start, an encoded space and its ending, not in
        // full.
        Assert.Contains(output, l => l.StartsWith("url: mailto:support@mail.example?subject=%E8%84%B1") && l.Contains("%20") && l.EndsWith("ver102"));
        Assert.Contains("url: http://bit.ly/1ICIzbc", output);
        Assert.Contains("scene: Title", output.After("tap: BtnHome"));
    }
}
