// Stand-in for AudioToolkit's AudioController: keeps what plays (the music, the sounds, each item's volume)
// and reports it instead of playing it.
using System.Collections.Generic;
using UnityEngine;

public class AudioItem
{
    public float Volume = 1;
}

public static class AudioController
{
    static string music;
    static HashSet<string> playing = new HashSet<string>();
    static Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();

    internal static void Reset()
    {
        music = null;
        playing.Clear();
        items.Clear();
    }

    public static void PlayMusic(string name)
    {
        music = name;
        Player.Say("music: " + name);
    }

    /// <summary>
    /// fadeOut is ignored here and the music stops at once, while AudioToolkit fades it out over
    /// that many seconds.
    /// </summary>
    public static void StopMusic(float fadeOut = 0)
    {
        if (music != null) Player.Say("music stopped: " + music);
        music = null;
    }

    public static void Play(string name)
    {
        playing.Add(name);
        float volume = GetAudioItem(name).Volume;
        Player.Say("sound: " + name + (volume != 1 ? " (volume " + volume + ")" : ""));
    }

    public static void Stop(string name, float fadeOut = 0)
    {
        if (playing.Remove(name)) Player.Say("sound stopped: " + name);
    }

    public static AudioItem GetAudioItem(string name)
    {
        if (!items.ContainsKey(name)) items[name] = new AudioItem();
        return items[name];
    }
}
