// Stand-in for the maker's server: Act.ActData gives the values the server would send, read from
// act_settings.txt beside the program (stubs/Act/act_settings.txt, key=value a line, read anew at each
// call so that it can be edited); ActTransmission reports each post instead of sending it.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Act
{
    public static class ActData
    {
        public static string GetString(string key)
        {
            string line = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "act_settings.txt")).FirstOrDefault(l => l.StartsWith(key + "="));
            return line == null ? string.Empty : line.Substring(key.Length + 1).Trim();
        }
    }
}

namespace ActTransmission
{
    public class PostData
    {
        public string key;
        public object value;
        public PostData(string key, object value) { this.key = key; this.value = value; }
    }

    public static class DataTransmission
    {
        public static IEnumerator LogToServer(PostData[] data)
        {
            Player.Say("server post: " + string.Join("&", data.Select(d => d.key + "=" + d.value)));
            yield return null;
        }
    }
}
