/*
 * Drives AdInterstitial through scripted Play.Run sessions and checks the log lines it prints. The
 * tests cover which networks it sets up from the system language and the server settings, what
 * each show call prints, and how the skip flag behaves when set through IsExclusion. Play.Run
 * resets IsInit and IsExclusion before each boot, and values from Play.Setting apply only to the
 * next run, so each test starts from the settings file plus its own overrides. The last test
 * covers the ScreenBrightness device bridge.
 */
using UnityEngine;
using Xunit;

// The ad layer that AdInterstitial drives from the server's settings, and the device bridge.
public class AdTests
{
    /// <summary>
    /// The stage-select show call; several tests count or order what it prints.
    /// </summary>
    const string Show = "call AdInterstitial.StageSelectAdShow";
    /// <summary>
    /// Sets IsExclusion, which the tests show drops exactly one later show.
    /// </summary>
    const string Skip = "call AdInterstitial.set_IsExclusion true";

    [Fact]
    public void AdInterstitialStaysAcrossScenesAndShowsTheChosenNetworksSkippingOneShowWhenAsked()
    {
        Application.systemLanguage = SystemLanguage.English;
        // Seven Show calls are mixed with one Skip, a more-games tap, a movie show and a plain
        // interstitial show. The two final loads check that the ad object outlives scene changes.
        var output = Play.Run("Title", Show, Skip, Show, Show, "tap BtnOtherGames", Show, Show, "call AdInterstitial.MovieShow", Show, Show,
            "call AdInterstitial.InterstitialShow", "load Stage01", "load Title");
        // After includes its matching line, so Skip(1) drops the "scene: Title" line and the next
        // four lines are the setup log: interstitial types first, then the nend keys and spot IDs.
        Assert.Equal(new[] { "InterstitialType->NendFull", "InterstitialType->Imobile", "NendInter->apiKey->nend-key/spotID->101", "NendFull->apiKey->/spotID->102" },
            output.After("scene: Title").Skip(1).Take(4));
        // Of the seven Show calls, four print an imobile show.
        Assert.Equal(4, output.Count(l => l == "ad: imobile Interstitial shown"));
        // The more-games tap logs MoreAppShow, and the next two lines are a unity ads video and
        // its PLAY event.
        Assert.Equal(new[] { "ad: unity ads video shown", "movie event: unityads PLAY" }, output.After("AdInterstitial->MoreAppShow").Skip(1).Take(2));
        // The maio video reports its three movie events in this order.
        Assert.Equal(new[] { "movie event: maio PLAY", "movie event: maio FINISH", "movie event: maio CLOSE" }, output.After("ad: maio video shown").Where(l => l.StartsWith("movie")));
        Assert.Contains("ad: nend full board shown (spot 102)", output);
        // After loading Stage01 and Title again, one AdInterstitial object exists, not a second
        // copy.
        Assert.Single(World.Objects(), o => o.name == "AdInterstitial");
        // Setup does not log the movie type again after the scene change.
        Assert.DoesNotContain("MovieType->Maio", output.After("scene: Stage01"));
    }

    [Fact]
    public void WithAdsOffOnlyNendAndTheVideoNetworkAreSetUp()
    {
        // Overrides last for the next Play.Run only; here ads are off and the video network is
        // vungle.
        Play.Setting("adenable", "adoff");
        Play.Setting("moviemode", "vungle");
        var output = Play.Run("Title", "call AdInterstitial.InterstitialShow", Show, "call AdInterstitial.MovieShow");
        Assert.Contains("MovieType->Vungle", output);
        Assert.Contains("ad: nend interstitial shown (spot 101)", output);
        // With ads off, neither imobile nor the nend full board is set up or shown.
        Assert.DoesNotContain(output, l => l.StartsWith("ad: imobile") || l.StartsWith("NendFull"));
        Assert.Single(output, "ad: vungle video shown");
    }

    [Fact]
    public void TheInterstitialTypeComesFromTheLanguageAndAnUnknownModeFallsToNendFull()
    {
        // Under Japanese, the plain nend interstitial (spot 101) is shown.
        Application.systemLanguage = SystemLanguage.Japanese;
        var output = Play.Run("Title", "call AdInterstitial.InterstitialShow");
        Assert.Equal("ad: nend interstitial shown (spot 101)", output.Last(l => l.StartsWith("ad:")));
        Application.systemLanguage = SystemLanguage.English;
        // Each run clears the overrides, so this setting applies only to the run on the next line,
        // and the Nend mode below applies only to its own run.
        Play.Setting("worldisad", "off");
        Assert.Equal("ad: nend interstitial shown (spot 101)", Play.Run("Title", "call AdInterstitial.InterstitialShow").Last(l => l.StartsWith("ad:")));
        Play.Setting("world_interstitialmode", "Nend");
        // A Nend interstitial mode under English gives the full board (spot 102).
        Assert.Equal("ad: nend full board shown (spot 102)", Play.Run("Title", "call AdInterstitial.InterstitialShow").Last(l => l.StartsWith("ad:")));
    }

    [Fact]
    public void FiveAdmobAndFluctShowWhenChosenFiveOnceItsAdHasLoaded()
    {
        Application.systemLanguage = SystemLanguage.English;
        // Sets up five, admob and fluct, then picks five for the interstitial and admob for stage
        // select.
        Play.Setting("init_inste", "five,admob,fluct");
        Play.Setting("world_interstitialmode", "five");
        Play.Setting("stageselectfullmode", "admob");
        var output = Play.Run("Title", "call AdInterstitial.InterstitialShow", "wait 0.1", Show);
        // The last two lines are the five show and then the admob show from Show.
        Assert.Equal(new[] { "ad: five interstitial shown (slot five-slot)", "ad: admob interstitial shown" }, output.TakeLast(2));
        // A fresh run with only fluct set up and chosen.
        Play.Setting("init_inste", "fluct");
        Play.Setting("stageselectfullmode", "fluct");
        Assert.Equal("ad: fluct interstitial shown", Play.Run("Title", Show).Last());
    }

    [Fact]
    public void AShowOnANetworkNotSetUpLeavesTheSkipForTheNextShow()
    {
        Application.systemLanguage = SystemLanguage.English;
        Play.Setting("stageselectfullmode", "zucks");
        // The Skip, then a Show on zucks, which prints no show; of the two interstitial calls
        // after it, only one shows the full board. GoodAdShow then ends with a not-initialised
        // warning.
        var output = Play.Run("Title", Skip, Show, "call AdInterstitial.InterstitialShow", "call AdInterstitial.InterstitialShow", "call AdInterstitial.GoodAdShow");
        Assert.Single(output, "ad: nend full board shown (spot 102)");
        Assert.DoesNotContain("ad: zucks interstitial shown", output);
        Assert.Equal("warning: GoodAdShow------>Not Init Err", output.Last());
    }

    [Fact]
    public void ScreenBrightnessReadsBackTheValueSet()
    {
        // The set value is logged on the device call and read back unchanged.
        var output = Play.Run("Title", "call ScreenBrightness.SetBrightness 0.8", "call ScreenBrightness.GetBrightness");
        Assert.Equal(new[] { "device: setBrightness(0.8)", "result: 0.8" }, output.TakeLast(2));
    }
}
