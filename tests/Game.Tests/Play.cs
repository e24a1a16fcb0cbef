using UnityEngine;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene in the player, as `dotnet run -- SCENE` does, and types the commands (a;b for several);
// returns what it printed.
static class Play
{
    static readonly string settings_file = Path.Combine(AppContext.BaseDirectory, "act_settings.txt");
    static readonly string settings = File.ReadAllText(settings_file);
    static string overrides = "";

    // A server value for the next run only (the first line with a key wins).
    public static void Setting(string key, string value) { overrides += key + "=" + value + "\n"; }

    public static List<string> Run(string scene, params string[] commands)
    {
        File.WriteAllText(settings_file, overrides + settings);
        overrides = "";
        Player.Output.Clear();
        // The ad layer's own static state starts over, as in a new process.
        typeof(AdInterstitial).GetProperty("IsInit")!.SetValue(null, false);
        AdInterstitial.IsExclusion = false;
        Player.Boot(scene);
        foreach (string command in commands.SelectMany(c => c.Split(';'))) Player.Run(command);
        return Player.Output;
    }

    // A stage's clear: saved, posted, the clear panel, and its next button loading the next scene.
    public static void AssertCleared(List<string> output, int stage, string next)
    {
        var clear = output.After("server post: clearstage=" + stage);
        Assert.Equal(new[] { "pref: ClearStage" + stage + " = Clear", "pref: LastStage = " + stage, "clear panel", "tap: BtnNext" }, clear.Skip(1).Take(4));
        Assert.Contains(output.After("tap: BtnNext"), l => l.EndsWith(" " + next));
    }

    // The lines printed from the first one that starts with `from` on.
    public static List<string> After(this List<string> output, string from)
    {
        return output.Skip(output.FindIndex(l => l.StartsWith(from))).ToList();
    }
}
