using UnityEngine;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene in the player, as `dotnet run -- SCENE` does, and types the commands; returns what it printed.
static class Play
{
    public static List<string> Run(string scene, params string[] commands)
    {
        Player.Output.Clear();
        Player.Boot(scene);
        foreach (string command in commands) Player.Run(command);
        return Player.Output;
    }
}
