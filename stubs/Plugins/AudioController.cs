// Replacement for the AudioController plugin: Play records which audio id was played and at what volume
// (there is no sound device).
using System.Collections.Generic;

public static class AudioController
{
    public static readonly List<KeyValuePair<string, float>> Played = new List<KeyValuePair<string, float>>();
    public static void Play(string audioID, float volume) { Played.Add(new KeyValuePair<string, float>(audioID, volume)); }
}
