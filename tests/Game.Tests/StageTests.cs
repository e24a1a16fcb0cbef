/*
 * Plays stages 1 to 4 with scripted command strings and checks the order of the log: texts,
 * sounds, items, banners and tappable lists. After includes its matching line at index 0, so [n]
 * counts from the first match. Each full run ends with Play.AssertCleared, which checks the saved
 * clear, the server post, the clear panel and the next scene. The other tests show that texts
 * depend on the order places are visited, that some items wait for others, and how wrong codes are
 * handled.
 */
using Xunit;

// Stages 1 to 4, each played from its intro to its clear, then the branches their puzzles rest on.
public class StageTests
{
    /// <summary>
    /// Waits out the intro, taps through it and closes it.
    /// </summary>
    const string Intro = "wait 3.2;tap BtnTap;tap BtnBack";

    [Fact]
    public void Stage01LockerAndMirrorClothBootsUmbrellaDoor()
    {
        // Route: the door, the locker, the mirror, the cloth and boots, the boots' mud, the
        // umbrella and then the door.
        var output = Play.Run("Stage01", Intro, "tap St01_Door;tap BtnBack;tap BtnRight;tap Sc00_Locker01;wait 1.6;tap BtnBack;tap BtnLeft;tap Sc00_Mirror;wait 1.6;tap BtnBack",
            "tap BtnRight;tap St01_Locker01_Close;tap St01_Cloth;tap BtnBack;tap St01_Locker01_Close;tap St01_Boots;tap BtnRight;tap up_boots_mud;wait 1.6;tap BtnBack",
            "tap BtnRight;tap St01_Umbrella;tap BtnBack;tap BtnRight;tap St01_Door;wait 7.1;tap BtnBack;wait 1.1;tap BtnNext;wait 1.1");
        // The stage music starts before the rain sound.
        Assert.Equal(new[] { "music: bgm_stage", "sound: bgm_rain" }, output.After("music:").Take(2));
        Assert.Contains("text: Stage 12 …", output.After("tap: St01_Door"));
        // Visiting the locker before the mirror gives Stage 0 and then Stage 4. With the mirror
        // first, the next test gets Stage 14 and Stage 16.
        Assert.Equal("text: Stage 0 …", output.After("tap: Sc00_Locker01")[3]);
        Assert.Equal("text: Stage 4 …", output.After("tap: Sc00_Mirror")[3]);
        Assert.Contains("item got: item_umbrella_01", output);
        // Using the boots hides both banners.
        Assert.Equal(new[] { "banner hidden: 上段バナー", "banner hidden: 下段バナー" }, output.After("item used: item_boots_02").Skip(1).Take(2));
        Play.AssertCleared(output, 1, "Stage02");
    }

    [Fact]
    public void Stage01MirrorFirstPlaysTheOtherTextsAndTheUmbrellaWaitsForTheBoots()
    {
        // Tries the umbrella before the boots, which gives no umbrella. The last look lists the
        // closed locker as still tappable.
        var output = Play.Run("Stage01", Intro, "tap Sc00_Mirror;wait 1.6;tap BtnBack;tap BtnRight;tap Sc00_Locker01;wait 1.6;tap BtnBack;tap BtnRight;tap St01_Umbrella;tap BtnLeft;look");
        Assert.Equal("text: Stage 14 …", output.After("tap: Sc00_Mirror")[3]);
        Assert.Equal("text: Stage 16 …", output.After("tap: Sc00_Locker01")[3]);
        Assert.DoesNotContain("item got: item_umbrella_01", output);
        Assert.Contains("St01_Locker01_Close", output.Last());
    }

    [Fact]
    public void Stage02BroomLockerCodeBallBagScissorsDoor()
    {
        // Route: the door, the bag, a wrong locker code 3-1-4-1, the right code 3-1-4-2, the ball,
        // the broom and scissors, the trash, the bag again and then the door.
        var output = Play.Run("Stage02", Intro, "tap St02_Door;tap BtnBack;tap BtnRight;tap St02_Bag;tap BtnBack;tap Sc00_Locker02;tap Sc00_Locker02_L",
            "tap Key_3;tap Key_1;tap Key_4;tap Key_1;tap Sc00_Locker02_L;tap Key_3;tap Key_1;tap Key_4;tap Key_2;wait 1.6;tap Sc00_Locker02_L;tap St02_Ball;tap BtnBack",
            "tap St02_Bag;wait 2.5;tap BtnBack;tap BtnRight;tap St02_Scissors;tap St02_Broom;tap BtnBack;tap St02_Trash;wait 1.6;tap St02_Scissors;tap BtnBack",
            "tap BtnAction;tap up_scissors_01;wait 1.6;tap BtnBack;tap BtnRight;tap St02_Door;wait 2.1;tap BtnBack;wait 3.1;tap BtnNext;wait 1.1");
        Assert.Contains("text: Stage 8 …", output.After("tap: St02_Door"));
        Assert.Contains("text: Stage 10 …", output.After("tap: St02_Bag"));
        // The window runs from the first Key_3 tap up to the first UpBlocker tap. Its four key
        // presses each play only the switch sound, and no key sound plays.
        var wrong = output.After("tap: Key_3").TakeWhile(l => l != "tap: UpBlocker").ToList();
        Assert.Equal(4, wrong.Count(l => l == "sound: comm_switch"));
        Assert.DoesNotContain("sound: comm_key", wrong);
        // The right code plays the key sound, closes the pad and reopens the locker upscreen.
        Assert.Equal(new[] { "sound: comm_key", "sound: comm_switch", "upscreen closed", "upscreen: Sc00_Locker02", "tap: Sc00_Locker02_L" },
            output.After("tap: Key_2").Skip(2).Take(5));
        Assert.Contains("tap: St02_Trash", output.After("tap: BtnRight"));
        // Using the scissors gives the second bag.
        Assert.Equal("item got: item_bag_02", output.After("item used: item_scissors_01")[1]);
        Play.AssertCleared(output, 2, "Stage03");
    }

    [Fact]
    public void Stage03BucketTowelWaterCallAndNumberPad()
    {
        // Route: the rain bucket, the mud and towel, the dirt and phone, and then the pad code
        // 3-1-2 on the phone.
        var output = Play.Run("Stage03", Intro, "tap BtnRight;tap BtnRight;tap St03_Bucket_Rain;tap BtnBack;tap St03_Bucket;tap BtnBack;tap St03_Bucket_Rain;wait 1.6;tap BtnBack",
            "tap BtnLeft;tap St03_Mud;wait 1.6;tap St03_Towel;tap BtnBack;tap BtnLeft;tap St03_Dirt;wait 2.1;tap St03_Phone;wait 1.6;tap BtnTap;tap BtnBack",
            "tap Slot_1;tap BtnAction;tap St03_Phone_02;tap Key_3;tap Key_1;tap Key_2;wait 2.1;tap BtnTap;wait 2.1;tap BtnBack;wait 4.1;tap BtnBack;wait 1.1;tap BtnNext;wait 1.1");
        Assert.Contains("text: Stage 0 …", output.After("tap: St03_Bucket_Rain"));
        // After the phone text, Stage 9 plays with the call sound at volume 0.6.
        Assert.Equal(new[] { "text: Stage 9 …", "sound: st03_call (volume 0.6)" }, output.After("text: Stage 8 [phone]").Skip(2).Take(2));
        Assert.Contains("item got: item_phone_01", output.After("text: Stage 9"));
        // The tap sound is followed right away by a return to Screen_01.
        Assert.Equal("screen: Screen_01", output.After("sound: st03_tap")[1]);
        Assert.Equal(new[] { "text: Clear 7 …", "sound: comm_walk" }, output.After("text: Clear 0 [clear02]").Skip(2).Take(2));
        Assert.Contains("text: Clear 10 …", output);
        Play.AssertCleared(output, 3, "Stage04");
    }

    [Fact]
    public void Stage03HintsNeedTheOtherItemAndAWrongNumberResetsThePad()
    {
        // Taps the mud before getting the towel, then again with it. On the pad it enters 1 then
        // Key_C and looks at the label. It then enters 1-1-1 and reopens the pad to look again.
        var output = Play.Run("Stage03", Intro, "tap BtnRight;tap St03_Mud;tap St03_Towel;tap BtnBack;tap St03_Mud;tap BtnBack;tap BtnLeft;tap St03_Dirt;wait 2.1;tap St03_Phone;wait 1.6;tap BtnTap;tap BtnBack",
            "tap Slot_1;tap BtnAction;tap St03_Phone_02;tap Key_1;tap Key_C;look St03_Input_Label;tap Key_1;tap Key_1;tap Key_1;tap BtnBack;tap BtnAction;tap St03_Phone_02;look St03_Input_Label");
        // Without the towel, tapping the mud prints nothing before the next tap.
        Assert.Equal("tap: St03_Towel", output.After("tap: St03_Mud")[1]);
        Assert.Equal("text: Stage 6 …", output.After("tap: St03_Towel").After("tap: St03_Mud")[2]);
        // Key_C leaves the label empty.
        Assert.Contains("  UILabel: text=, enabled=True", output);
        // The wrong number ends on the Stage 14 hint, and the reopened pad shows its starting
        // label again.
        Assert.Equal("text: Stage 14 …", output.After("upscreen: TextUp").Last(l => l.StartsWith("text:")));
        Assert.Contains("  UILabel: text=T A P, enabled=True", output.After("text: Stage 14"));
        Assert.Contains("sound: btn_tap", output.After("text: Stage 14"));
    }

    [Fact]
    public void Stage04UmbrellaForTheGirlPrintFrogSongAndBags()
    {
        // Route: the umbrellas, the girl, umbrella pairs 2-4 and 3-5, the print, a wrong frog
        // order 0-1-2-3, the right order 2-0-3-1, and then the bags.
        var output = Play.Run("Stage04", Intro, "tap St04_Umbrella_01;wait 1.6;tap BtnBack;tap BtnRight;wait 1.6;tap BtnBack;tap St04_Girl_01;tap BtnBack;tap BtnRight;tap St04_Umbrella_02;wait 1.6;tap BtnBack",
            "tap Slot_2;tap BtnAction;tap up_umbrella_02;tap up_umbrella_04;tap BtnBack;tap Slot_2;tap BtnAction;tap up_umbrella_03;tap up_umbrella_05;tap BtnBack",
            "tap BtnLeft;tap St04_Girl_01;tap BtnTap;wait 4.1;tap BtnBack;tap St04_Print;wait 1.6;tap BtnBack",
            "tap St04_Frog_0;wait 1.1;tap St04_Frog_1;wait 1.1;tap St04_Frog_2;wait 1.1;tap St04_Frog_3;wait 1.1;tap BtnBack",
            "tap St04_Frog_2;wait 1.1;tap St04_Frog_0;wait 1.1;tap St04_Frog_3;wait 1.1;tap St04_Frog_1;wait 5.7;tap BtnBack;tap St04_Bag;wait 1.6;tap BtnBack",
            "tap Slot_1;tap BtnAction;tap up_bag_03;wait 1.6;tap BtnBack;wait 3.1;tap BtnBack;wait 2.1;tap BtnNext;wait 1.1");
        // The second printed line of the run shows bag 3 received at the start.
        Assert.Equal("item got: item_bag_03", output[1]);
        Assert.Equal("text: Intro 4 …", output.After("screen: Screen_02")[2]);
        Assert.Equal("text: Stage 4 …", output.After("tap: St04_Girl_01")[2]);
        // The 2-4 umbrella pair does nothing; only 3-5 gives umbrella 6.
        Assert.Equal("tap: BtnBack", output.After("tap: up_umbrella_04")[1]);
        Assert.Contains("item got: item_umbrella_06", output);
        // After the girl fades, Stage 7 plays with the umbrella sound.
        Assert.Equal(new[] { "text: Stage 7 …", "sound: comm_umbrella" }, output.After("text: Stage 6 [girl_fade]").Skip(2).Take(2));
        // The wrong frog order gives the Stage 14 hint three lines after the first flog_03 sound.
        Assert.Equal("text: Stage 14 …", output.After("sound: st04_flog_03")[3]);
        Assert.Contains("sound: st04_jump", output.After("sound: st04_flog_01"));
        Assert.Contains("item got: item_bag_05", output);
        // The Clear 2 text comes after the run sound.
        Assert.Contains("text: Clear 2 …", output.After("sound: comm_run"));
        Play.AssertCleared(output, 4, "Stage05");
    }
}
