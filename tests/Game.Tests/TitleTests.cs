/*
 * Checks the title scene with the same Play.Run scripts: its music, the stored terminal pref and
 * the tappable buttons. It also checks that Start or Select loads its scene only after a fade, and
 * when the promo panel appears. Play.Setting changes a setting before the next run; here it turns
 * ads off.
 */
using Xunit;

public class TitleTests
{
    [Fact]
    public void TitleStartsWithItsMusicAndButtons()
    {
        var output = Play.Run("Title", "look");
        Assert.Contains("music: game_start", output);
        Assert.Contains("pref: use_terminal = smartphone", output);
        Assert.Contains("can tap: BtnStart, BtnSelect, BtnPolicy, BtnOtherGames", output);
    }

    [Fact]
    public void StartLoadsStage01OnceAfterTheFade()
    {
        // BtnSelect tapped after BtnStart gives no second click sound, and after 2.9 seconds
        // Stage01 has not loaded yet.
        var output = Play.Run("Title", "tap BtnPolicy", "tap BtnStart", "tap BtnSelect", "wait 2.9");
        Assert.Contains("url: https://games.example/api/template/escape/privacypolicy.html", output);
        Assert.Single(output, "sound: btn_imp");
        Assert.DoesNotContain("scene: Stage01", output);
        // A 3.1 second wait is past the fade, so Stage01 loads, and one click sound is still
        // logged.
        output = Play.Run("Title", "tap BtnStart", "tap BtnSelect", "wait 3.1");
        Assert.Single(output, "sound: btn_imp");
        Assert.Contains("scene: Stage01", output);
    }

    [Fact]
    public void SelectLoadsTheSelectScene()
    {
        var output = Play.Run("Title", "tap BtnSelect", "wait 3.1", "look");
        Assert.Contains("scene: Select", output);
        // The Select scene lists no tappable buttons.
        Assert.Equal("can tap: ", output.Last());
    }

    [Fact]
    public void PromoPanelShowsOnceWhenTheServerCheckIsOnAndAdsAreOn()
    {
        // With servercheck on, the next Title load shows the promo panel. Closing it leaves the
        // pref at off, so the reload shows only the usual buttons.
        var output = Play.Run("Title", "call PlayerPrefs.SetString servercheck on", "load Title", "look", "tap BtnPackageClose", "load Title", "look");
        Assert.Single(output, "ad: promo panel loaded");
        Assert.Contains("pref: servercheck = off", output);
        Assert.Contains("can tap: BtnPackageClose", output);
        Assert.Contains("banner shown: escape", output.After("tap: BtnPackageClose"));
        Assert.Equal("can tap: BtnStart, BtnSelect, BtnPolicy, BtnOtherGames", output.Last());

        // With ads off, servercheck on no longer brings up the panel.
        Play.Setting("adenable", "adoff");
        output = Play.Run("Title", "call PlayerPrefs.SetString servercheck on", "load Title", "look");
        Assert.DoesNotContain("ad: promo panel loaded", output);
        Assert.Equal("can tap: BtnStart, BtnSelect, BtnPolicy, BtnOtherGames", output.Last());
    }
}
