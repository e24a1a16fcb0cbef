/*
 * Plays stages 5 to 7 with long scripted command strings and checks the order of the log: texts,
 * sounds, items got and used, screens, banners and tappable lists. Play.Run splits every argument
 * on ';', so one argument can hold a whole leg of the route. After includes its matching line at
 * index 0, so [n] is the nth line after the first match. Each full run ends with
 * Play.AssertCleared. The shorter tests check that Back resets a half-entered code and that a
 * wrong code gives a hint text.
 */
using Xunit;

// Stages 5 to 7, each played from its intro to its clear, then the branches their puzzles rest on.
public class LaterStageTests
{
    /// <summary>
    /// Waits out the intro, taps through it and closes it.
    /// </summary>
    const string Intro = "wait 3.2;tap BtnTap;tap BtnBack";
    /// <summary>
    /// The four code buttons with 0.3 s between taps, then 1.9 s for the machine to react.
    /// </summary>
    const string SewingCode = "tap Btn_1;wait 0.3;tap Btn_3;wait 0.3;tap Btn_0;wait 0.3;tap Btn_2;wait 1.9";

    [Fact]
    public void Stage05SewingSetGrandmotherCoinsCocoaPhoneAndCar()
    {
        // Route: the sewing set, the grandmother, the sewing code, the machine, the phone and then
        // the car.
        var output = Play.Run("Stage05", Intro, "tap St05_Sewingset;wait 1.6;tap BtnBack;tap BtnRight;tap BtnRight;wait 1.6;tap BtnBack;tap St05_Grandma;tap BtnBack",
            "tap BtnAction;" + SewingCode + ";tap BtnBack;tap St05_Grandma;tap BtnBack;tap BtnBack;tap Sc03_Machine;tap Sc03_Up_Machine;tap St05_Machine_Ok;wait 3.1;tap BtnBack",
            "tap BtnRight;tap St05_Phone;tap BtnLeft;tap St05_Grandma;tap BtnBack;tap St05_Grandma;tap BtnBack;tap BtnRight;tap St05_Phone;wait 2.6;tap BtnBack",
            "tap BtnRight;wait 3.1;tap BtnBack;wait 4.1;tap BtnNext;wait 1.1");
        Assert.Equal("text: Intro 4 …", output.After("screen: Screen_03")[2]);
        // The first grandmother tap gives the Stage 2 text.
        Assert.Equal("text: Stage 2 …", output.After("tap: St05_Grandma")[2]);
        // The correct code closes the pad, plays the switch sound and opens the sewing set
        // upscreen again.
        Assert.Equal(new[] { "upscreen closed", "sound: st05_switch", "upscreen: item_sewingset_01" }, output.After("tap: Btn_2").Skip(2).Take(3));
        // The coin is received between two upscreen closes and then shown on its own upscreen.
        Assert.Equal(new[] { "tap: BtnBack", "upscreen closed", "item got: item_coin_01", "upscreen closed", "upscreen: item_coin_01" }, output.After("text: Stage 8").Skip(1).Take(5));
        // The vending sound is followed by the second coin and the cocoa.
        Assert.Equal(new[] { "item got: item_coin_02", "item got: item_cocoa_01" }, output.After("sound: st05_vender").Skip(1).Take(2));
        // The first phone tap prints nothing before the next tap.
        Assert.Equal("tap: BtnLeft", output.After("tap: St05_Phone")[1]);
        Assert.Equal(new[] { "text: Stage 16 …", "text: Stage 24 …" }, output.After("screen: Screen_03").Where(l => l.StartsWith("text: Stage 16") || l.StartsWith("text: Stage 24")));
        // The clear text comes five lines after the second coin is used.
        Assert.Equal("text: Clear 0 …", output.After("item used: item_coin_02")[5]);
        Assert.Contains("sound: st05_horn", output.After("screen: Screen_05"));
        Play.AssertCleared(output, 5, "Stage06");
    }

    [Fact]
    public void Stage05BackClearsAHalfCodeAndAWrongCodeHints()
    {
        // Enters 1 and 3, backs out, and then enters 0 and 2. The machine does not take this as
        // the code, so no switch sound plays. A look follows, then 3 and 3 finish a wrong code.
        var output = Play.Run("Stage05", Intro, "tap St05_Sewingset;wait 1.6;tap BtnBack;tap BtnAction;tap Btn_1;wait 0.3;tap Btn_3;wait 0.3;tap BtnBack",
            "tap BtnAction;tap Btn_0;wait 0.3;tap Btn_2;wait 0.3;look;tap Btn_3;wait 0.3;tap Btn_3;wait 0.3");
        Assert.DoesNotContain("sound: st05_switch", output);
        Assert.Contains("up-screen: item_sewingset_01", output);
        // The wrong code ends the run on the Stage 4 hint text.
        Assert.Equal("text: Stage 4 …", output.Last());
    }

    [Fact]
    public void Stage06GrassPocketTissueWindowCatCodeKeyUmbrellaDoor()
    {
        // Route: the door, the bag and tissue, the window dirt, the grass code 3-1-2 at the cat,
        // the key, the locker and then the umbrella door.
        var output = Play.Run("Stage06", Intro, "tap St06_Door;tap BtnBack;tap BtnRight;tap St06_Bag;tap St06_Tissue;tap BtnBack;tap Sc02_Window;tap St06_Up_Dirt;wait 2.1;tap BtnBack",
            "tap BtnRight;wait 1.6;tap BtnBack;tap BtnRight;tap St06_Grass;tap BtnBack;tap BtnLeft;tap Sc03_Cat;tap St06_Up_Cat_01",
            "tap Grass_3;wait 1.6;tap Grass_1;wait 1.6;tap Grass_2;wait 1.6;tap St06_Key;tap BtnBack;tap BtnRight;tap Sc04_Locker;tap Sc04_Up_Locker_Close;tap St06_Lock",
            "tap Sc04_Up_Locker_Close;tap St06_Umbrella;wait 1.6;tap BtnBack;tap BtnRight;tap St06_Door;wait 7.1;tap BtnBack;wait 1.1;tap BtnNext;wait 1.1");
        Assert.Equal("text: Stage 4 …", output.After("tap: St06_Door")[2]);
        // Opening the bag plays only the zipper sound before the tissue tap.
        Assert.Equal(new[] { "tap: St06_Bag", "sound: st06_zipper", "tap: St06_Tissue" }, output.After("tap: St06_Bag").Take(3));
        Assert.Equal("item used: item_tissue_01", output.After("tap: St06_Up_Dirt")[1]);
        Assert.Equal("text: Intro 4 …", output.After("screen: Screen_03")[3]);
        // The third grass tap plays the grass and cat sounds, and the key can then be taken.
        Assert.Equal(new[] { "sound: st06_grass", "sound: st06_cat", "tap: St06_Key", "item got: item_key_01" }, output.After("tap: Grass_2").Skip(1).Take(4));
        // The tap after the locker upscreen opens reports UpBlocker as what it hit.
        Assert.Equal("tap: UpBlocker", output.After("upscreen: Sc04_Locker")[1]);
        // The Stage 2 text comes four lines after the umbrella is received.
        Assert.Equal("text: Stage 2 …", output.After("item got: item_umbrella_07")[4]);
        Play.AssertCleared(output, 6, "Stage07");
    }

    [Fact]
    public void Stage06GrassCodeResetsOnBackAndAWrongCodeHints()
    {
        // Taps Grass_3, backs out, and then taps Grass_1 and Grass_2. The cat sound does not play,
        // so Back threw away the first tap. Another Grass_2 makes the code wrong.
        var output = Play.Run("Stage06", Intro, "tap BtnLeft;tap St06_Grass;tap BtnBack;tap BtnLeft;wait 1.6;tap BtnBack;tap Sc03_Cat;tap St06_Up_Cat_01;tap Grass_3;wait 1.6;tap BtnBack",
            "tap Sc03_Cat;tap Grass_1;wait 1.6;tap Grass_2;wait 1.6;look;tap Grass_2;wait 1.6");
        Assert.DoesNotContain("sound: st06_cat", output.After("tap: Grass_1"));
        // The look shows Grass_1 still tappable.
        Assert.Contains("Grass_1", output.First(l => l.StartsWith("can tap:")));
        // The wrong code ends on the Stage 0 hint text.
        Assert.Equal("text: Stage 0 …", output.Last());
    }

    [Fact]
    public void Stage07PhoneCatGameWalletPinsMachineStudent()
    {
        // Route: the phone and its panel switches, the cat sub-screen, the key code 4-2-1-3, the
        // door, four pins across two screens with the wallet, the vending machine and then the
        // exit.
        var output = Play.Run("Stage07", Intro, "look;tap St07_Phone;tap St07_PhoneScreen;wait 1.6;look;tap St07_Panel;tap SubScreen_SwitchOff;tap SubScreen_SwitchOn;look SubScreen_Cat",
            "tap SubScreen_Cat;wait 0.2;look SubScreen_Cat_2;wait 2.1;tap St07_Panel;tap Key_4;tap Key_2;tap Key_1;tap Key_3;tap St07_UpClose;tap SubScreen_Door_Close;wait 2.6;tap BtnBack",
            "tap BtnLeft;tap St07_Wallet;wait 1.6;tap St07_Pin_01;tap St07_Pin_02;tap BtnBack;tap St07_Wallet;tap BtnBack;tap Sc05_Floor;tap St07_Pin_03;tap St07_Pin_04;tap BtnBack",
            "look;tap St07_Wallet;tap BtnBack;look;tap BtnLeft;tap BtnLeft;tap Sc03_Machine;wait 1.6;tap BtnTap;tap BtnTap;tap BtnBack;tap BtnRight;tap BtnRight;wait 0.6;tap BtnBack;wait 7.1;tap BtnNext;wait 1.1");
        // At the start, exactly these three targets can be tapped.
        Assert.Equal("can tap: St07_Phone, BtnAction, BtnLeft", output.First(l => l.StartsWith("can tap:")));
        // Entering the phone screen hides both banners.
        Assert.Equal(new[] { "screen: Screen_06", "banner hidden: 上段バナー", "banner hidden: 下段バナー" }, output.After("sound: st07_cat_01").Skip(4).Take(3));
        Assert.Equal("tap: SubScreen_Cat", output.After("screen: Screen_06").After("tap:")[0]);
        Assert.StartsWith("SubScreen_Cat: position (100, 600, 0)", output.After("SubScreen_Cat:")[0]);
        Assert.StartsWith("SubScreen_Cat_2: position", output.After("SubScreen_Cat_2:")[0]);
        // The right key code plays the clear and switch sounds before the panel closes.
        Assert.Equal(new[] { "sound: st07_clear", "sound: st07_switch", "tap: St07_UpClose", "sound: st07_up" }, output.After("tap: Key_3").Skip(1).Take(4));
        // The door sequence restarts the rain and stage music, closes the upscreen and returns to
        // Screen_01.
        Assert.Equal(new[] { "sound: st07_door", "sound: bgm_rain", "music: bgm_stage", "upscreen closed", "screen: Screen_01" }, output.After("sound: st07_door").Take(5));
        Assert.Equal("text: Stage 8 …", output.After("text: Stage 4").After("tap: St07_Wallet")[2]);
        // After the fourth pin, the next tappable list lacks BtnRight; it comes back once the
        // wallet is received.
        Assert.Equal("text: Stage 6 …", output.After("tap: St07_Pin_04")[2]);
        Assert.DoesNotContain("BtnRight", output.After("tap: St07_Pin_04").First(l => l.StartsWith("can tap:")));
        Assert.Contains("BtnRight", output.After("item got: item_wallet_01").First(l => l.StartsWith("can tap:")));
        // Two taps at the vending machine: the first gives the drink text and the vending sound,
        // the second gives Stage 12 and the drink sound.
        Assert.Equal(new[] { "tap: BtnTap", "text: Stage 11 [drink] …", "sound: st05_vender", "tap: BtnTap", "text: Stage 12 …", "sound: st07_drink" },
            output.After("text: Stage 10 [vender]").Skip(1).Take(6));
        Assert.Equal("text: Clear 0 …", output.After("screen: Screen_05").Last(l => l.StartsWith("text:")));
        Play.AssertCleared(output, 7, "Ending");
    }

    [Fact]
    public void Stage07ExitButtonReturnsToTheScreenItWasEnteredFrom()
    {
        // Enters the phone from Screen_04 through an inventory slot, leaves it with BtnExit, and
        // then enters it again.
        var output = Play.Run("Stage07", Intro, "tap St07_Phone;tap BtnBack;tap BtnLeft;tap BtnLeft;tap Slot_1;tap BtnAction;tap St07_PhoneScreen;wait 1.6;tap BtnExit;look",
            "tap BtnAction;tap St07_PhoneScreen;wait 1.6");
        // Exit restores the sounds and music, returns to Screen_04 (the screen it was entered
        // from) and shows both banners.
        Assert.Equal(new[] { "tap: BtnExit", "sound: st07_cat_02", "sound: bgm_rain", "music: bgm_stage", "upscreen closed", "screen: Screen_04",
            "banner shown: 上段バナー", "banner shown: 下段バナー" }, output.After("tap: BtnExit").Take(8));
        var after = output.After("tap: BtnExit").First(l => l.StartsWith("can tap:"));
        // The tappable list after exit matches Screen_04: no BtnRight, but BtnAction.
        Assert.DoesNotContain("BtnRight", after);
        Assert.Contains("BtnAction", after);
        // Entering again still leads to the phone screen, Screen_06.
        Assert.Equal("screen: Screen_06", output.After("tap: BtnExit").Last(l => l.StartsWith("screen:")));
    }
}
